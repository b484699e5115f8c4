/*
 * Fills the attack-log tab. On Refresh it reads LogModel's attack list and switches on the
 * empty-state markers when that list is null or has no entries. It then hands the list to a
 * recycling loop group of AttackLogItemUI rows, resets the scroll view and sets the empty-state
 * caption.
 */
using UnityEngine;

public class AttackLogListItem : AItemBase
{
    private UIScrollView ScrollView_Self;
    private UIGridGroup<AttackLogItemUI> Grid_DefendLog;
    private UILoopGroup<AttackLogItemUI, int> defend;

    private UIActiveObj ActObj_IsNull;

    private GameObject AtkIsNull;
    private UILabel lb_AtkIsNull;
    public AttackLogListItem() { }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        ScrollView_Self = UIUtility.GetComponent<UIScrollView>(Trans, "ScrollView_Self");
        ActObj_IsNull = UIUtility.GetComponent<UIActiveObj>(Trans, "ActObj_IsNull");

        AtkIsNull = UIUtility.Control("AtkIsNull", m_gameobj);

        // The loop group bound to the "Grid_Self" child renders the rows, and it is the only list
        // container this class refreshes.
        defend = new UILoopGroup<AttackLogItemUI, int>();
        defend.setObj(UIUtility.Control("Grid_Self", m_gameobj));
        // The empty-state label is read from the AtkIsNull object itself, so that object must
        // carry a UILabel.
        lb_AtkIsNull = AtkIsNull.GetComponent<UILabel>();
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
    }

    public override void Refresh()
    {
        base.Refresh();
        // A null list and a list with zero entries are treated the same way: both switch on the
        // UIActiveObj flag and the AtkIsNull object.
        ActObj_IsNull.value = Singleton<LogModel>.Instance.AttackLogInfoList == null || Singleton<LogModel>.Instance.AttackLogInfoList.Count == 0;
        AtkIsNull.SetActive(Singleton<LogModel>.Instance.AttackLogInfoList == null || Singleton<LogModel>.Instance.AttackLogInfoList.Count == 0);

        if (defend != null)
            defend.DefaultRefresh(Singleton<LogModel>.Instance.AttackLogInfoList, true);

        // Runs after the rows are rebuilt so the scroll view is realigned to the new content.
        ScrollView_Self.ResetPosition();
        RefreshLabel();
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        UIUtility.Safe_NGUI(ref lb_AtkIsNull, StrUtil.GetText("空空如也~"));
    }
}
