/*
 * Fills the personal-info tab: PersonMsg shows profile values from UserModel, the player's union,
 * the arena tier sprite, and two nested lists, one of guards and one of buildings. setObj binds
 * every widget and creates the list views, so it must run before Refresh. Refresh fills the union
 * widgets either from a guild-info request when the player has a guild or with a placeholder
 * otherwise, then refreshes the two lists and the captions. BuildListItem gathers elements of six
 * building unit types and keeps those whose actionType is in 300–399; GaurdListItem shows every
 * guard element. Each list row draws a level label and an "upgrade_{actionType}_{useSkin}" sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PersonMsg : AItemBase
{
    UITexture Head;
    UILabel Name;
    UILabel UID;
    UILabel CupCount;
    UILabel MaxCup;
    UILabel MaxGetGold;
    UILabel DefenseRate;
    UILabel AreneLv;
    UISprite Arene;
    UISprite Union;
    UILabel UnionName;
    UILabel badge_name;
    UILabel UnionId;
    UITable union_table;
    UILabel lb_gold;
    UILabel lb_lost;
    UILabel lb_defen;
    UILabel lb_title;
    UILabel lb_cat;
    UILabel lb_build;
    UILabel lb_guard;

    /// <summary>
    /// Child list views, created in setObj and refreshed at the end of Refresh.
    /// </summary>
    GaurdListItem Gaurd;
    BuildListItem Build;
    GameObject RenameBtn;
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Head = UIUtility.GetComponent<UITexture>(Trans, "Head");
        Name = UIUtility.GetComponent<UILabel>(Trans,"Label_Name");
        UID = UIUtility.GetComponent<UILabel>(Trans,"Label_Id");
        CupCount = UIUtility.GetComponent<UILabel>(Trans,"Label_Cup");
        MaxCup = UIUtility.GetComponent<UILabel>(Trans,"HistoryCup");
        MaxGetGold = UIUtility.GetComponent<UILabel>(Trans,"HistoryGetGold");
        DefenseRate = UIUtility.GetComponent<UILabel>(Trans,"HistoryDefenseRate");
        AreneLv = UIUtility.GetComponent<UILabel>(Trans,"AreneLv");
        // The returned button object is kept so OnClick can tell a rename click apart from other
        // clicks.
        RenameBtn = UIUtility.BindClickEvent(Trans, "RenameBtn", OnClick);
        Arene = UIUtility.GetComponent<UISprite>(Trans,"Arene");
        Union = UIUtility.GetComponent<UISprite>(Trans,"Union");
        UnionName = UIUtility.GetComponent<UILabel>(Trans,"UnionName");
        badge_name = UIUtility.GetComponent<UILabel>(Trans, "BadgeName");
        UnionId = UIUtility.GetComponent<UILabel>(Trans,"UnionId");
        // The table sits under the union sprite and is repositioned after a short delay in
        // Refresh.
        union_table = UIUtility.GetComponent<UITable>(Union.transform, "table");
        Gaurd = new GaurdListItem();
        Gaurd.setObj(UIUtility.Control("Item_Gaurd", m_gameobj));
        Build = new BuildListItem();
        Build.setObj(UIUtility.Control("Item_Build", m_gameobj));
        // The union sprite itself is clickable and opens the union info popup through OnClick.
        UIUtility.BindClickEvent(Union.gameObject, OnClick);

        // These captions are the child objects named "Label" under their value labels;
        // RefreshLabel sets their localized text.
        lb_gold = UIUtility.GetComponent<UILabel>(MaxCup.transform, "Label");
        lb_lost = UIUtility.GetComponent<UILabel>(MaxGetGold.transform, "Label");
        lb_defen = UIUtility.GetComponent<UILabel>(DefenseRate.transform, "Label");
        lb_title = UIUtility.GetComponent<UILabel>(Trans, "Label_titledown");
        lb_cat = UIUtility.GetComponent<UILabel>(Trans, "Cat");
        lb_build = UIUtility.GetComponent<UILabel>(Trans, "Build");
        lb_guard = UIUtility.GetComponent<UILabel>(Trans, "Garud");
    }

    public override void Refresh()
    {
        base.Refresh();
        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref Head, Singleton<UserModel>.Instance.Image, Singleton<UserModel>.Instance.UserId);
        UIUtility.Safe_NGUI<UILabel>(ref Name, Singleton<UserModel>.Instance.Name);
        UIUtility.Safe_NGUI<UILabel>(ref UID, Singleton<UserModel>.Instance.UserId);
        UIUtility.Safe_NGUI<UILabel>(ref CupCount, Singleton<UserModel>.Instance.Cup);
        UIUtility.Safe_NGUI<UILabel>(ref MaxCup, Singleton<UserModel>.Instance.HistoryCup);
        UIUtility.Safe_NGUI<UILabel>(ref MaxGetGold, Utils.GetNumToStr(Singleton<UserModel>.Instance.HistoryGetGold));
        // The rate is stored as a fraction: 0.4567 becomes 45.67 and is shown as "45.67%" with two
        // decimals.
        UIUtility.Safe_NGUI<UILabel>(ref DefenseRate, (Singleton<UserModel>.Instance.HistoryDefenseRate * 100f).ToString("F2")+"%");
        // The localized template's {0} is filled with the player's MapLevel.
        UIUtility.Safe_NGUI<UILabel>(ref AreneLv, StrUtil.GetText("{0}阶竞技场", Singleton<UserModel>.Instance.MapLevel));
        // A guild id above 0 means the player is in a union; the union widgets are filled in the
        // request's callback rather than right here.
        if (Singleton<UserModel>.Instance.UserInfo.guild > 0)
        {
            Singleton<NetMsgControl>.Instance.RequestGuildInfo(Singleton<UserModel>.Instance.UserInfo.guild, () =>
            {
                UIUtility.Safe_NGUI<UISprite>(ref Union, Singleton<UnionModel>.Instance.GetCurUnionIcon());
                UIUtility.Safe_NGUI<UILabel>(ref UnionName, Singleton<UnionModel>.Instance.CurUnionInfo.name);
                UIUtility.Safe_NGUI<UILabel>(ref UnionId, Singleton<UnionModel>.Instance.MyUnionID);
                UIUtility.Snap_Sprite(Union, 0.8f);
                // UnionId is shown only in the guild case and hidden in the no-guild branch below.
                UnionId.gameObject.SetActive(true);
            });
        }
        else
        {
            // Icon id 0 supplies the placeholder union icon when the player has no guild.
            UIUtility.Safe_NGUI<UISprite>(ref Union, Singleton<UnionModel>.Instance.GetUnionIconByID(0));
            UIUtility.Safe_NGUI<UILabel>(ref UnionName, StrUtil.GetText("当前暂无公会"));
            UIUtility.Snap_Sprite(Union, 0.8f);
            UnionId.gameObject.SetActive(false);
        }
        // The union table is laid out again 0.1 seconds later instead of immediately.
        DataManager.instant.DelayFuncHandle(0.1f, () => { union_table.Reposition(); });

        // The badge line always shows the "no badge" text.
        UIUtility.Safe_NGUI<UILabel>(ref badge_name, StrUtil.GetText("当前暂无徽章"));

        // The arena sprite name comes from the ladder table row keyed by the player's MapLevel.
        TLadder item2 = Singleton<TLadderManager>.Instance.GetItem(Singleton<UserModel>.Instance.MapLevel);
        UIUtility.Safe_NGUI<UISprite>(ref Arene, item2.map);
        Gaurd.Refresh();
        Build.Refresh();
        RefreshLabel();
    }

    void OpenUnionView()
    {
        // A guild id of 0 means no union to open, so the click does nothing.
        if (Singleton<UserModel>.Instance.UserInfo.guild == 0)
        {
            return;
        }
        Hashtable ht = new Hashtable();
        ht["id"] = Singleton<UserModel>.Instance.UserInfo.guild;
        // The popup receives the guild id under "id" and a true "depth" flag.
        ht["depth"] = true;
        Singleton<PopupMgr>.Instance.OnUnionInfo(ht);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(RenameBtn))
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.Rename);
        }
        // A separate if, not else-if, so both checks run on every click.
        if(obj.Equals(Union.gameObject))
        {
            OpenUnionView();
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref lb_gold, StrUtil.GetText("历史最高奖杯"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_lost, StrUtil.GetText("偷取金币数"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_defen, StrUtil.GetText("防守成功率"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_title, StrUtil.GetText("养成信息"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_cat, StrUtil.GetText("喵喵"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_build, StrUtil.GetText("建筑"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_guard, StrUtil.GetText("守卫"));
    }
}
/// <summary>
/// Lists the player's buildings in a grid, one BuildItem per kept element.
/// </summary>
public class BuildListItem : AItemBase
{
    UIGridGroup<BuildItem> Grid_Build;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Grid_Build = new UIGridGroup<BuildItem>();
        Grid_Build.setObj(UIUtility.Control("Build_Grid_Self", m_gameobj));
    }
    public override void Refresh()
    {
        base.Refresh();
        if (Grid_Build != null)
        {
            // Collects six building unit types in a fixed order; the grid shows them in that order
            // after filtering.
            List<ElementDataInfo> infos = new List<ElementDataInfo>();
            infos.AddRange(Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.Box));
            infos.AddRange(Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.Totem));
            infos.AddRange(Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.Door));
            infos.AddRange(Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.StoneCreator));
            infos.AddRange(Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.GoldCreator));
            infos.AddRange(Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.StoneSaver));
            for (int i = 0; i < infos.Count; i++)
            {
                // Keeps actionType 300 to 399 inclusive. Decrementing i after Remove makes the
                // loop re-check index i, which now holds the next element: for [250, 305, 410],
                // 250 is removed, 305 is re-checked at index 0 and kept, 410 is removed, leaving
                // [305].
                if (infos[i].Table.actionType < 300 || infos[i].Table.actionType > 399)
                {
                    infos.Remove(infos[i]);
                    i--;
                }
            }
            Grid_Build.DefaultRefresh(infos);
        }
    }
}
/// <summary>
/// One building row: an icon sprite and a level label.
/// </summary>
public class BuildItem : AItemBase
{
    UISprite Icon;
    UILabel Lv;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Icon = UIUtility.GetComponent<UISprite>(Trans, "Builder");
        Lv = UIUtility.GetComponent<UILabel>(Trans, "BuildLv");
    }
    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        // The grid passes ElementDataInfo values; the 'as' cast gives null for any other type.
        ElementDataInfo info = data as ElementDataInfo;
		// Draws only when actionType lies strictly between 300 and 399 (301 to 398); otherwise the
		// widgets keep what they showed before.
		if (info.Table.actionType > 300 && info.Table.actionType < 399)
        {
			UIUtility.Safe_NGUI<UILabel>(ref Lv, info.Level);
			UIUtility.Safe_NGUI<UISprite>(ref Icon, string.Format("upgrade_{0}_{1}", info.Table.actionType, info.useSkin));
			UIUtility.Snap_Sprite(Icon, 1f);
        }
    }
}

/// <summary>
/// Lists every guard element in a scrollable grid.
/// </summary>
public class GaurdListItem : AItemBase
{
    UIScrollView GuardScroll;
    UIGridGroup<GaurdItem> Grid_Guard;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        GuardScroll = UIUtility.GetComponent<UIScrollView>(Trans, "GarudScrollView_Self");
        Grid_Guard = new UIGridGroup<GaurdItem>();
        Grid_Guard.setObj(UIUtility.Control("Garud_Grid_Self", m_gameobj));
    }

    public override void Refresh()
    {
        base.Refresh();
        // The scroll view's panel is placed one depth above NewPersonView's panel, so that view
        // must already be initialized.
        GuardScroll.panel.depth = NewPersonView.Instance.GetDepth() + 1;
        if (Grid_Guard != null)
        {
            Grid_Guard.DefaultRefresh(Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.Guard));
        }
        // After the grid is refilled, the scroll view is reset to its starting position.
        GuardScroll.ResetPosition();
    }
}

/// <summary>
/// One guard row; unlike BuildItem it draws every element without an actionType range check.
/// </summary>
public class GaurdItem : AItemBase
{

    UISprite Icon;
    UILabel Lv;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Icon = UIUtility.GetComponent<UISprite>(Trans, "GaurderSpr");
        Lv = UIUtility.GetComponent<UILabel>(Trans, "GaurdLv");
    }
    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        ElementDataInfo info = data as ElementDataInfo;
        UIUtility.Safe_NGUI<UILabel>(ref Lv, info.Level);
        UIUtility.Safe_NGUI<UISprite>(ref Icon, string.Format("upgrade_{0}_{1}", info.Table.actionType, info.useSkin));
        UIUtility.Snap_Sprite(Icon, 1);
    }
}
