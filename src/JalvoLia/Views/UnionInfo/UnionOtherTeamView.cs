/*
 * Shows a read-only card for a guild, either the player's own or another one, with its member
 * list, details and an apply-to-join button. RefreshContent is the entry point. It uses unionID to
 * choose between MyUnionInfo and OtherUnionInfo in UnionModel, fills the looping list and the
 * detail labels, and sets the panel depths. Those model entries must already be loaded before it
 * is called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class UnionOtherTeamView : APanelBase
{
    /// <summary>
    /// panel and svPanel are given depths in pairs so the scroll view always sits one level above
    /// the main panel.
    /// </summary>
    UIPanel panel = null;
    UIPanel svPanel = null;
    GameObject Button_Close = null;

    List<GuildRoleInfo> itemDate = null;

    /// <summary>
    /// Looping list that reuses UnionOtherMemberListItem objects under the "grid" node.
    /// </summary>
    UILoopGroup<UnionOtherMemberListItem, int> itemGroup = null;

    UISprite detail_icon = null;
    UILabel detail_name = null;
    UILabel detail_num = null;
    UILabel detail_memer = null;
    UILabel detail_desc = null;
    GameObject Button_join = null;

    UILabel lb_title = null;    //公会信息
    UILabel lb_titleup = null;    //基本信息
    UILabel lb_titledown = null;    //公会宣言

    UILabel lb_join = null;    //申请加入

    public UnionOtherTeamView()
    {
        isFilm = true;
    }

    static public UnionOtherTeamView Instance
    {
        get
        {
            return Singleton<UnionOtherTeamView>.Instance;
        }
    }

    public override void Init()
    {
        base.Init();

        Button_join = Control("Button_join");
        Button_Close = Control("Button_Close");
        panel = Trans.GetComponent<UIPanel>();
        svPanel = UIUtility.GetComponent<UIPanel>(Trans, "sv");
        // The "item" template is hidden so that only the instances the loop group creates are
        // shown.
        UIUtility.Control("item", m_gameobj).SetActive(false);
        detail_icon = UIUtility.GetComponent<UISprite>(Trans, "detail_icon");
        detail_name = UIUtility.GetComponent<UILabel>(Trans, "detail_name");
        detail_num = UIUtility.GetComponent<UILabel>(Trans, "detail_num");
        detail_memer = UIUtility.GetComponent<UILabel>(Trans, "detail_memer");
        detail_desc = UIUtility.GetComponent<UILabel>(Trans, "detail_desc");
        lb_title = UIUtility.GetComponent<UILabel>(Trans, "Label_btn");
        lb_titleup = UIUtility.GetComponent<UILabel>(Trans, "titleup");
        lb_titledown = UIUtility.GetComponent<UILabel>(Trans, "titledown");
        lb_join = UIUtility.GetComponent<UILabel>(Button_join.transform, "label_join");

        itemGroup = new UILoopGroup<UnionOtherMemberListItem, int>();
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj));

        UIUtility.BindClickEvent(Button_join, OnClick);
        UIUtility.BindClickEvent(Button_Close, OnClick);
    }

    /// <summary>
    /// When setdepth is true the depths are 25/26, otherwise 20/21. This lets the panel sit above a
    /// panel that itself uses depth 25.
    /// </summary>
    public void RefreshContent(long unionID, bool setdepth = false)
    {
        showUnionList(unionID);
        showUnionDetail(unionID);
        NeedShowJoinBtn();
        if (setdepth)
        {
            panel.depth = 25;
            svPanel.depth = 26;
        }
        else
        {
            panel.depth = 20;
            svPanel.depth = 21;
        }
        RefreshLabel();
    }

    void NeedShowJoinBtn()
    {
        // Players already in a guild get no join button.
        bool show = !Singleton<UnionModel>.Instance.HaveUnion;
        Button_join.SetActive(show);
    }

    /// <summary>
    /// The list is chosen by comparing with MyUnionID. Any other ID reads OtherUnionInfo, whatever
    /// ID it holds.
    /// </summary>
    void showUnionList(long unionID)
    {
        if (unionID == Singleton<UnionModel>.Instance.MyUnionID)
        {
            itemDate = Singleton<UnionModel>.Instance.MyUnionInfo.roleList;
        }
        else
        {
            itemDate = Singleton<UnionModel>.Instance.OtherUnionInfo.roleList;
        }
        itemGroup.DefaultRefresh(itemDate, true);
    }

    void showUnionDetail(long unionID)
    {
        GuildInfo baseInfo = null;
        if (unionID == Singleton<UnionModel>.Instance.MyUnionID)
        {
            baseInfo = Singleton<UnionModel>.Instance.MyUnionInfo.info;
        }
        else
        {
            baseInfo = Singleton<UnionModel>.Instance.OtherUnionInfo.info;
        }
        UIUtility.Safe_NGUI<UILabel>(ref detail_name, baseInfo.name);
        UIUtility.Safe_NGUI<UILabel>(ref detail_num, baseInfo.id);
        UIUtility.Safe_NGUI<UILabel>(ref detail_memer, StrUtil.GetText("成员:") + baseInfo.num + "/" + Singleton<UnionModel>.Instance.MaxPeople);
        UIUtility.Safe_NGUI<UILabel>(ref detail_desc, StrUtil.GetText(baseInfo.desc));
        // pic is parsed as an integer icon ID, so a non-numeric value throws here.
        UIUtility.Safe_NGUI<UISprite>(ref detail_icon, Singleton<UnionModel>.Instance.GetUnionIconByID(int.Parse(baseInfo.pic)).picturePreset);
    }

    void OnJoinClick()
    {
        // Because of the HaveUnion guard, the application always targets OtherUnionInfo's ID.
        if (!Singleton<UnionModel>.Instance.UnionCanOpen() || Singleton<UnionModel>.Instance.HaveUnion)
        {
            return;
        }
        Singleton<NetMsgControl>.Instance.RequestGuildApply(Singleton<UnionModel>.Instance.OtherUnionInfo.info.id, delegate ()
        {
            DebugManager.AlertMsg("已申请加入公会");
            // The button is hidden after a successful apply to stop a repeat request.
            Button_join.SetActive(false);
        });
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        else if (obj.Equals(Button_join))
        {
            OnJoinClick();
        }
        else if (obj.Equals(Button_Close))
        {
            CloseUI();
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref lb_title, StrUtil.GetText("公会信息"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_titleup, StrUtil.GetText("基本信息"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_titledown, StrUtil.GetText("公会宣言"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_join, StrUtil.GetText("申请加入"));
    }
}
