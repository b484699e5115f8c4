/*
 * Shows a last-season leaderboard in a scrolling loop list. LastSeasonView.RefreshContent stores
 * the ranking category in CurRankType and hands the RankingInfo list to a UILoopGroup, which
 * refreshes one LastSeasonItem per row. Each row reads the category back through the
 * LastSeasonView singleton, so CurRankType has to be set before the grid refreshes, which
 * RefreshContent does. Union rows show an icon, name, id and cup count. Other categories show a
 * player head, name, id and one of three value labels. Rows ranked first to third use the medal
 * layout, and the rest use a plain rank label.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// One pooled row of the list. setObj has to run before Refresh, because Refresh only works on the
/// widgets cached there.
/// </summary>
public class LastSeasonItem : LoopItemBase
{
    GameObject union;
    GameObject world;

    UISprite union_icon;
    UILabel union_name, union_id, union_num, union_cupNum;
    UISprite rank_icon;
    UILabel rank1_num, rank2_num;
    GameObject rank1;
    GameObject rank2;
    UILabel world_LostGoldLabel;
    UILabel world_GetCupLabel;
    UILabel world_GetGoldLabel;
    UITexture world_head;
    UILabel world_name, world_id;

    RankingInfo RankInfo;

    public LastSeasonItem() { }
    /// <summary>
    /// Looks up every child widget once by name. The medal icon and the top-three rank label come
    /// from Medal1, and the plain rank label comes from Medal2. The union member-count label is
    /// hidden here, and nothing in this class shows it again.
    /// </summary>
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        union = UIUtility.Control("union", m_gameobj);
        world = UIUtility.Control("world", m_gameobj);
        rank1 = UIUtility.Control("Medal1", m_gameobj);
        rank2 = UIUtility.Control("Medal2", m_gameobj);
        rank_icon = UIUtility.GetComponent<UISprite>(rank1.transform, "sp_rank");
        rank1_num = UIUtility.GetComponent<UILabel>(rank1.transform, "label_rank");
        rank2_num = UIUtility.GetComponent<UILabel>(rank2.transform, "label_rank");

        union_icon = UIUtility.GetComponent<UISprite>(union.transform, "union_Icon");
        union_name = UIUtility.GetComponent<UILabel>(union.transform, "Label_Name");
        union_id = UIUtility.GetComponent<UILabel>(union.transform, "Label_Id");
        union_num = UIUtility.GetComponent<UILabel>(union.transform, "Label_Num");
        union_cupNum = UIUtility.GetComponent<UILabel>(union.transform, "GetCupLabel");

        world_LostGoldLabel = UIUtility.GetComponent<UILabel>(world.transform, "LostGoldLabel");
        world_GetCupLabel = UIUtility.GetComponent<UILabel>(world.transform, "GetCupLabel");
        world_GetGoldLabel = UIUtility.GetComponent<UILabel>(world.transform, "GetGoldLabel");
        world_head = UIUtility.GetComponent<UITexture>(world.transform, "Head");
        world_name = UIUtility.GetComponent<UILabel>(world.transform, "Label_Name");
        world_id = UIUtility.GetComponent<UILabel>(world.transform, "Label_Id");

        union_num.gameObject.SetActive(false);
    }
    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        // T is unconstrained, so the value is cast through object. When data is not a RankingInfo
        // the result is null, and both refresh helpers then return without touching their labels.
        RankInfo = (object)data as RankingInfo;
        if (LastSeasonView.Instance.CurRankType == LastRankType.union)
        {
            RefreshUnion(RankInfo);
        }
        else
        {
            RefreshWold(RankInfo);
        }
        // Runs even when the data was null, so the rank text always follows dataIndex.
        RefreshIndex();
        // Exactly one of the two sub-layouts is active, matching the branch taken above.
        union.SetActive(LastSeasonView.Instance.CurRankType == LastRankType.union);
        world.SetActive(!(LastSeasonView.Instance.CurRankType == LastRankType.union));
    }

    void RefreshWold(RankingInfo info)
    {
        if (info == null)
        {
            return;
        }
        // All three value labels receive the same info.value, cast to int. The category checks
        // below decide which one is visible; for example, WorldGetGold shows only GetGoldLabel.
        UIUtility.Safe_NGUI<UILabel>(ref world_name, info.name);
        UIUtility.Safe_NGUI<UILabel>(ref world_id, (long)info.uid);
        UIUtility.Safe_NGUI<UILabel>(ref world_GetCupLabel, (int)info.value);
        UIUtility.Safe_NGUI<UILabel>(ref world_GetGoldLabel, (int)info.value);
        UIUtility.Safe_NGUI<UILabel>(ref world_LostGoldLabel, (int)info.value);

        // Any non-union category other than these three hides all three value labels.
        world_GetCupLabel.gameObject.SetActive(LastSeasonView.Instance.CurRankType == LastRankType.WorldCup);
        world_GetGoldLabel.gameObject.SetActive(LastSeasonView.Instance.CurRankType == LastRankType.WorldGetGold);
        world_LostGoldLabel.gameObject.SetActive(LastSeasonView.Instance.CurRankType == LastRankType.WorldLostGold);

        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref world_head, info.image, info.uid);
    }
    void RefreshUnion(RankingInfo info)
    {
        if (info == null)
        {
            return;
        }
        // For union rows the image field carries a numeric icon id. If parsing fails, TryParse
        // leaves defaultIcon at 0, so icon id 0 is looked up.
        int defaultIcon = 0;
        int.TryParse(info.image, out defaultIcon);
        UIUtility.Safe_NGUI<UISprite>(ref union_icon, Singleton<UnionModel>.Instance.GetUnionIconByID(defaultIcon).picturePreset);
        UIUtility.Safe_NGUI<UILabel>(ref union_name, info.name);
        UIUtility.Safe_NGUI<UILabel>(ref union_id, (long)info.uid);
        UIUtility.Safe_NGUI<UILabel>(ref union_cupNum, (int)info.value);
        // Runs after the new sprite name is assigned, so it works on the current icon.
        UIUtility.Snap_Sprite(union_icon, 0.8f);
    }

    /// <summary>
    /// dataIndex is zero-based and the shown rank is dataIndex + 1. For example, index 2 shows rank
    /// 3 with the medal icon for 3 on Medal1. Index 3 shows rank 4 on Medal2, which has no icon.
    /// </summary>
    void RefreshIndex()
    {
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
        rank1.SetActive(dataIndex < 3);
        rank2.SetActive(dataIndex >= 3);
    }

    /// <summary>
    /// Rows do nothing on click beyond the base handling and the CanClick check.
    /// </summary>
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
    }
}
/// <summary>
/// The host panel. Rows read its CurRankType through the Instance singleton.
/// </summary>
public class LastSeasonView : APanelBase
{
    public LastRankType CurRankType { get; set; }
    private UIPanel panel, svPanel;
    private UILabel Label_Title;
    private GameObject none;
    private GameObject Button_Close;
    private UILoopGroup<LastSeasonItem, RankingInfo> Grid_Item;
    public LastSeasonView()
    {
        isFilm = true;
    }

    public static LastSeasonView Instance
    {
        get
        {
            return Singleton<LastSeasonView>.Instance;
        }
    }

    /// <summary>
    /// Builds the loop grid over the "grid" child and binds the close button to OnClick.
    /// </summary>
    public override void Init()
    {
        base.Init();
        panel = Trans.GetComponent<UIPanel>();
        svPanel = GetComponent<UIPanel>("sv");
        Label_Title = GetComponent<UILabel>("Label_Title");
        Grid_Item = new UILoopGroup<LastSeasonItem, RankingInfo>();
        Grid_Item.setObj(Control("grid"));
        none = Control("none");
        Button_Close = UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);
    }

    public override void Refresh()
    {
        base.Refresh();
        // The scroll view's clipping panel sits one depth above the window panel, so the rows draw
        // on top of it.
        panel.depth = 28;
        svPanel.depth = 29;
    }

    /// <summary>
    /// The list must not be null, because its Count is read. An empty list shows the "none"
    /// placeholder.
    /// </summary>
    public void RefreshContent(LastRankType type, List<RankingInfo> list)
    {
        CurRankType = type;
        UIUtility.Safe_NGUI<UILabel>(ref Label_Title, StrUtil.GetText("上赛季排名"));
        Grid_Item.DefaultRefresh(list);

        none.SetActive(list.Count <= 0);
    }

    /// <summary>
    /// The close button is the only control handled.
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
    }
}
