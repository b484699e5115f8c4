/// <summary>
/// Shows the defense samples from UserModel.SampleDef. setObj builds a grid of BeAttackItemUI rows
/// under "BeAttack_Grid_Self", and listener add and remove calls are forwarded to that grid.
/// Refresh redraws the grid and then resets the "BeAttackTip" scroll view.
/// </summary>
public class BeAttackListItem : AItemBase
{
    private UIScrollView ScrollView_Self;
    private UIGridGroup<BeAttackItemUI> Grid_BeAttackLog;

    public BeAttackListItem() { }

    public override void setObj(UnityEngine.GameObject obj)
    {
        base.setObj(obj);

        ScrollView_Self = UIUtility.GetComponent<UIScrollView>(Trans, "BeAttackTip");
        Grid_BeAttackLog = new UIGridGroup<BeAttackItemUI>();
        Grid_BeAttackLog.setObj(UIUtility.Control("BeAttack_Grid_Self", m_gameobj));
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        Grid_BeAttackLog.AddEventListener();
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        Grid_BeAttackLog.RemoveEventListener();
    }

    public override void Refresh()
    {
        base.Refresh();
        if (Grid_BeAttackLog != null)
            Grid_BeAttackLog.DefaultRefresh(Singleton<UserModel>.Instance.SampleDef, 0);
        ScrollView_Self.ResetPosition();
    }
}
