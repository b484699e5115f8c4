/*
 * List item that also caches its UIWidget when it is bound.
 */
using UnityEngine;

public abstract class LoopItemBase : AItemBase
{
    public UIWidget widget;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        widget = obj.GetComponent<UIWidget>();
    }
}
