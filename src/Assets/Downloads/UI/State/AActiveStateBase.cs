/*
 * Gives a selectable state item a UIActiveObj on its transform that is switched on when the item
 * is selected and off when it is not.
 */
using UnityEngine;

public class AActiveStateBase : AStateBase {

    public UIActiveObj Active_Obj;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Active_Obj = this.Trans.GetComponent<UIActiveObj>();
    }

    public override void Select()
    {
        base.Select();
        Active_Obj.value = true;
    }

    public override void NoSelect()
    {
        base.NoSelect();
        Active_Obj.value = false ;
    }

}
