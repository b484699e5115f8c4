/*
 * Displays one row of a union ranking list. setObj finds the row's child widgets once and binds
 * its click, then Refresh fills them from a RankingInfo. Rows with an index below 3 show the
 * Medal1 group with an icon; all others show Medal2 with text only. A click opens a popup with a
 * single UnionInfo option, which requests union info by the row's uid, so Refresh must run before
 * a click.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

public class RankUnionListItem : LoopItemBase
{
    UISprite union_icon;
    UILabel union_name, union_id, union_num, cup_num;
    UISprite rank_icon;
    UILabel rank1_num, rank2_num;
    GameObject rank1;
    GameObject rank2;


    RankingInfo info;

    List<PopupType> popupList;

    public RankUnionListItem() { }
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        rank1 = UIUtility.Control("Medal1", m_gameobj);
        rank2 = UIUtility.Control("Medal2", m_gameobj);
        union_icon = UIUtility.GetComponent<UISprite>(Trans, "union_Icon");
        union_name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        union_id = UIUtility.GetComponent<UILabel>(Trans, "Label_Id");
        union_num = UIUtility.GetComponent<UILabel>(Trans, "Label_Num");
        cup_num = UIUtility.GetComponent<UILabel>(Trans, "GetCupLabel");
        // rank_icon and rank1_num come from Medal1 and rank2_num from Medal2; both labels share
        // the child name label_rank, so the parent transform decides which one is found.
        rank_icon = UIUtility.GetComponent<UISprite>(rank1.transform, "sp_rank");
        rank1_num = UIUtility.GetComponent<UILabel>(rank1.transform, "label_rank");
        rank2_num = UIUtility.GetComponent<UILabel>(rank2.transform, "label_rank");

        // The member count label is hidden for every row and never filled by Refresh.
        union_num.gameObject.SetActive(false);

        UIUtility.BindClickEvent(m_gameobj, OnClick);

        popupList = new List<PopupType>
        {
            PopupType.UnionInfo
        };
    }
    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        info = (object)data as RankingInfo;
        int defaultIcon = 0;
        // If image is not numeric, TryParse leaves defaultIcon at 0 and the icon for id 0 is
        // looked up.
        int.TryParse(info.image, out defaultIcon);
        UIUtility.Safe_NGUI<UISprite>(ref union_icon, Singleton<UnionModel>.Instance.GetUnionIconByID(defaultIcon).picturePreset);
        UIUtility.Safe_NGUI<UILabel>(ref union_name, info.name);
        UIUtility.Safe_NGUI<UILabel>(ref union_id, (long)info.uid);
        UIUtility.Safe_NGUI<UILabel>(ref cup_num, (int)info.value);
        UIUtility.Snap_Sprite(union_icon);
        // dataIndex is zero-based, so index 0 shows rank 1 with GetRankIconByIdx(1), while index 3
        // shows rank 4 as text in Medal2.
        if (dataIndex < 3)
        {
            UIUtility.Safe_NGUI<UISprite>(ref rank_icon, GameConst.GetRankIconByIdx(dataIndex + 1));
            UIUtility.Safe_NGUI<UILabel>(ref rank1_num, StrUtil.GetText("第{0}名", dataIndex + 1));
            UIUtility.Snap_Sprite(rank_icon);
        }
        else
        {
            UIUtility.Safe_NGUI<UILabel>(ref rank2_num, StrUtil.GetText("第{0}名", dataIndex + 1));
        }
        // Both groups are set on every refresh, so exactly one medal group is visible whichever
        // branch ran.
        rank1.SetActive(dataIndex < 3);
        rank2.SetActive(dataIndex >= 3);
    }
    void showPopupTips()
    {
        Singleton<UIMgr>.Instance.ShowPopupTips(info.name, popupList, null, popupcall);
    }
    void popupcall(PopupType type)
    {
        if (type == PopupType.UnionInfo)
        {
            Hashtable data = new Hashtable();
            data["id"] = info.uid;
            Singleton<PopupMgr>.Instance.OnUnionInfo(data);
        }
    }
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Clicks are dropped while the base class reports that clicking is not allowed.
        if (!CanClick())
            return;
        if (obj.Equals(m_gameobj))
        {
            showPopupTips();
        }
    }
}
