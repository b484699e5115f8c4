/*
 * Fills the defense-log tab from LogModel's defend list. Refresh switches on the empty state when
 * the list is null or has no entries, then feeds the list to a recycling loop group of
 * DefendLogItemUI rows. It finishes by resetting the scroll view and setting the empty-state
 * caption.
 */
using UnityEngine;

public class DefendLogListItem : AItemBase
{
    private UIScrollView ScrollView_Self;
    
    private UILoopGroup<DefendLogItemUI, int> defend;
    private UIGridGroup<DefendLogItemUI> Grid_DefendLog;

    private UIActiveObj ActObj_IsNull;
    private UILabel lb_DefIsNull;
    private GameObject DefIsNull;

    public DefendLogListItem() { }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        ScrollView_Self = UIUtility.GetComponent<UIScrollView>(Trans, "ScrollView_Self");
        ActObj_IsNull = UIUtility.GetComponent<UIActiveObj>(Trans, "ActObj_IsNull");

        DefIsNull = UIUtility.Control("DefIsNull", m_gameobj);

        // Only the loop group bound to "Grid_Self" is built and refreshed here.
        defend = new UILoopGroup<DefendLogItemUI, int>();
        defend.setObj(UIUtility.Control("Grid_Self", m_gameobj));
        // The caption is read from the DefIsNull object itself, so that object needs a UILabel.
        lb_DefIsNull = DefIsNull.GetComponent<UILabel>();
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
        // A null list and an empty list both switch on the UIActiveObj flag and the DefIsNull
        // object.
        ActObj_IsNull.value = Singleton<LogModel>.Instance.DefendLogInfoList == null || Singleton<LogModel>.Instance.DefendLogInfoList.Count == 0;
        DefIsNull.SetActive(Singleton<LogModel>.Instance.DefendLogInfoList == null || Singleton<LogModel>.Instance.DefendLogInfoList.Count == 0);

        if (defend != null)
            defend.DefaultRefresh(Singleton<LogModel>.Instance.DefendLogInfoList, true);

        ScrollView_Self.ResetPosition();
        RefreshLabel();
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        UIUtility.Safe_NGUI(ref lb_DefIsNull, StrUtil.GetText("空空如也~"));
    }
}
