/*
 * Runs the check step after a layout edit: a return button and a full-screen disable button both
 * feed OnClick, and each action is queued on CheckMode's command queue rather than run at once.
 * GuideControl, read in ShowUI, picks between a tap-to-start state (title and disable button
 * shown) and a rule state (rule label shown); OnDisable sets it back to true. Tapping the disable
 * button makes the main unit play its happy animation and reveals the rule. Return queues a switch
 * back to the cultivate, map or plain edit mode. ReturnHome saves the turn's action record and
 * then sends one of several save requests, most of which end by switching to home mode.
 */
using UnityEngine;

public class NewCheckView : APanelBase
{

    GameObject Return_Btn;
    GameObject DisableBtn;
    public UILabel Cat_step;
    UILabel Cat_hurt;
    public UIPlayTween RulePlayTween;
    public GameObject RuleLabel;
    public GameObject TitleLabel;

    /// <summary>
    /// true gives the tap-to-start state in ShowUI, and false gives the rule state; it must be set
    /// before ShowUI, since OnDisable resets it to true.
    /// </summary>
    public bool GuideControl = true;

    public NewCheckView()
    {
        isCommon = true;
    }

    public static NewCheckView Instance { get { return Singleton<NewCheckView>.Instance; } }

    public override void Init()
    {
        base.Init();
        Return_Btn = Control("ReturnBtn");
		DisableBtn = Control ("DisableButton");
        RuleLabel = UIUtility.Control("RuleIcon", m_gameobj);
        TitleLabel = UIUtility.Control("TitleLabels",m_gameobj);
        TitleLabel.SetActive(true);
        RulePlayTween = RuleLabel.GetComponent<UIPlayTween>();
        Cat_hurt = UIUtility.GetComponent<UILabel>(Trans, "Hurt_Count");
        Cat_step = UIUtility.GetComponent<UILabel>(Trans, "StepLabel");

        // Cup and damage-per-step account items are built from this panel's object; the group's
        // listeners are bound and unbound together with the buttons.
        accountGroup.AddAccounts(AccountType.Cup, AccountBaseGroup.CreateAccountItem(AccountType.Cup,m_gameobj));
        accountGroup.AddAccounts(AccountType.DamagePerStep, AccountBaseGroup.CreateAccountItem(AccountType.DamagePerStep,m_gameobj));

        // These labels are only written by RefreshLabel, which Refresh calls after the base
        // refresh.
        label_return = UIUtility.GetComponent<UILabel>(Return_Btn.transform, "Label");
        label_start = UIUtility.GetComponent<UILabel>(TitleLabel.transform, "BigTitleLabel");
        label_tips = UIUtility.GetComponent<UILabel>(TitleLabel.transform, "SmallTitleLabel");
        label_step = UIUtility.GetComponent<UILabel>(Cat_step.transform, "Label_Step");
        label_rule = UIUtility.GetComponent<UILabel>(Trans, "RuleLabel");
    }
	public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Return_Btn, OnClick);
		UIUtility.BindClickEvent (DisableBtn, OnClick);
        accountGroup.AddEventListener();
 	   }
    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Return_Btn);
		UIUtility.RemoveClickEvent (DisableBtn);
        accountGroup.RemoveEventListener();
    }
        
    public override void Refresh()
    {
        base.Refresh();
        RefreshLabel();
    }

    UILabel label_return;
    UILabel label_start;
    UILabel label_tips;
    UILabel label_step;
    UILabel label_rule;

    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        // The open tween plays only when the caller asks for it and GuideControl is true, so the
        // rule state opens without it.
        base.ShowUI(uiName, isPlayTween && GuideControl);
        Notification.Push(NotificationType.Sounds, 1, "scene music01");
        RulePlayTween.resetOnPlay = GuideControl;
        RuleLabel.SetActive(!GuideControl);
        TitleLabel.SetActive(GuideControl);
        DisableBtn.SetActive(GuideControl);
        // IsChange follows GuideControl here and is cleared when either queued click action runs.
        CheckMode.IsChange = GuideControl;
        DataManager.instant.ToZeroStep(Cat_step);
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // After base handling, every click is ignored while the guide is showing.
        if (GuideModel.Instance.showGuide) return;
        if (obj.Equals(Return_Btn))
        {
            // The action runs when the command queue executes it, with 10 passed alongside.
            CheckMode.instant.commad.AddCommand(new System.Action(() =>
            {
                // The title is hidden even when CanClickUI then stops the rest of the return.
                TitleLabel.SetActive(false);                

                if (!GuideModel.Instance.CanClickUI) return;

                NewEditView.Instance.returnT = ReturnType.Check;
                DataManager.instant.isEdit = true;
                CheckMode.IsChange = false;
                EditMode.editEnterType = EnterEditTpye.Check;
                // A cultivate origin is checked before the map-edit flag, and only this branch
                // closes the panel itself; fc is set after the mode transform is requested.
                if (CultivateModel.Instance.openFrom == CheckViewOpenFrom.Cultivate)
                {
                    CloseUI();
                    DataManager.instant.TransformMode(TransformModeType.ToCultivateEditMode);
                    CultivateEditMode.instant.fc = FromCultivate.Check;
                }
                else if (NewMapEdittView.editmapreturn)
                {
                    DataManager.instant.TransformMode(TransformModeType.ToMapEditMode);
                }
                else
                {
                    DataManager.instant.TransformMode(TransformModeType.ToEditMode);
                }
            }),10);
        }
        else
        {
            // Any other bound object, which here is DisableBtn, starts the run.
            OnClickDisableBtn();
        }
    }

	public void OnClickDisableBtn()
	{
        CheckMode.instant.commad.AddCommand(new System.Action(() =>
        {
        // Takes the first unit whose type equals the main-body soldier type; the loop stops at the
        // first match.
        Entity mainCat = null;
        foreach (var item in DataManager.instant.currentUnitsData)
        {
            if (item.Value.type == (int)YxC2C_ProtoName.E_SOLDIER_Type_MainBody)
            {
                mainCat = item.Key;
                break;
            }
        }
        mainCat.MainModelAnimator.SetInteger("targetState", (int)AniFSMType.Happy_03);

        DisableBtn.SetActive(false);
        TitleLabel.SetActive(false);
        RuleLabel.SetActive(true);
        RulePlayTween.Play(true);
        CheckMode.IsChange = false;
        // IsFirstOrder is set once the rule appears, and OnDisable clears it again.
        IsFirstOrder = true;
        }),10);
	}

    public override void OnDisable()
    {
        base.OnDisable();
        // Resets the panel so the next opening starts in the tap-to-start state.
        GuideControl = true;
        IsFirstOrder = false;
    }
    public void ReturnHome(int mapIndex, bool ChangeEnabledEditNum)
    {
        // The solution is saved from this turn's record before any branch is chosen.
        MapModel.Instance.SaveSulution(CheckMode.instant.thisTurnActionRecord);

        // Level-up edit: finishing the advance map with the saved defense info shows the reward
        // view on success, and the method returns with no layout save and no switch to home mode.
        if (DataManager.instant.isLevelUpEdit)
        {
            NetMsgControl.Instance.RequestFinishAdvanceMap(MapModel.Instance.SavedDefenseInfo, () =>
            {
                ViewManager.instance.ShowChildView(ViewType.LevelUpRewardView, true, 1000);

            }, null, true);
            return;
        }

        if (CultivateModel.Instance.openFrom == CheckViewOpenFrom.Cultivate)
        {
            // Cultivate path: the changes are recorded, then the element replacement request runs,
            // and only on its success is the changed info adopted as saved and sent as layout 0,
            // so the layout save waits for the replacement.
            MapModel.Instance.SaveChange(CheckMode.instant.thisTurnActionRecord);
            long onlyId = CultivateModel.Instance.curUnitData.onlyId;
            int elementId = CultivateModel.Instance.curTEle.ID;
            NetMsgControl.Instance.RequestReplaceElementFunction(onlyId, elementId, 2, MapModel.Instance.ChangedDefenInfo, () =>
            {
                MapModel.Instance.SavedDefenseInfo = MapModel.Instance.ChangedDefenInfo;
                NetMsgControl.Instance.RequestSaveLayout(0, MapModel.Instance.ChangedDefenInfo, () =>
            {
                DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
                CultivateModel.Instance.openFrom = CheckViewOpenFrom.other;//防止多次返回

                // 布局保存成功
                UserModel.Instance.OnRetEnableLayout(MapModel.Instance.EditEnableLayout);
                NewEditView.CheckBack = -1;
            }, null, true);
            }, null, true);

        }
        else if (!UserModel.Instance.NeedForceLayout)
        {
            // Normal path: saves the already saved defense info as layout 0 and reports
            // laskClickPos as the enabled layout.
            NetMsgControl.Instance.RequestSaveLayout(0, MapModel.Instance.SavedDefenseInfo, () =>
                {
                    DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
                    // 布局保存成功
                    UserModel.Instance.OnRetEnableLayout(NewEditView.laskClickPos);
                    NewEditView.CheckBack = -1;
                }, null, true);
        }
        else
        {
            // Forced layout: after the request succeeds, the switch to home mode is attached to
            // the reward view's OnSure with +=, so it waits for the player to confirm.
            NetMsgControl.Instance.RequestForceLayout(MapModel.Instance.SavedDefenseInfo, () =>
            {
                NewForceRewardView.Instance.OnSure += () =>
                {
                    DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
                    // 布局保存成功
                    UserModel.Instance.OnRetEnableLayout(1);
                    NewEditView.CheckBack = -1;
                };
                UIMgr.Instance.ShowUI(UIPanelName.ForceLayoutRewardView);
            }, true);
        }

    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref label_return, StrUtil.GetText("返回"));
        UIUtility.Safe_NGUI(ref label_start, StrUtil.GetText("点击开始"));
        // The tips label and the rule label get the same composed text.
        UIUtility.Safe_NGUI(ref label_tips, StrUtil.GetText("抵达宝箱位置") + " = " + StrUtil.GetText("保存布局"));
        UIUtility.Safe_NGUI(ref label_step, StrUtil.GetText("步数"));
        UIUtility.Safe_NGUI(ref label_rule, StrUtil.GetText("抵达宝箱位置") + " = " + StrUtil.GetText("保存布局"));
    }

}
