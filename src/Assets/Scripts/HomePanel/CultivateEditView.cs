/*
 * Runs the guard-layout editing panel. Six controls share one OnClick handler, which acts on the
 * return, save and random-layout buttons. ShowUI turns on edit control, copies the user's current
 * enabled layout into the map model's edit layout, and closes the home and change views. Refresh
 * recomputes the per-step damage and the guard limit from DataManager's current unit data. It also
 * switches highlighting on resting units depending on whether the limit is reached. Saving writes
 * the unit data and the layout before it switches to check mode.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
/// <summary>
/// 守卫培养 编辑模式界面
/// </summary>
public class CultivateEditView : APanelBase {
    private UILabel TitleLabel;
    private GameObject ReturnBtn;
    private GameObject SaveBtn;
    private GameObject RandomBuildBtn;
    private GameObject ActivateMapBtn;

    private GameObject Maps;
    private GameObject changeMapBtn;

    private UILabel stepDamage;
    private UILabel LimitLabel;

    // 新增label
    private UILabel label_return;
    private UILabel label_save;
    private UILabel label_recom;
    private UILabel label_tips;

    public CultivateEditView() {
        isFilm = false;
        IsFirstOrder = true;
    }

    public static CultivateEditView Instance
    {
        get { return Singleton<CultivateEditView>.Instance; }
    }

    public bool Limit { get; private set; }

    public override void Init() {
        base.Init();

        TitleLabel = UIUtility.GetComponent<UILabel>(Trans, "TitleLabel");
        ReturnBtn = Control("ReturnBtn");
        SaveBtn = Control("SaveBtn");
        RandomBuildBtn = Control("RandomBuildBtn");
        ActivateMapBtn = Control("ActivateMapBtn");

        Maps = Control("Maps");
        changeMapBtn = Control("ChangeMapBtn");

        stepDamage = this.GetComponent<UILabel>("Label_DamagePerStep");
        LimitLabel = this.GetComponent<UILabel>("LimitLabel");

        label_return = UIUtility.GetComponent<UILabel>(ReturnBtn.transform, "Label");
        label_save = UIUtility.GetComponent<UILabel>(SaveBtn.transform, "Label");
        label_recom = UIUtility.GetComponent<UILabel>(RandomBuildBtn.transform, "Label");
        // This looks up the same "TitleLabel" as TitleLabel, so the tips text set in RefreshLabel
        // is what the title shows.
        label_tips = UIUtility.GetComponent<UILabel>(Trans, "TitleLabel");
    }

    public override void AddEventListener() {
        base.AddEventListener();

        UIUtility.BindClickEvent(ReturnBtn, OnClick);
        UIUtility.BindClickEvent(SaveBtn, OnClick);
        UIUtility.BindClickEvent(RandomBuildBtn, OnClick);
        UIUtility.BindClickEvent(ActivateMapBtn, OnClick);
        UIUtility.BindClickEvent(Maps, OnClick);
        UIUtility.BindClickEvent(changeMapBtn, OnClick);
    }

    public override void RemoveEventListener() {
        base.RemoveEventListener();

        UIUtility.RemoveClickEvent(ReturnBtn);
        UIUtility.RemoveClickEvent(SaveBtn);
        UIUtility.RemoveClickEvent(RandomBuildBtn);
        UIUtility.RemoveClickEvent(ActivateMapBtn);
        UIUtility.RemoveClickEvent(Maps);
        UIUtility.RemoveClickEvent(changeMapBtn);
    }

    public override void Refresh() {
        base.Refresh();
        RefreshStepDamage();
        RefreshLabel();
    }

    public override void ShowUI(string uiName, bool isPlayTween = true) {
        base.ShowUI(uiName, isPlayTween);
        //播放背景音乐
        Notification.Push(NotificationType.Sounds, 1, "scene music01");

        CultivateEditMode.instant.canControl = true;
        // Edits start from the saved enabled layout; SaveChangeLayout in the save branch commits
        // the edited copy.
        Singleton<MapModel>.Instance.EditEnableLayout = Singleton<UserModel>.Instance.CurEnableLayout;
        NewHomeView.Instance.CloseUI();
        m_gameobj.SetActive(true);
        CultivateChangeView.Instance.CloseUI();

        // The button is shown only while constant item 56 is above the map level. For example, a
        // value of "5" with MapLevel 3 shows it, and MapLevel 5 hides it. A non-numeric value
        // makes int.Parse throw.
        RandomBuildBtn.SetActive(int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(56, true).value) > Singleton<UserModel>.Instance.MapLevel);
    }

    public override void OnClick(GameObject obj) {
        base.OnClick(obj);

        if (obj.Equals(ReturnBtn)) {
            DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
            Instance.CloseUI();
        } else if (obj.Equals(SaveBtn)) {
            // openFrom is set before the saves and the mode switch, so the check view can tell it
            // was opened from cultivation.
            Singleton<CultivateModel>.Instance.openFrom = CheckViewOpenFrom.Cultivate;
            DataManager.instant.SaveCultivateEditUnitsData();
            DataManager.instant.SaveEditUnitsDataToHomeLocalData();
            //保存区域
            Singleton<MapModel>.Instance.SaveChangeLayout();
            DataManager.instant.TransformMode(TransformModeType.ToCheckMode);
            Instance.CloseUI();
        } else if (obj.Equals(RandomBuildBtn)) {
            TElement info = Singleton<CultivateModel>.Instance.curTEle;

            List<int> grd = new List<int>();

            List<ElementDataInfo> guards = GetElement(new UnitType[] { UnitType.Door, UnitType.Box, UnitType.Guard });
            // Collects the table IDs of door, box and guard elements whose level is above zero.
            for (int i = 0; i < guards.Count; i++) {
                if (guards[i].Level > 0) {
                    grd.Add(guards[i].Table.ID);
                }
            }
            // The flag is set before the dialog and is reset to 0 only in the request's completion
            // callback.
            NetMsgControl.NewLayoutType = 1;
            NewTipView.Instance.ShowTip(TipType.OkAndCancle, StrUtil.GetText("推荐布局"), StrUtil.GetText("使用一键布局你将随机获得一个布局") + "\n" + StrUtil.GetText("是否替换当前布局?"), (() => {

                // Runs only when the dialog is confirmed. It sends the current unit's onlyId, the
                // current element ID, 1 and an empty DefenseInfo, then returns to home mode when
                // the request completes.
                Singleton<NetMsgControl>.Instance.RequestReplaceElementFunction(Singleton<CultivateModel>.Instance.curUnitData.onlyId, Singleton<CultivateModel>.Instance.curTEle.ID, 1, new DefenseInfo(),
                    (() =>
                    {
                        DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
                        NetMsgControl.NewLayoutType = 0;
                    }));
            }));

        }
    }

    /// <summary>
    /// Concatenates the element lists for each type in the order given; an empty type array gives
    /// an empty list.
    /// </summary>
    private List<ElementDataInfo> GetElement(UnitType[] type) {
        List<ElementDataInfo> datas = new List<ElementDataInfo>();
        datas.Clear();
        for (int i = 0; i < type.Length; i++) {
            List<ElementDataInfo> info = Singleton<ElementModel>.Instance.GetElementInfoList(type[i]);
            for (int j = 0; j < info.Count; j++) {
                datas.Add(info[j]);
            }
        }
        return datas;
    }

    public void RefreshStepDamage() {
        //在编辑卡牌下 计算每步伤害，包括当前场景下所有绿色格子上 站着的守卫
        int damagePerStep = 0;
        int limit = 0;
        int guardcount = 0;
        foreach(KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData){
            // Only unit types 201 to 299 count as guards for damage and for the deployed count.
            if (pair.Value.type > 200 && pair.Value.type < 300) {
                //插入所有守卫
                damagePerStep += Singleton<MapModel>.Instance.GetDamageOfSkinAndLevel(pair.Value.level,pair.Value.useSkin, "3");
                guardcount++;
            }
        }
        // The shown value is the summed damage divided by 10 and floored. For example, damages 25
        // and 37 give 62, which shows as 6.
        stepDamage.text = Mathf.FloorToInt(damagePerStep/10.0f)+"";
        //刷新场上可放卡牌数量
        Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(type:31).ForEach(x=>{
            if(x.count==Singleton<UserModel>.Instance.MapLevel){
                limit=int.Parse(x.consume);
            }
        });
        // Limit is true once the guard count reaches the limit; for example, 4/4 is true and 3/4
        // is false.
        Limit = guardcount >= limit;
        LimitLabel.text = StrUtil.GetText("已上阵守卫数:")+guardcount+"/"+limit;
        // At the limit every resting unit loses its highlight. Below it, only units with level
        // above zero are switched on, and level-0 units keep their current state.
        if(Limit){
            foreach(Units unit in DataManager.instant.currentRestUnitsData.Keys){
                unit.GetComponent<HighlightableObject>().enabled=false;
            }
        }else{
            foreach(Units unit in DataManager.instant.currentRestUnitsData.Keys){
                if (DataManager.instant.currentRestUnitsData[unit].level>0)
                {
                    unit.GetComponent<HighlightableObject>().enabled = true;
                }
            }
        }
    }

    public override void CloseUI() {
        base.CloseUI();
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref label_return, StrUtil.GetText("返回"));
        UIUtility.Safe_NGUI(ref label_save, StrUtil.GetText("保存"));
        UIUtility.Safe_NGUI(ref label_recom, StrUtil.GetText("推荐布局"));
        UIUtility.Safe_NGUI(ref label_tips, StrUtil.GetText("更换守卫布局模式"));
    }
}
