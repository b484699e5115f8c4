/*
 * Renders one row of the world ranking list. Refresh shows the player's head, id and name. It puts
 * the value into whichever of three labels matches the board the page has selected, and shows a
 * medal for places 1 to 3 or a plain rank text otherwise. Clicking the row opens a popup with
 * personal and guild options, and PopupCallBack forwards the choice using the row's ids.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RankWorldListItem : LoopItemBase
{
    private UITexture Head;
    private UILabel PlayerID;
    private UILabel PlayerName;
    private UILabel RankingLev;

    private GameObject Sort1, Sort2, Sort3, Common;
    private UILabel lb_sort1, lb_sort2, lb_sort3, GetCupLabel, GetGoldLabel, LostGoldLabel;

    /// <summary>
    /// The row last passed to Refresh. The click handlers read it, so a recycled item always acts
    /// on the data it currently shows.
    /// </summary>
    private RankingInfo _info;
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Head = UIUtility.GetComponent<UITexture>(Trans, "Head");
        PlayerID = UIUtility.GetComponent<UILabel>(Trans, "Label_Id");
        PlayerName = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        RankingLev = UIUtility.GetComponent<UILabel>(Trans, "CommonLev");
        GetCupLabel = UIUtility.GetComponent<UILabel>(Trans, "GetCupLabel");
        GetGoldLabel = UIUtility.GetComponent<UILabel>(Trans, "GetGoldLabel");
        LostGoldLabel = UIUtility.GetComponent<UILabel>(Trans, "LostGoldLabel");

        Sort1 = UIUtility.Control("Medal1", m_gameobj);
        Sort2 = UIUtility.Control("Medal2", m_gameobj);
        Sort3 = UIUtility.Control("Medal3", m_gameobj);
        Common = UIUtility.Control("MedalCommon", m_gameobj);

        UIUtility.BindClickEvent(m_gameobj, OnClick);
        lb_sort1 = UIUtility.GetComponent<UILabel>(Sort1.transform, "Label");
        lb_sort2 = UIUtility.GetComponent<UILabel>(Sort2.transform, "Label");
        lb_sort3 = UIUtility.GetComponent<UILabel>(Sort3.transform, "Label");
    }
    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        // data is cast with as, so anything other than a RankingInfo leaves _info null, and the
        // next line then throws.
        _info = data as RankingInfo;

        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref Head, _info.image, _info.uid);

        // Items are reused, so every medal and value label is hidden first. The switches below
        // then enable exactly one medal and at most one value label.
        Sort1.SetActive(false);
        Sort2.SetActive(false);
        Sort3.SetActive(false);
        Common.SetActive(false);

        UIUtility.Safe_NGUI(ref PlayerID, _info.uid);
        UIUtility.Safe_NGUI(ref PlayerName, _info.name);
        GetCupLabel.gameObject.SetActive(false);
        GetGoldLabel.gameObject.SetActive(false);
        LostGoldLabel.gameObject.SetActive(false);
        // CurSenority is the static selection on RankWorldListPage, so every row follows the
        // page's board: 1 fills the cup label, 2 the get-gold label, 3 the lost-gold label. Any
        // other value leaves all three hidden.
        switch (RankWorldListPage.CurSenority)
        {
            case 1:
                UIUtility.Safe_NGUI(ref GetCupLabel, Utils.GetNumToStr(_info.value));
                GetCupLabel.gameObject.SetActive(true);
                break;
            case 2:
                UIUtility.Safe_NGUI(ref GetGoldLabel, Utils.GetNumToStr(_info.value));
                GetGoldLabel.gameObject.SetActive(true);
                break;
            case 3:
                UIUtility.Safe_NGUI(ref LostGoldLabel, Utils.GetNumToStr(_info.value));
                LostGoldLabel.gameObject.SetActive(true);
                break;
        }
        switch (_info.ranking)
        {
            case 1:
                Sort1.SetActive(true);
                lb_sort1.text = StrUtil.GetText("第{0}名", 1);
                break;
            case 2:
                Sort2.SetActive(true);
                lb_sort2.text = StrUtil.GetText("第{0}名", 2);
                break;
            case 3:
                Sort3.SetActive(true);
                lb_sort3.text = StrUtil.GetText("第{0}名", 3);
                break;
            // Any ranking other than 1 to 3, including 0 or a negative value, gets the plain badge
            // with the number written into RankingLev.
            default:
                Common.SetActive(true);
                UIUtility.Safe_NGUI(ref RankingLev, StrUtil.GetText("第{0}名", _info.ranking));
                break;
        }
    }

    #region 事件
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        if (obj.Equals(m_gameobj))
        {
            ShowPopupView();
        }
    }
    #endregion
    private void ShowPopupView()
    {
        // The popup offers two choices, and the selected one comes back through PopupCallBack.
        List<PopupType> popup = new List<PopupType>() { PopupType.PersonalInfo, PopupType.UnionInfo};
        Singleton<UIMgr>.Instance.ShowPopupTips(_info.name, popup,null, PopupCallBack);
    } 
    public void PopupCallBack(PopupType type)
    {
        Hashtable hashtable = new Hashtable();
        // The personal-info call receives the player's uid under "id". For the guild choice, "id"
        // is overwritten with guildId while "name" stays the player's name.
        hashtable["id"] = _info.uid;
        hashtable["name"] = _info.name;
        switch (type)
        {
            case PopupType.PersonalInfo:
                Singleton<PopupMgr>.Instance.OnPersonalInfo(hashtable);
                break;
            case PopupType.UnionInfo:
                hashtable["id"] = _info.guildId;                
                Singleton<PopupMgr>.Instance.OnUnionInfo(hashtable);                    
                break;
        }
    }
}
