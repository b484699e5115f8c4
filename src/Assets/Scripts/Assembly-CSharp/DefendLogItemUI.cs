/*
 * Extends the shared battle-log row for defense records with a counterattack button, a message
 * reminder, a shield icon and three status captions. Clicks on the counterattack button, the
 * replay button and the row itself all go through one OnClick. Refresh decides what is visible
 * from the record's canCounterattack, leaveMessage and status fields. The stored message count
 * later decides which options the row's popup offers. A counterattack or a replay first sends a
 * request, and only its callback closes the log view and changes the game mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DefendLogItemUI : LogItemUI
{
    private GameObject Button_BackAttack;
    private GameObject Remind;
    private GameObject ShieldIcon;

    private UILabel content1;
    private UILabel content2;
    private UILabel content3;

    private UILabel lb_backAttack;
    private UILabel lb_shieldtips;
    private UILabel lb_shieldlost;

    public DefendLogItemUI() { }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        // One handler is bound to the counterattack button, the whole row and the replay button,
        // so OnClick tells them apart by comparing the clicked object.
        Button_BackAttack = UIUtility.BindClickEvent(Trans, "Button_BackAttack", OnClick, true);
        Remind = UIUtility.Control("Remind",m_gameobj);
        UIUtility.BindClickEvent(m_gameobj, OnClick, true);

        ShieldIcon = UIUtility.Control("ShieldIcon",m_gameobj);

        content1 = UIUtility.GetComponent<UILabel>(Trans, "Content1");
        content2 = UIUtility.GetComponent<UILabel>(Trans, "Content2");
        content3 = UIUtility.GetComponent<UILabel>(Trans, "Content3");

        UIUtility.BindClickEvent(Button_Replay, OnClick, true);

        lb_backAttack = UIUtility.GetComponent<UILabel>(Button_BackAttack.transform, "Label");
        lb_shieldtips = UIUtility.GetComponent<UILabel>(ShieldIcon.transform, "Label_tips");
        lb_shieldlost = UIUtility.GetComponent<UILabel>(ShieldIcon.transform, "Label_lost");
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(Button_BackAttack))
        {
            // The callback sets the attack type to BackAttack and closes the log view, and only
            // then switches to normal attack mode.
            Singleton<NetMsgControl>.Instance.RequestSearchOpponent(2, _info.id,
                () =>
                {
                    Singleton<PlayerModel>.Instance.Attack_Type = AttackType.BackAttack;
                    Singleton<UIMgr>.Instance.CloseUI(UIPanelName.LogView);
                    DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode);
                }, null, true);
        }
        else if (obj.Equals(Button_Replay))
        {
            // The callback sets the static replay flags, stores this record's id as ReplayId and
            // sets a star level of 3, all before it switches to replay mode.
            Singleton<NetMsgControl>.Instance.RequestGetDefenseRecordPlayBack(_info.id,
            () =>
            {
                ReplayMode.createBold = true;
                ReplayMode.catEat = false;
                NewReplayView.status = 2;
                Singleton<PlayerModel>.Instance.ReplayId = _info.id;
                Singleton<UIMgr>.Instance.CloseUI(UIPanelName.LogView);
                DataManager.instant.currentStarLevel = 3;
                DataManager.instant.TransformMode(TransformModeType.ToReplayMode);
            }, null, true);
        }
        else if (obj.Equals(m_gameobj))
        {
            ShowPopupView();
        }
    }

    int count = 0;
    public override void Refresh<T>(T data)
    {
        base.Refresh(data);

        _info = data as DefenseRecordInfo;
        Remind.SetActive(_info.leaveMessage > 0);
        // The message count is kept so that a later row click, handled in ShowPopupView, can offer
        // the message option.
        count = _info.leaveMessage;
        // canCounterattack 0 shows the counterattack button; 1, 2 and 3 each show one caption
        // instead, and any other value shows neither.
        Button_BackAttack.SetActive(_info.canCounterattack == 0);
        content1.gameObject.SetActive(_info.canCounterattack == 1);
        content2.gameObject.SetActive(_info.canCounterattack == 2);
        content3.gameObject.SetActive(_info.canCounterattack == 3);

        // Amounts are shown as magnitudes, so a gold value of -150 is displayed as 150, while the
        // cup value keeps its sign. The diamond label, already set with the raw value by the base
        // Refresh, is overwritten here with its absolute value.
        UIUtility.Safe_NGUI(ref Label_LostGold, Mathf.Abs(_info.gold));
        UIUtility.Safe_NGUI(ref Label_GetStone,Mathf.Abs(_info.stone));
        UIUtility.Safe_NGUI(ref Label_GetDiamond, Mathf.Abs(_info.diamond));

        UIUtility.Safe_NGUI(ref Label_GetCup, _info.cup);

        // All three result markers are hidden first. Status 0 then shows the gold loss, 1 the
        // shield icon and 2 the friend icon, and other values leave all three hidden.
        ShieldIcon.SetActive(false);
        FriendIcon.SetActive(false);
        Label_LostGold.gameObject.SetActive(false);
        
        switch (_info.status)
        {
            case 0:
                Label_LostGold.gameObject.SetActive(true);
                break;
            case 1:
                ShieldIcon.SetActive(true);
                break;
            case 2:
                FriendIcon.SetActive(true);
                break;
        }

        RefreshLabel();
    }

    /// <summary>
    /// With one or more left messages the popup lists personal info and message check; otherwise it
    /// lists only personal info. Both cases use the record's name as the title and PopupCallBack
    /// for the choice.
    /// </summary>
    private void ShowPopupView()
    {
        List<PopupType> l;
        if (count > 0)
        {
            l = new List<PopupType> { PopupType.PersonalInfo, PopupType.CheckMessage };
            Singleton<UIMgr>.Instance.ShowPopupTips(_info.name, l, null, PopupCallBack);
        }
        else
        {
            List<PopupType> t = new List<PopupType> { PopupType.PersonalInfo };
            Singleton<UIMgr>.Instance.ShowPopupTips(_info.name, t, null, PopupCallBack);

        }
    }

    /// <summary>
    /// The table passed on carries the record's uid as "id" and its name as "name", and the union
    /// option replaces "id" with 0. For message check, the reminder panel is shown and then given
    /// the name and the message count.
    /// </summary>
    public void PopupCallBack(PopupType type)
    {
        Hashtable h = new Hashtable();
        h["id"] = _info.uid;
        h["name"] = _info.name;
        switch (type)
        {
            case PopupType.PersonalInfo:
                Singleton<PopupMgr>.Instance.OnPersonalInfo(h);
                break;
            case PopupType.UnionInfo:
                h["id"] = 0;
                Singleton<PopupMgr>.Instance.OnUnionInfo(h);
                break;
            case PopupType.CheckMessage:
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ChecRemindView, null, null, true, false);
                CheckRemind.Instance.Set(_info.name, _info.leaveMessage);
                break;
        }
    }

    /// <summary>
    /// Fills the fixed captions through StrUtil.GetText, and runs at the end of every Refresh.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();

        UIUtility.Safe_NGUI(ref lb_getgold, StrUtil.GetText("被盗金额"));
        UIUtility.Safe_NGUI(ref lb_lostGold, StrUtil.GetText("被盗金额"));
        UIUtility.Safe_NGUI(ref lb_shieldtips, StrUtil.GetText("好友切磋零损失"));
        UIUtility.Safe_NGUI(ref lb_getStone, StrUtil.GetText("防守收益"));
        UIUtility.Safe_NGUI(ref lb_backAttack, StrUtil.GetText("反击"));
        UIUtility.Safe_NGUI(ref content1, StrUtil.GetText("好友切磋录像"));
        UIUtility.Safe_NGUI(ref content2, StrUtil.GetText("已反击"));
        UIUtility.Safe_NGUI(ref content3, StrUtil.GetText("对手反击录像"));
        UIUtility.Safe_NGUI(ref lb_shieldtips, StrUtil.GetText("被盗金额"));
        UIUtility.Safe_NGUI(ref lb_shieldlost, StrUtil.GetText("护盾期间零损失"));
        UIUtility.Safe_NGUI(ref lb_tips, StrUtil.GetText("好友切磋零损失"));
    }
}
