/*
 * Base row for battle-log entries. setObj looks up the shared labels, icons, replay button and
 * star row. Refresh fills the fields common to all records from a DefenseRecordInfo and leaves the
 * loss and gain amounts to subclasses. Update rewrites the time label on each call, so the elapsed
 * time is not frozen at the moment of Refresh.
 */
using UnityEngine;
/// <summary>
/// 战斗记录的item.
/// </summary>
public class LogItemUI : LoopItemBase
{
    private UITexture head;
    protected UILabel Label_Cup;
    protected UILabel Label_Name;
    protected UILabel Label_Time;
    protected UILabel Label_Id;
    protected UILabel Label_LostGold;
    protected UILabel Label_GetStone;
    protected UILabel Label_GetCup;
    protected UILabel Label_GetDiamond;
    protected UILabel Label_DeadCount;
    protected StarItem Item_Star;
    protected GameObject Button_Replay;
    protected GameObject FriendIcon;
    protected UILabel lb_lostGold;
    protected UILabel lb_getStone;
    protected UILabel lb_replay;
    protected UILabel lb_getgold;
    protected UILabel lb_tips;

    /// <summary>
    /// Set in Refresh; Update and subclass handlers read it, so they rely on Refresh having run.
    /// </summary>
    protected DefenseRecordInfo _info;

    public LogItemUI(){}

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        head = UIUtility.GetComponent<UITexture>(Trans, "Head");
        Label_Cup = UIUtility.GetComponent<UILabel>(Trans, "Label_Cup");
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_Time = UIUtility.GetComponent<UILabel>(Trans, "Label_Time");
        Label_Id = UIUtility.GetComponent<UILabel>(Trans, "Label_Id");
        Label_LostGold = UIUtility.GetComponent<UILabel>(Trans, "Label_LostGold");
        Label_GetStone = UIUtility.GetComponent<UILabel>(Trans, "Label_GetStone");
        Label_GetCup = UIUtility.GetComponent<UILabel>(Trans, "Label_GetCup");
        Label_GetDiamond = UIUtility.GetComponent<UILabel>(Trans, "Label_GetDiamond");
        Label_DeadCount = UIUtility.GetComponent<UILabel>(Trans, "Label_DeadCount");
        FriendIcon = UIUtility.Control("FriendIcon", m_gameobj);
        Button_Replay = UIUtility.Control("Button_Replay", m_gameobj);
        // The star row is its own item, bound to the "Grid_Star" child and redrawn from the
        // record's start value.
        Item_Star = new StarItem();
        Item_Star.setObj(UIUtility.Control("Grid_Star", m_gameobj));
        // These caption labels are children of the value labels, the replay button and the friend
        // icon, so those objects must be looked up first.
        lb_lostGold = UIUtility.GetComponent<UILabel>(Label_LostGold.transform, "Label");
        lb_getStone = UIUtility.GetComponent<UILabel>(Label_GetStone.transform, "Label");
        lb_replay = UIUtility.GetComponent<UILabel>(Button_Replay.transform, "Label");
        lb_getgold = UIUtility.GetComponent<UILabel>(FriendIcon.transform, "Label1");
        lb_tips = UIUtility.GetComponent<UILabel>(FriendIcon.transform, "Label2");
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);

        // The cast yields null for data that is not a DefenseRecordInfo.
        _info = data as DefenseRecordInfo;
        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, _info.image, _info.uid);
        // This label shows tmpcup, while subclasses put the cup field in Label_GetCup.
        UIUtility.Safe_NGUI(ref Label_Cup, _info.tmpcup);
        UIUtility.Safe_NGUI(ref Label_Name, _info.name);
        // The time text is TimeUtility's rendering of battleTime with a localized suffix appended.
        UIUtility.Safe_NGUI(ref Label_Time, TimeUtility.LastTimeToDHMS(_info.battleTime) + StrUtil.GetText("前"));
        UIUtility.Safe_NGUI(ref Label_Id, _info.uid);
        UIUtility.Safe_NGUI(ref Label_GetDiamond, _info.diamond);
        UIUtility.Safe_NGUI(ref Label_DeadCount, _info.deathTimes);
        Item_Star.Refrush(_info.start);
    }

    public override void Update()
    {
        base.Update();

        // Recomputed on each call instead of being kept from Refresh.
        UIUtility.Safe_NGUI(ref Label_Time, TimeUtility.LastTimeToDHMS(_info.battleTime) + StrUtil.GetText("前"));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        UIUtility.Safe_NGUI(ref lb_replay, StrUtil.GetText("回放"));
    }
}
