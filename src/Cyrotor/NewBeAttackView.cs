/*
 * Shows the result of an attack on the player's home: a log list plus an optional advice line.
 * When the user model's HasExitPerfect flag is set, Refresh compares the player's guards with the
 * expected guard count and level for the current totem level. It then picks one of three hints.
 * The embedded BeAttackListItem has its listeners added and removed together with the close
 * button, and is refreshed before the hint.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewBeAttackView : APanelBase {
    private GameObject Button_Close;
    /// <summary>
    /// Sub-view that drives the BeAttackLog object; Init creates it and the listener and refresh
    /// calls pass through to it.
    /// </summary>
    private BeAttackListItem beAttackList;
    private UILabel lb_title;
    private UILabel lb_tips;
    private UILabel ConditionTip;
    public NewBeAttackView() {
        isFilm = true;
    }

    public static NewBeAttackView Instance {
        get { return Singleton<NewBeAttackView>.Instance; }
    }
    public override void Init() {
        base.Init();
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        ConditionTip = UIUtility.GetComponent<UILabel>(Trans, "ConditionTip");
        beAttackList = new BeAttackListItem();
        beAttackList.setObj(UIUtility.Control("BeAttackLog", m_gameobj));
        lb_title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
        lb_tips = UIUtility.GetComponent<UILabel>(Trans, "Label");

    }

    public override void AddEventListener() {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick, true);
        beAttackList.AddEventListener();
    }
    public override void RemoveEventListener() {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
        beAttackList.RemoveEventListener();
    }
    public override void Refresh() {
        base.Refresh();
        beAttackList.Refresh();
        // The advice label is shown only while this flag is set and hidden otherwise.
        if (Singleton<UserModel>.Instance.HasExitPerfect) {
            ConditionTip.gameObject.SetActive(true);
            // Uses the level of the first Totem element as the key, so at least one totem element
            // must exist.
            int totemLv = Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.Totem)[0].Level;
            // Both expected values come from the same reminding-table row, looked up twice with
            // the same totem level.
            int expectedWall = Singleton<TFailureRemindingManager>.Instance.GetItem(totemLv, true).expectedGuard;
            int expectedLv = Singleton<TFailureRemindingManager>.Instance.GetItem(totemLv, true).expectedGuardLv;
            List<ElementDataInfo> wallList = Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.Guard);
            int haveWall = wallList.Count;
            bool isLvLow = false;
            // isLvLow becomes true if any single guard is below the expected level; an empty list
            // leaves it false.
            wallList.ForEach(wall=>{
                if (wall.Level < expectedLv) {
                    isLvLow = true;
                }
            });
            // The hints have a fixed priority: too few guards wins over low levels, and layout
            // advice is the fallback. Example: expected 3 guards with 2 owned gives the buy hint
            // even if both are under-levelled. With 3 owned and one under level, it gives the
            // upgrade hint.
            if (expectedWall > haveWall) {
                UIUtility.Safe_NGUI(ref ConditionTip,StrUtil.GetText("建议购买守卫"));
            } else if (isLvLow) {
                UIUtility.Safe_NGUI(ref ConditionTip, StrUtil.GetText("建议升级守卫"));
            } else {
                UIUtility.Safe_NGUI(ref ConditionTip, StrUtil.GetText("建议修改布局"));
            }
        } else {
            ConditionTip.gameObject.SetActive(false);
        }
        RefreshLabel();
    }
    public override void OnClick(GameObject obj) {
        base.OnClick(obj);
        CloseUI();
    }
    public override void RefreshLabel() {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_title, StrUtil.GetText("防守结果"));
        UIUtility.Safe_NGUI(ref lb_tips, StrUtil.GetText("你的家园被入侵了！"));
    }
}
