/*
 * Creates on-screen tag widgets above world objects and keeps a lookup of tags grouped by an
 * integer type. CreateUITag loads the prefab named in UITagTypeDefine and parents it under this
 * object. It places the tag at the target's screen position plus the tag's offset, binds its UI
 * events and stores it on the target's Entity in the field for its type. AddTag and FindTag keep a
 * separate dictionary keyed by int. Awake stores the instance that other code reaches through
 * instant.
 */
using UnityEngine;
using System.Collections.Generic;

/// 
/// UI提示管理者。
/// 管理所有的UITag
/// 
public class UITagManager : MonoBehaviour {

    private static UITagManager m_instant;
    public static UITagManager instant
    {
        get { return m_instant; }
    }
    //键是消息队列的类型
    private Dictionary<int, List<UITag>> tagCollection = new Dictionary<int, List<UITag>>();
    /// <summary>
    /// The instance is set only once Awake has run, and a manager that wakes later replaces it.
    /// </summary>
    private void Awake()
    {
        m_instant = this;
    }

    /// 
    /// 通过类型查找相应的UITag
    /// 
    /// 标签类型
    /// 
    public List<UITag> FindTag(int type)
    {
        // Returns the stored list itself, so changes a caller makes to it change the collection;
        // an unknown type gives null, not an empty list.
        if (tagCollection.ContainsKey(type))
        {
            return tagCollection[type];
        }
        return null;
    }

    /// 
    /// 增加一个标签
    /// 
    /// 标签类型
    /// 标签实例
    public void AddTag(int type,UITag tag)
    {
        // The first tag of a type creates its list; adding the same tag twice stores it twice.
        if (!tagCollection.ContainsKey(type))
        {
            tagCollection.Add(type, new List<UITag>());
            tagCollection[type].Add(tag);
        }
        else
        {
            tagCollection[type].Add(tag);
        }

    }

    /// 
    /// 创建UITag提示，并记录到对应实体上
    /// 
    public UITag CreateUITag(UITagType type,GameObject go)
    {
        // The path is the UITag folder plus the name from the table, so a type missing from
        // uiTagTypeDefineDic throws KeyNotFoundException here.
        GameObject btn = Singleton<ResourcesManager>.Instance.InstantiateGameObject("Prefabs/UITag/" + UITagTypeDefine.uiTagTypeDefineDic[type]);
        btn.name = UITagTypeDefine.uiTagTypeDefineDic[type];
        btn.transform.SetParent(transform);
        TransformUtilty.ResetScale(btn.transform, true);
        UITag tag= btn.GetComponent<UITag>();
        tag.master = go.transform;

        Vector2 point = Camera.main.WorldToScreenPoint(go.transform.position + tag.offest);
        // Moves the origin to the screen centre and scales so the screen height maps to
        // GameManager.RootHeight: on a 1920x1080 screen with RootHeight 720, point (1440, 810)
        // becomes ((1440-960)*720/1080, (810-540)*720/1080) = (320, 180).
        tag.transform.localPosition = new Vector2((point.x - Screen.width / 2f) * (GameManager.RootHeight * 1f / Screen.height), (point.y - Screen.height / 2f) * (GameManager.RootHeight * 1f / Screen.height));
        tag.BindUIEventListeners();

        // Types with no case here, such as GuideEditPointTag or AddGoldTag, are created and
        // returned but not stored on the Entity; the listed types need go to carry an Entity
        // component.
        switch (type)
        {
            case UITagType.ChooseTag:
                go.GetComponent<Entity>().ChooseTag = (ChooseTag)tag;
                break;
            case UITagType.FullTag:
                go.GetComponent<Entity>().FullTag = (FullTag)tag;
                break;
            case UITagType.GetGoldTag:
                go.GetComponent<Entity>().GetGoldTag = (GetGoldTag)tag;
                break;
            case UITagType.GetKeyTag:
                go.GetComponent<Entity>().GetKeyTag = (GetKeyTag)tag;
                break;
            case UITagType.LevelTag:
                go.GetComponent<Entity>().LevelTag = (LevelTag)tag;
                break;
            case UITagType.UpgradeTag:
                go.GetComponent<Entity>().UpgradeTag = (UpgradeTag)tag;
                break;
            case UITagType.TurnTag:
                go.GetComponent<Entity>().TurnTag = (TurnTag)tag;
                break;
            case UITagType.CanGetGoldTag:
                go.GetComponent<Entity>().CanGetGoldTag = (CanGetGoldTag)tag;
                break;
            case UITagType.CanGetCupTag:
                go.GetComponent<Entity>().CanGetCupTag = (CanGetCupTag)tag;
                break;
            case UITagType.IceAttackTag:
                go.GetComponent<Entity>().IceAttackTag = (IceAttackTag)tag;
                break;
            case UITagType.LifeReduceTag:
                go.GetComponent<Entity>().LifeReduceTag = (LifeReduceTag)tag;
                break;
            case UITagType.ArrowTag:
                go.GetComponent<Entity>().ArrowTag = (ArrowTag)tag;
                break;
            default:
                break;
        }
        return tag;
    }


}
