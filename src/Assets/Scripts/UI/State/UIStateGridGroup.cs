/*
 * Grid variant of UIStateGroup that currently adds no behavior of its own.
 */
using UnityEngine;

public class UIStateGridGroup<T> : UIStateGroup<T> where T : AStateBase, new()
{

    public UIStateGridGroup()
    {

    }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
    }

}
