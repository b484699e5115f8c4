/*
 * Drives a pop-up set of action items for the guard or element the player picked, showing and
 * hiding them with a play tween. RefreshContent resolves the element and filters the action ids
 * through RefreshListValue. It then fills the grid, passes shared parameters to every item and
 * records the unit in CultivateModel and UserModel. The last element and unit are kept so that an
 * account update or UpdateChildItem can rebuild the list without animating. The shown flag is set
 * only in PlayTween, and it gates account refreshes, the selection effect and panelIsShow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class CultivateChooseView : APanelBase {

    GameObject Button_Close;
    GameObject Mask;
    UIGrid _grid;
    GameObject _item;
    UIGridGroup<CultivateChooseItem> itemGroup;
    UIPlayTween playTween;
    /// <summary>
    /// Element shown by the last RefreshContent; comparing its ID tells whether a different element
    /// was picked.
    /// </summary>
    public TElement dataInfo;
    private bool itemIsShow = false;
    private Vector2 item;
    UIGrid grid;
    testChoose test;
    int actionType;
    List<int> itemDataList;
    /// <summary>
    /// Arguments of the last RefreshContent, reused by UpdateChildItem to rebuild the list.
    /// </summary>
    ElementDataInfo tempEleDataInfo;
    UnitsData tempUnitData;
    public CultivateChooseView() {
        isFilm = true;
        IsFirstOrder = true;
    }

    public static CultivateChooseView Instance {
        get { return Singleton<CultivateChooseView>.Instance; }
    }

    public bool panelIsShow {
        get {
            // True only while the panel object exists and the items are shown.
            return m_gameobj != null && ItemIsShow;
        }
    }

    public bool ItemIsShow {
        get { return itemIsShow; }
    }

    public override void Init() {
        base.Init();
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Mask = UIUtility.Control("Mask", m_gameobj);

        grid = UIUtility.GetComponent<UIGrid>(Trans, "grid");
        itemGroup = new UIGridGroup<CultivateChooseItem>();
        itemGroup.setObj(grid.gameObject, SortUtility.SortByNameUp);
        playTween = UIUtility.GetComponent<UIPlayTween>(Trans, "CenterPosHolder");
        test = Trans.GetComponent<testChoose>();
    }

    public override void AddEventListener() {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick, true);
        UIUtility.BindClickEvent(Mask, OnClick, true);
        itemGroup.AddEventListener();
        EventDispatcher.Instance.AddEventListener(GameEvent.Game_Account_Update, OnHandle);
    }

    public override void RemoveEventListener() {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
        UIUtility.RemoveClickEvent(Mask);
        itemGroup.RemoveEventListener();
        EventDispatcher.Instance.RemoveEventListener(GameEvent.Game_Account_Update, OnHandle);
    }

    public override void OnHandle(BaseEvent evt) {
        // Account changes rebuild the list only while the items are visible.
        if (ItemIsShow) {
            UpdateChildItem();
        }
    }

    public void RefreshContent(ElementDataInfo info, UnitsData unitData, bool isLongpress = false, bool needTween = true) {
        tempEleDataInfo = info;
        tempUnitData = unitData;
        if (info == null)
        {
            // Without element info, the info matching the unit's only id is looked up.
            info = Singleton<ElementModel>.Instance.GetElementInfoById(unitData.onlyId);
        }
        UnitType type = (info == null && unitData != null) ? UnitType.None : info.type;
        // The element comes from the info table or, with no info, from the guard registered for
        // the unit's action type.
        TElement ele = info == null ? Singleton<TSelfElementMgr>.Instance.GetGuardByActionType(unitData.type) : (TElement)info.Table;
        itemDataList = Singleton<CultivateModel>.Instance.getNameListByType(type);
        actionType = unitData.type;
        // The filter removes ids in place from the list returned by getNameListByType.
        itemDataList = RefreshListValue(itemDataList, info);
        if (itemDataList == null)
        {
            DoCloseUI();
        }

        itemGroup.DefaultRefresh(itemDataList, 0);

        Hashtable items = new Hashtable();
        items["ElementDataInfo"] = info;
        items["Type"] = type;
        items["UnitsData"] = unitData;
        items["count"] = itemDataList.Count;
        // A long press turns item animation off.
        items["animi"] = !isLongpress;
        itemGroup.sendPara(items);

        // refreshItemName reads this unit back when it rebuilds the list.
        Singleton<CultivateModel>.Instance.curUnitData = unitData;

        Singleton<UserModel>.Instance.ChangeGard = unitData;
        if (needTween)
        {
            if (needTween || !isLongpress || dataInfo == null || dataInfo.ID != ele.ID)
            {
                // Plays forward when the items were hidden or another element was picked, and in
                // reverse otherwise, so picking the same shown element again hides the items.
                PlayTween(!itemIsShow || dataInfo == null || dataInfo.ID != ele.ID);
            }
        }
        else
        {
            // Without a tween, each item is placed directly by SetItemPosition(false).
            foreach (CultivateChooseItem item in itemGroup.CurList)
            {
                item.SetItemPosition(false);
            }
        }

        dataInfo = ele;

        ViewSwing.Instance.canConctrol = true;
    }

    private List<int> RefreshListValue(List<int> list, ElementDataInfo info) {
        int id = 6;
        // Id 6 stays only while the end time is still ahead of server time. Gold creators use the
        // yellow end time and other types use the violet one. For example, a remaining time of 30
        // keeps the id, while 0 or less removes it.
        if (list.Contains(id)) {
            float time;
            if (info.type == UnitType.GoldCreator)
                time = Singleton<UserModel>.Instance.UserInfo.yellowEndTime - TimeUtility.LastSrvTimeNow();
            else
                time = Singleton<UserModel>.Instance.UserInfo.violetEndTime - TimeUtility.LastSrvTimeNow();
            if (time <= 0)
                list.Remove(id);
        }
        // Id 5 is dropped for upgraded elements at level 0 and for elements that are not vision.
        // Id 2 is dropped for elements that are not upgraded.
        if (info != null && info.IsUpgrade && info.Level == 0)
        {
            id = 5;
            if (list.Contains(id))
            {
                list.Remove(id);
            }
        }
        else if (info != null && !info.IsUpgrade && list.Contains(2))
        {
            list.Remove(2);
        }
        if (info != null && !info.IsVision)
        {
            id = 5;
            if (list.Contains(id))
            {
                list.Remove(id);
            }
        }

        return list;
    }

    public void refreshItemName(ElementInfo einfo) {
        // Once an element is recorded, updates for any other element code are ignored.
        if (dataInfo!=null && dataInfo.ID != (int)einfo.code ) {
            return;
        }
        ElementDataInfo info = Singleton<ElementModel>.Instance.GetElementInfoById(einfo.id);
        if (info == null) {
            return;
        }
        // Passes isLongpress as true, so the items refresh without animation.
        RefreshContent(info, Singleton<CultivateModel>.Instance.curUnitData,true);
        grid.Reposition();
    }

    public void UpdateChildItem() {
        if (tempEleDataInfo != null) {
            // Re-reads the element by its only id so that the rebuild uses current data.
            tempEleDataInfo = Singleton<ElementModel>.Instance.GetElementInfoById(tempEleDataInfo.OnlyId);
        }
        RefreshContent(tempEleDataInfo, tempUnitData, false, false);
        grid.Reposition();
    }
    
    public void PlayTween(bool isShow) {
        // While the guide blocks UI clicks, only the flag changes: no tween plays and the
        // selection effect is left as it is.
        if (!Singleton<GuideModel>.Instance.CanClickUI)
        {
            itemIsShow = isShow;
            return;
        }
        playTween.playDirection = isShow ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse;
        playTween.resetOnPlay = true;
        playTween.Play(true);
        itemIsShow = isShow;
        if (!isShow) {
            HideSelectEffect();
        }
    }

    public override void OnClick(GameObject obj) {
        base.OnClick(obj);

        // Only the close button hides the items; Mask clicks reach just the base handler.
        if (obj.Equals(Button_Close)) {
            PlayTween(false);
        }
    }

    public void DoCloseUI() {
        // Reuses the close-button path, so the items are hidden by the reverse tween.
        OnClick(Button_Close);
    }

    public override void OnDisable() {
        base.OnDisable();
        HideSelectEffect();
    }

    public override void Update() {
        // Forwards the frame update to every current item.
        if (itemGroup != null && itemGroup.CurList != null && itemGroup.CurList.Count>0)
        {
            for (int i=0;i< itemGroup.CurList.Count;i++)
            {
                itemGroup.CurList[i].Update();
            }
        }
    }

    public void setElementEffect(Transform transform) {
        if (itemIsShow && transform != null)
            ShowSelectEffect(transform, actionType);
        else
            HideSelectEffect();
    }

    private void ShowSelectEffect(Transform trans, int type) {
        int num = 0;
        // The bounds are exclusive. Action type 250 gives 2 and 400 gives 1, while 300 or 500
        // falls through to 0.
        if (type > 300 && type < 500) {
            num = 1;
        } else if(type > 200 && type < 300) {
            num = 2;
        } else {
            num = 0;
        }
        EffectManager.instant.showEffet(EffectType.SelectEffect, trans, num);
    }

    private void HideSelectEffect() {
        EffectManager.instant.HideEffect(EffectType.SelectEffect);
    }
}
