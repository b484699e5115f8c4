/*
 * Fills one attack-log row from a DefenseRecordInfo, extending the shared log row base with a star
 * remark, a reminder marker and click handling. setObj must run first: it looks up the remark
 * label and reminder object and binds both the row root and the replay button to OnClick. Refresh
 * writes the record's values and then calls RefreshLabel for the captions. A click on the replay
 * button requests playback and switches into replay mode once the data arrives, while a click
 * elsewhere on the row opens a popup whose choice comes back through PopupCallBack.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameConst;
using System.Collections;

/// <summary>
/// 进攻日志子界面
/// </summary>
public class AttackLogItemUI : LogItemUI
{

    private UILabel Label_Remark;
    private GameObject Remind;

    public override void setObj(UnityEngine.GameObject obj)
    {

        base.setObj(obj);
        Label_Remark = UIUtility.GetComponent<UILabel>(Trans, "Label_Remark");
        // The row root and the replay button share OnClick, which tells them apart by comparing
        // the clicked object.
        UIUtility.BindClickEvent(m_gameobj, OnClick);
        Remind = UIUtility.Control("Remind", m_gameobj);

        UIUtility.BindClickEvent(Button_Replay, OnClick);

    }



    public override void Refresh<T>(T data)
    {

        base.Refresh<T>(data);
        // _info comes from the base class; the cast gives null for any other data type and the
        // lines below use it without a check, so callers must pass a DefenseRecordInfo.
        _info = data as DefenseRecordInfo;

        Remind.SetActive(false);
        string str = CityInterface.GetStarRemark(_info.start);
        UIUtility.Safe_NGUI<UILabel>(ref Label_Remark, str);
        // Gold and stone are shown as absolute values, so an amount of -120 displays as 120; the
        // cup count is shown with its sign.
        UIUtility.Safe_NGUI<UILabel>(ref Label_LostGold, Mathf.Abs(_info.gold));
        UIUtility.Safe_NGUI<UILabel>(ref Label_GetStone, Mathf.Abs(_info.stone));
        UIUtility.Safe_NGUI<UILabel>(ref Label_GetCup, _info.cup);
        // Both the gold label and the friend icon are hidden first so a reused row drops the
        // previous record's state; the switch then shows at most one of them: status 0 shows the
        // gold label, status 2 the friend icon, any other status neither.
        Label_LostGold.gameObject.SetActive(false);
        FriendIcon.SetActive(false);
        switch (_info.status)
        {
            case 0:
                Label_LostGold.gameObject.SetActive(true);
                
                break;
            case 2:
                FriendIcon.SetActive(true);
            break;
        }

        RefreshLabel();
    }


    /// <summary>
    /// Offers only the PersonalInfo entry, titled with the record's name; the chosen entry returns
    /// through PopupCallBack.
    /// </summary>
    void ShowPopupView()
    {

        List<PopupType> _list;
        _list = new List<PopupType>();
        _list.Add(PopupType.PersonalInfo);

        Singleton<UIMgr>.Instance.ShowPopupTips(_info.name, _list, null, PopupCallBack);
    }

    public void PopupCallBack(PopupType type)
    {
        // The table carries the record's uid and name; the union branch overwrites id with 0
        // before passing it on.
        Hashtable ht = new Hashtable();
        ht["id"] = _info.uid;
        ht["name"] = _info.name;
        switch (type)
        {
            case PopupType.PersonalInfo:
                Singleton<PopupMgr>.Instance.OnPersonalInfo(ht);
                break;
            case PopupType.UnionInfo:
                ht["id"] = 0;
                Singleton<PopupMgr>.Instance.OnUnionInfo(ht);
                break;
            case PopupType.CheckMessage:
                Singleton<PopupMgr>.Instance.OnUnionInfo(null);
                break;
        }
    }


    public override void OnClick(GameObject obj)
    {


        base.OnClick(obj);

            if (((GameObject)obj).Equals(Button_Replay))
            {

                // Runs after the playback data is returned: it sets the replay flags, closes the
                // log panel and fixes the star level at 3 before the mode transform starts.
                Singleton<NetMsgControl>.Instance.RequestGetDefenseRecordPlayBack(_info.id, () =>
                {
                    ReplayMode.createBold = true;
                    ReplayMode.catEat = false;
                    NewReplayView.status = 1;
                    Singleton<UIMgr>.Instance.CloseUI(UIPanelName.LogView);
                    DataManager.instant.currentStarLevel = 3;
                    DataManager.instant.TransformMode(TransformModeType.ToReplayMode);

                }, null, true);

            }
            else if (((GameObject)obj).Equals(m_gameobj))
            {

                ShowPopupView();
            }
        

    }

    /// <summary>
    /// Fills the captions from StrUtil.GetText keys after the base class has set its own.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref lb_getgold, StrUtil.GetText("被盗金额"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_lostGold, StrUtil.GetText("被盗金额"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_getStone, StrUtil.GetText("进攻消耗"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_tips, StrUtil.GetText("好友切磋零损失"));
    }
}
