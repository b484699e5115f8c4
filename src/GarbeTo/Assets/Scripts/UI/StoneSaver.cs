/*
 * Stone storage building that adds a full marker and a fill display to the base upgrade tag.
 */
using UnityEngine;

public class StoneSaver : Build
{

    void Start()
    {

    }

    void Update()
    {

    }
    public override void UpdateTag()
    {
        base.UpdateTag();
        if (FullTag == null)
        {
            // The tag is created on the first call, and its text is set only if creation returned
            // one.
            FullTag = (FullTag)UITagManager.instant.CreateUITag(UITagType.FullTag, gameObject);
            if (FullTag != null)
            {
                FullTag.FullText.text = StrUtil.GetText("已满");
            }

        }
        FullTag.Pos.SetActive(Singleton<UserModel>.Instance.IsStoneFull);
        // Weight is GrowStone over StoneCapacity, times 100.
        MainModelSkin.SetBlendShapeWeight(0, Singleton<UserModel>.Instance.GrowStone * 1f / Singleton<ElementModel>.Instance.StoneCapacity * 100);
    }
}
