/*
 * Shows a leaderboard panel with three categories chosen by the static CurSenority. Refresh fills
 * the lower list from SeniorityModel's ranking entries and the upper part from the player's own
 * entry: head image, id, name, a medal for ranks 1–3 or a text rank, and one value label for the
 * current category. The arrow buttons step CurSenority through 1..3 with wrap, request that
 * category's ranking and redraw when the reply callback runs. CloseUI resets the category to 1.
 */
using UnityEngine;

public class SeniorityList : AItemBase {

    #region ui
    UIScrollView ScrollView_Self;
    UIGridGroup<SeniorityItem> Grid_Item;
    GameObject RankCupV;
    GameObject RankGetGoldV;
    GameObject RankLostGoldV;
    UILabel RankTypeName;
    UISprite RankTypeSpr;
    UILabel Season1;
    UILabel Season2;
    UILabel Season3;
    GameObject RightArrow;
    GameObject LeftArrow;
    UITexture Head;
    UILabel  PlayerID;
    UILabel PlayerName;
    UILabel RankingLev;
    UISprite RankingType;
    GameObject Sort1;
    GameObject Sort2;
    GameObject Sort3;
    GameObject Common;
    UILabel GetCupLabel;
    UILabel GetGoldLabel;
    UILabel LostGoldLabel;
    GameObject LastSeasonBtn;
    #endregion

    /// <summary>
    /// Stays in 1..3 through the arrow handlers: 1 is the cup value, 2 gold taken, 3 gold lost.
    /// Being static, it is shared by every instance and persists until CloseUI.
    /// </summary>
    public static int CurSenority = 1;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        ScrollView_Self = UIUtility.GetComponent<UIScrollView>(Trans, "ScrollView_Self");
        Grid_Item =  new UIGridGroup<SeniorityItem>();
        // Child widgets are found by name; the three buttons bound below are also kept so OnClick
        // can tell which one was pressed.
        Grid_Item.setObj(UIUtility.Control("Grid_Self", m_gameobj));
        RankTypeName = UIUtility.GetComponent<UILabel>(Trans,"RankingTypeLabel");
        RankTypeSpr = UIUtility.GetComponent<UISprite>(Trans, "RaningTypeSprite");
        Season1 = UIUtility.GetComponent<UILabel>(Trans,"RankOne");
        Season2 = UIUtility.GetComponent<UILabel>(Trans,"RankTwo");
        Season3 = UIUtility.GetComponent<UILabel>(Trans,"RankThree");
        RankCupV = UIUtility.Control("RankingTypeLabel", m_gameobj);
        RankGetGoldV = UIUtility.Control("RankingTypeLabel2", m_gameobj);
        RankLostGoldV = UIUtility.Control("RankingTypeLabel3", m_gameobj);
        Head = UIUtility.GetComponent<UITexture>(Trans,"PHead");
        PlayerID = UIUtility.GetComponent<UILabel>(Trans,"PLabel_Id");
        PlayerName = UIUtility.GetComponent<UILabel>(Trans, "PLabel_Name");
        RankingLev = UIUtility.GetComponent<UILabel>(Trans, "PCommonLev");
        Sort1 = UIUtility.Control("PMedal1" , m_gameobj);
        Sort2 = UIUtility.Control("PMedal2", m_gameobj);
        Sort3 = UIUtility.Control("PMedal3", m_gameobj);
        Common = UIUtility.Control("PMedalCommon", m_gameobj);
        GetCupLabel = UIUtility.GetComponent<UILabel>(Trans, "PGetCupLabel");
        GetGoldLabel = UIUtility.GetComponent<UILabel>(Trans,"PGetGoldLabel");
        LostGoldLabel = UIUtility.GetComponent<UILabel>(Trans,"PLostGoldLabel");
		RightArrow = UIUtility.BindClickEvent(Trans,"RightArrow", OnClick);
        LeftArrow = UIUtility.BindClickEvent(Trans, "LeftArrow", OnClick);
        LastSeasonBtn = UIUtility.BindClickEvent(Trans, "LastResult", OnClick);
    }
    
    public override void Refresh()
    {
        base.Refresh();
        if (Grid_Item != null)
        {
            Grid_Item.DefaultRefresh<RankingInfo>(SeniorityModel.Instance.Ranking);
        }

        // Called after the grid refresh so the scroll view starts at the top of the new content.
        ScrollView_Self.ResetPosition();
        var personInfo = SeniorityModel.Instance.PersonRanking;

        //===================刷新上半部分==========================================
        DataManager.instant.DownLoadHead(personInfo.image, (x) =>
        {
            UIUtility.Safe_NGUI(ref Head, x);
        });
        // Every medal and value label is hidden first because an earlier Refresh may have shown a
        // different one; only the one picked below is turned back on.
        Sort1.SetActive(false);
        Sort2.SetActive(false);
        Sort3.SetActive(false);
        Common.SetActive(false);
        UIUtility.Safe_NGUI(ref PlayerID, personInfo.uid);
        UIUtility.Safe_NGUI(ref PlayerName, personInfo.name);
        GetCupLabel.gameObject.SetActive(false);
        GetGoldLabel.gameObject.SetActive(false);
        LostGoldLabel.gameObject.SetActive(false);

        // Ranks 1–3 show their medal. Any other rank, including 0 or negative, shows the common
        // badge with text: above 50 it reads as unranked, otherwise rank 12, for example, reads as
        // 第12名.
        switch(personInfo.ranking)
        {
            case 1:
                Sort1.SetActive(true);
                break;
            case 2:
                Sort2.SetActive(true);
                break;
            case 3:
                Sort3.SetActive(true);
                break;
            default:
                Common.SetActive(true);
                UIUtility.Safe_NGUI(ref RankingLev, personInfo.ranking > 50 ? "未上榜" :("第" + personInfo.ranking.ToString() + "名"));        
                break;
        }

        // Stays empty if CurSenority is outside 1..3, which leaves all three value labels hidden
        // and the season labels blank.
        string RankingTypeName = string.Empty;

        RankCupV.SetActive(false);
        RankGetGoldV.SetActive(false);
        RankLostGoldV.SetActive(false);
        switch (SeniorityList.CurSenority)
        {
            case 1:
                    UIUtility.Safe_NGUI(ref this.GetCupLabel, Utils.GetNumToStr(personInfo.value));
                    this.GetCupLabel.gameObject.SetActive(true);
                    RankingTypeName = "奖杯排行";
                    RankCupV.SetActive(true);
                    break;
            case 2:     
                    UIUtility.Safe_NGUI(ref this.GetGoldLabel, Utils.GetNumToStr(personInfo.value));
                    this.GetGoldLabel.gameObject.SetActive(true);
                    RankingTypeName = "窃取金币";
                    RankGetGoldV.SetActive(true);
                    break;
            case 3:
                    UIUtility.Safe_NGUI(ref this.LostGoldLabel, Utils.GetNumToStr(personInfo.value));
                    this.LostGoldLabel.gameObject.SetActive(true);
                    RankingTypeName = "被偷金币";
                    RankLostGoldV.SetActive(true);
                    break;
        }
        RefreshSeason(RankingTypeName);
    }

    /// <summary>
    /// Writes the same category title into all three season labels.
    /// </summary>
    private void RefreshSeason(string lab)
    {
        UIUtility.Safe_NGUI(ref this.Season1, lab);
        UIUtility.Safe_NGUI(ref this.Season2, lab);
        UIUtility.Safe_NGUI(ref this.Season3, lab);
    }
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // The last-season button only shows a notice.
        if(obj.Equals(LastSeasonBtn))
        {
            DebugManager.AlertMsg("功能未开放！");
            return;
        }
        else if(obj.Equals(RightArrow))
        {
            // Steps forward with wrap: 3 becomes 4, 4 % 4 is 0, so it becomes 1; 1 becomes 2 and 2
            // becomes 3.
            SeniorityList.CurSenority = SeniorityList.CurSenority + 1;
            SeniorityList.CurSenority = (SeniorityList.CurSenority % 4 == 0) ? 1 : (SeniorityList.CurSenority %4);
            // The panel is redrawn only when the reply callback runs, so it keeps the old data
            // until then; the first argument is always 1 here.
            Singleton<NetMsgControl>.Instance.RequestGetRanking(1,SeniorityList.CurSenority,()=> {
                Refresh();
            });
        }
        else if(obj.Equals(LeftArrow))
        {
            // Steps backward with wrap: 1 becomes 0, 0 % 4 is 0, so it becomes 3; 3 becomes 2 and
            // 2 becomes 1.
            SeniorityList.CurSenority = SeniorityList.CurSenority - 1;
            SeniorityList.CurSenority = (SeniorityList.CurSenority % 4 == 0) ? 3 : (SeniorityList.CurSenority %4);
            Singleton<NetMsgControl>.Instance.RequestGetRanking(1, SeniorityList.CurSenority, () => {
                Refresh();
            });
        }
    }

    public override void CloseUI()
    {
        base.CloseUI();
        // Resets the shared category so the next opening starts on category 1.
        SeniorityList.CurSenority = 1;
    }
}
