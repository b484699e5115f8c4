/*
 * Fills one row of the competition list from a TMatch: its localized name, the cup threshold with
 * a trailing plus, two formatted descriptions, the map sprite and a grid of reward items. setObj
 * binds the labels and builds the reward grid once, and Refresh rewrites every field each time the
 * row is given data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NewMathItem : AItemBase {
    //=========== 将界面UI组件变量定义在这里 ============//
    private UILabel title;
    private UILabel cup_num;
    private UILabel desc;
    private UILabel intro;
    private UISprite icon;
    private UIGrid grid;

    private UIGridGroup<GetRewardItem> itemGroup;

    //=========== 将需要使用的变量定义在这里 ============//
    private List<ShowItemInfo> itemData;

    private TMatch info;

    private UILabel lb_up;
    private UILabel lb_down;

    public override void setObj(GameObject obj) {
        base.setObj(obj);
        //=========== 将界面UI组件绑定在这 ============//
        title = UIUtility.GetComponent<UILabel>(Trans, "Label_name");
        cup_num = UIUtility.GetComponent<UILabel>(Trans, "Label_cup");
        desc = UIUtility.GetComponent<UILabel>(Trans, "Label_maxguard");
        intro = UIUtility.GetComponent<UILabel>(Trans, "Label_Intro");

        lb_up = UIUtility.GetComponent<UILabel>(Trans, "Label_up");
        lb_down = UIUtility.GetComponent<UILabel>(Trans, "Label_down");

        icon = UIUtility.GetComponent<UISprite>(Trans, "sprite_map");
        grid = UIUtility.GetComponent<UIGrid>(Trans, "grid");

        itemGroup = new UIGridGroup<GetRewardItem>();
        itemGroup.setObj(grid.gameObject, SortUtility.SortByNameUp);
    }

    public override void Refresh<T>(T data) {
        base.Refresh(data);   //刷新选中状态

        // data must be a TMatch; any other type makes info null, and the next line then throws.
        info = data as TMatch;

        UIUtility.Safe_NGUI(ref title, StrUtil.GetText(info.name)); //名称
        UIUtility.Safe_NGUI(ref cup_num, info.matchNumber + "+");   //奖杯数

        String desc1 = StrUtil.GetText("本赛季最高奖杯{0}+，在赛季结束后可获得赛季专属奖励。", info.matchNumber);
        UIUtility.Safe_NGUI(ref desc, desc1);   //描述1

        String desc2 = StrUtil.GetText("赛季重置后，奖杯重置为{0}", info.resetNumber);
        UIUtility.Safe_NGUI(ref intro, desc2);   //描述2

        UIUtility.Safe_NGUI(ref icon, info.map);
        UIUtility.Snap_Sprite(icon, 1, false);

        // The reward string is parsed into display entries for the reward grid, which setObj
        // configured with SortByNameUp; Reposition then lays out the refilled grid.
        itemData = GameConst.getShowItemInfoByStr(info.reward);
        itemGroup.DefaultRefresh(itemData);

        grid.Reposition();

        RefreshLabel();
    }

    public override void RefreshLabel() {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_up, StrUtil.GetText("赛季提示"));
        UIUtility.Safe_NGUI(ref lb_down, StrUtil.GetText("赛季专属奖励"));
    }
}
