/*
 * Shows another player's profile from UserModel.OtherPlayerInfo: head, name, id, cups, guild,
 * history stats, arena tier, cat, buildings and guards. Init caches the widgets and binds the
 * close, add-friend and guild-icon clicks. Refresh reads the profile and fills every field, then
 * RefreshBuild splits the player's element list into a building grid, a guard grid and a single
 * cat entry. The add-friend button is hidden when FriendModel already lists the player, and again
 * after a successful apply request. Clicking the guild icon opens the guild popup only when the
 * player belongs to a guild.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;
/// <summary>
/// Panel singleton, reached through Instance.
/// </summary>
public class OtherPersonalView : APanelBase
{
    private GameObject Button_Close;
    private UIPanel panel;
    private UITexture Head;
    private UILabel Label_Name, Label_Id, Label_Cup;

    private GameObject Button_add;

    private UISprite union_icon;
    private UILabel union_name, union_id;
    private UITable union_table;
    private UISprite badge_icon;
    private UILabel badge_name, HistoryCup, HistoryGetGold, HistoryDefenseRate;
    private UISprite Arene;
    private UILabel AreneLv;
    private UISprite Cater;
    private UILabel CatLvLab;

    private UIGridGroup<GaurdItem> Grid_Guard;
    private UIGridGroup<BuildItem> Grid_Build;

    private UIScrollView GarudScrollView_Self;

    private UILabel lb_gold;//历史最高奖杯
    private UILabel lb_lost;//偷取金币数
    private UILabel lb_defen;//防守成功率
    private UILabel lb_title;//养成信息
    private UILabel lb_cat;//喵喵
    private UILabel lb_build;//建筑
    private UILabel lb_guard;//守卫
    private UILabel lb_UI;
    public OtherPersonalView()
    {
        isFilm = true;
    }
    public static OtherPersonalView Instance
    {
        get
        {
            return Singleton<OtherPersonalView>.Instance;
        }
    }
    /// <summary>
    /// Has to run before Refresh. The two element lists created here are reused and cleared on
    /// every RefreshBuild.
    /// </summary>
    public override void Init()
    {
        base.Init();
        panel = Trans.GetComponent<UIPanel>();
        Button_Close = Control("Button_Close");
        Button_add = Control("Button_add");
        Head = GetComponent<UITexture>("Head");
        Label_Name = GetComponent<UILabel>("Label_Name");
        Label_Id = GetComponent<UILabel>("Label_Id");
        Label_Cup = GetComponent<UILabel>("Label_Cup");
        union_icon = GetComponent<UISprite>("Union");
        union_name = GetComponent<UILabel>("UnionName");
        union_id = GetComponent<UILabel>("UnionId");
        badge_icon = GetComponent<UISprite>("Badge");
        badge_name = GetComponent<UILabel>("BadgeName");
        union_table = GetComponent<UITable>("table");
        HistoryCup = GetComponent<UILabel>("HistoryCup");
        HistoryGetGold = GetComponent<UILabel>("HistoryGetGold");
        HistoryDefenseRate = GetComponent<UILabel>("HistoryDefenseRate");
        Arene = GetComponent<UISprite>("Arene");
        AreneLv = GetComponent<UILabel>("AreneLv");
        Cater = GetComponent<UISprite>("Cater");
        CatLvLab = GetComponent<UILabel>("CatLvLab");

        Grid_Build = new UIGridGroup<BuildItem>();
        Grid_Build.setObj(UIUtility.Control("Build_Grid_Self", m_gameobj));
        Grid_Guard = new UIGridGroup<GaurdItem>();
        Grid_Guard.setObj(UIUtility.Control("Garud_Grid_Self", m_gameobj));

        GarudScrollView_Self = GetComponent<UIScrollView>("GarudScrollView_Self");

        UIUtility.BindClickEvent(Button_Close, OnClick);
        UIUtility.BindClickEvent(Button_add, OnClick);
        // The guild icon itself acts as a button, which leads to OpenUnionView.
        UIUtility.BindClickEvent(union_icon.gameObject, OnClick);

        buildList = new List<ElementDataInfo>();
        guardList = new List<ElementDataInfo>();

        // The caption labels are children named "Label" under each history value label, and
        // RefreshLabel fills them.
        lb_gold = UIUtility.GetComponent<UILabel>(HistoryCup.transform, "Label");
        lb_lost = UIUtility.GetComponent<UILabel>(HistoryGetGold.transform, "Label");
        lb_defen = UIUtility.GetComponent<UILabel>(HistoryDefenseRate.transform, "Label");
        lb_title = UIUtility.GetComponent<UILabel>(Trans, "Label_titledown");
        lb_cat = UIUtility.GetComponent<UILabel>(Trans, "Cat");
        lb_build = UIUtility.GetComponent<UILabel>(Trans, "Build");
        lb_guard = UIUtility.GetComponent<UILabel>(Trans, "Garud");
        // This label is located by a fixed hierarchy path rather than by a name lookup.
        lb_UI = Trans.Find("Center/CenterPosHolder/Bg/Grid_Tab/Button_OpenDefend/GameObject/Sprite/Label").GetComponent<UILabel>();
    }
    /// <summary>
    /// Holds the profile shown by the latest Refresh; the friend and guild actions read it later.
    /// </summary>
    GC_Get_RoleInfo_Msg info;
    List<ElementDataInfo> buildList;
    List<ElementDataInfo> guardList;
    /// <summary>
    /// Holds the element with elementType 6 found by the most recent RefreshBuild.
    /// </summary>
    ElementDataInfo catInfo;
    public override void Refresh()
    {
        base.Refresh();
        info = Singleton<UserModel>.Instance.OtherPlayerInfo;
        // Clearing the texture first means the previous player's head is not left in place before
        // SetHeadTextrueByUrl assigns the new one.
        Head.mainTexture = null;
        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref Head, info.pic, info.roleId);
        UIUtility.Safe_NGUI<UILabel>(ref Label_Name, info.name);
        UIUtility.Safe_NGUI<UILabel>(ref Label_Id, (long)info.roleId);

        UIUtility.Safe_NGUI<UILabel>(ref Label_Cup, (long)info.cup);
        // The icon is looked up from guildPic even when the player has no guild.
        UIUtility.Safe_NGUI<UISprite>(ref union_icon, Singleton<UnionModel>.Instance.GetUnionIconByID(info.guildPic).picturePreset);
        // A guildId above 0 means the player is in a guild. Otherwise the placeholder text is
        // shown and the id label is hidden.
        UIUtility.Safe_NGUI<UILabel>(ref union_name, info.guildId > 0 ? StrUtil.GetText(info.guildName) : StrUtil.GetText("当前暂无公会"));
        UIUtility.Safe_NGUI<UILabel>(ref union_id, (long)info.guildId);
        UIUtility.Snap_Sprite(union_icon, 0.8f);
        union_id.gameObject.SetActive(info.guildId > 0);

        // Repositions the table after union_id is toggled, so the remaining entries close the gap.
        union_table.Reposition();

        UIUtility.Safe_NGUI<UILabel>(ref badge_name, StrUtil.GetText("当前暂无徽章"));
        UIUtility.Safe_NGUI<UILabel>(ref HistoryCup, (long)info.maxCup);
        UIUtility.Safe_NGUI<UILabel>(ref HistoryGetGold, Utils.GetNumToStr(info.swipeGold));
        // The rate is defendSuccess / defendNum * 100 with two decimals; for example, 3 of 8 gives
        // "37.50%". Zero defenses gives "0%" directly, which avoids the NaN a float 0/0 would
        // produce.
        UIUtility.Safe_NGUI<UILabel>(ref HistoryDefenseRate, info.defendNum == 0 ? "0%" : ((float)info.defendSuccess / (float)info.defendNum * 100).ToString("F2") + "%");

        // The arena sprite comes from the ladder table row for the player's mapLv.
        TLadder ladderTable = Singleton<TLadderManager>.Instance.GetItem(info.mapLv);
        UIUtility.Safe_NGUI<UISprite>(ref Arene, ladderTable.map);
        UIUtility.Safe_NGUI<UILabel>(ref AreneLv, StrUtil.GetText("{0}阶竞技场", info.mapLv));
        RefreshBuild();
        showAddfriendState();
        // Places the guard scroll view one depth above this panel so its contents draw on top.
        GarudScrollView_Self.panel.depth = panel.depth + 1;
        RefreshLabel();
    }
    /// <summary>
    /// Checks run in order, so an element with actionType 300–399 always goes to buildings, even if
    /// its elementType is 8 or 6. For example, actionType 305 with elementType 8 lands in
    /// buildList. Otherwise elementType 8 is a guard and 6 is the cat, and anything else is
    /// skipped.
    /// </summary>
    void RefreshBuild()
    {
        buildList.Clear();
        guardList.Clear();
        for (int i = 0; i < info.elementList.Count; ++i)
        {
            ElementInfo tempInfo = info.elementList[i];
            ElementDataInfo TempData = ElementDataInfo.Create(tempInfo);
            if (TempData.Table.actionType >= 300 && TempData.Table.actionType <= 399)
            {
                buildList.Add(TempData);
            }
            else if (TempData.Table.elementType == 8)
            {
                guardList.Add(TempData);
            }
            else if (TempData.Table.elementType == 6)
            {
                catInfo = TempData;
            }
        }
        // The sprite name joins the cat's action type and skin; for example, actionType 601 with
        // skin 2 gives "upgrade_601_2".
        UIUtility.Safe_NGUI<UISprite>(ref Cater, string.Format("upgrade_{0}_{1}", catInfo.Table.actionType, catInfo.useSkin));
        UIUtility.Safe_NGUI<UILabel>(ref CatLvLab, catInfo.Level);
        UIUtility.Snap_Sprite(Cater, 1f);

        Grid_Build.DefaultRefresh(buildList);
        Grid_Guard.DefaultRefresh(guardList);
        // Resets the scroll position after the guard grid's contents change.
        GarudScrollView_Self.ResetPosition();
    }

    private void showAddfriendState()
    {
        if (Singleton<FriendModel>.Instance.IsFriendByUid(info.roleId))
        {
            Button_add.SetActive(false);
        }
        else
        {
            Button_add.SetActive(true);
        }
    }
    /// <summary>
    /// Rechecks friendship at click time. Only the success callback shows the confirmation and
    /// hides the button.
    /// </summary>
    private void AddFriend()
    {
        if (Singleton<FriendModel>.Instance.IsFriendByUid(info.roleId))
        {
            DebugManager.AlertMsg("对方已经是您的好友");
            return;
        }
        Singleton<NetMsgControl>.Instance.RequestFriendApply(info.roleId, () =>
        {
            DebugManager.AlertMsg("成功发送添加好友申请");
            Button_add.SetActive(false);
        }, null, true);
    }
    /// <summary>
    /// A guildId of 0 means no guild. The popup receives the guild id and a depth flag in a
    /// Hashtable.
    /// </summary>
    private void OpenUnionView()
    {
        if (info == null || info.guildId == 0)
        {
            return;
        }
        Hashtable data = new Hashtable();
        data["id"] = info.guildId;
        data["depth"] = true;
        Singleton<PopupMgr>.Instance.OnUnionInfo(data);
    }
    /// <summary>
    /// Routes each bound control to its action after the CanClick gate.
    /// </summary>
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        if (obj.Equals(Button_Close))
        {
            CloseUI();
        }
        else if (obj.Equals(Button_add))
        {
            AddFriend();
        }
        else if (obj.Equals(union_icon.gameObject))
        {
            OpenUnionView();
        }
    }

    /// <summary>
    /// Fills the static captions through StrUtil.GetText. It is also called at the end of Refresh.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_gold, StrUtil.GetText("历史最高奖杯"));
        UIUtility.Safe_NGUI(ref lb_lost, StrUtil.GetText("偷取金币数"));
        UIUtility.Safe_NGUI(ref lb_defen, StrUtil.GetText("防守成功率"));
        UIUtility.Safe_NGUI(ref lb_title, StrUtil.GetText("养成信息"));
        UIUtility.Safe_NGUI(ref lb_cat, StrUtil.GetText("喵喵"));
        UIUtility.Safe_NGUI(ref lb_build, StrUtil.GetText("建筑"));
        UIUtility.Safe_NGUI(ref lb_guard, StrUtil.GetText("守卫"));
        UIUtility.Safe_NGUI(ref lb_UI, StrUtil.GetText("个人信息"));
    }
}
