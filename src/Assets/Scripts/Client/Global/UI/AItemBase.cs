/*
 * Base for list and sub-items that wrap one GameObject. setObj must run first, because IsActive,
 * CanClick and Destroy read the bound object. The other hooks are empty defaults for subclasses.
 */
using UnityEngine;

/// <summary>
/// 界面子项,setObj绑定物体
/// </summary>
public abstract class AItemBase
{
    public GameObject m_gameobj;
    public Transform Trans;
    //显示的数据索引
    public int dataIndex;

    public bool IsActive
    {
        get { return m_gameobj.activeSelf; }
        set { m_gameobj.SetActive(value); }
    }

    public virtual void setObj(GameObject obj)
    {
        m_gameobj = obj;
        Trans = obj.transform;
    }

    public virtual void Refresh<T>(T data)
    {
    }

    public virtual void Refresh()
    {
    }

    public virtual void RefreshLabel()
    {
    }

    public virtual void getPara(object args)
    {
    }

    public virtual void OnClick(GameObject obj)
    {
    }

    public virtual void AddEventListener()
    {
    }

    public virtual void RemoveEventListener()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void CloseUI()
    {
    }

    public virtual void Clear()
    {
    }

    public virtual void Destroy()
    {
        GameObject.Destroy(m_gameobj);
    }

    //隐藏时不响应点击
    public bool CanClick()
    {
        // Uses activeInHierarchy, unlike IsActive's activeSelf. An item under a hidden parent
        // therefore rejects clicks while still counting as active.
        return m_gameobj.activeInHierarchy;
    }
}
