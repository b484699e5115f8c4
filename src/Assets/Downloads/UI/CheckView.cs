/*
 * Drives the check screen shown before an edited layout is confirmed. Each time it opens, it shows
 * the per-step life cost, resets the step counter and restores the rule and title panels. The
 * return button sends the player back to an edit mode. ReturnHome stores the turn's record as the
 * solution, then asks the server either to finish an advance map or to save the layout. The next
 * view opens only in that request's completion callback. The static instance is set in Awake, so
 * callers can reach the view once it has awoken.
 */
using UnityEngine;
using System.Collections.Generic;
[AddComponentMenu("Scripts/Views/CheckView")]
public class CheckView : ViewBase {
    public UILabel homeCostLifePerStep;
    public GameObject ReturnBtn;
    public UILabel StepLabel;
    public Animation MainAnimation;
    
    public UIPlayTween RulePlayTween;
    public GameObject RuleLabel;
    public GameObject TitleLabel;
    public GameObject DisableBtn;

    /// <summary>
    /// Holds the most recently awoken CheckView and stays null until Awake runs.
    /// </summary>
    private static CheckView m_instance;

    public override ViewType viewType
    {
        get { return ViewType.CheckView; }
    }
    public static CheckView instance
    {
        get
        {
            return m_instance;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void BeginShowView(object[] args)
    {
        base.BeginShowView(args);
        this.GetAllUiData();
        // With resetOnPlay set, the rule tween starts from its beginning every time it plays
        // instead of continuing from where it stopped.
        RulePlayTween.resetOnPlay = true;
        // Every opening starts with the rule text hidden and the title and disable button showing,
        // whatever state the last visit left them in.
        RuleLabel.SetActive(false);
        TitleLabel.SetActive(true);
        DisableBtn.SetActive(true);

        homeCostLifePerStep.text = Singleton<ElementModel>.Instance.CostLifePerStep + string.Empty;

        Notification.Push<string>(NotificationType.Sounds, (int)SoundsEvent.PlayMusic, "scene music01");

        // Sets the step counter shown in StepLabel back to zero for this check run.
        DataManager.instant.ToZeroStep(StepLabel);
    }

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
        {
            return false;
        }
        UIEventListener.Get(ReturnBtn).onClick = OnClickReturnBtn;
        UIEventListener.Get(DisableBtn).onClick = OnClickDisableBtn;
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(ReturnBtn).onClick = null;
        UIEventListener.Get(DisableBtn).onClick = null;
    }


    void OnClickReturnBtn(GameObject obj)
    {
        PlayBtnClickSound();
        DataManager.instant.isEdit = true;
        // The edit flag is set and the saved layout is restored before the edit mode loads.
        Singleton<MapModel>.Instance.InitSavedLayout();
        
        
        // openFrom chooses the destination: Cultivate loads cultivateEditMode with the
        // CultivateEditView panel, and any other value loads editMode with EditView.
        if (Singleton<CultivateModel>.Instance.openFrom == CheckViewOpenFrom.Cultivate)
        {
            StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(ModeType.cultivateEditMode, UIPanelName.CultivateEditView));
        }
        else
        {
            StartCoroutine(LoadingView.instance.AsynLoadModeAndView(ModeType.editMode, ViewType.EditView, null));
        }
        
        
    }

    public void OnClickDisableBtn(GameObject go)
    {
        PlayBtnClickSound();
        Entity edEntity = null;
        // Walks the current units and stops at the first one whose type is 301.
        foreach (KeyValuePair<Units, UnitsData> p in DataManager.instant.currentUnitsData)
        {
            if (p.Value.type == 301)
            {
                edEntity = p.Key;
                break;
            }
        }
    }

    public void ReturnHome(int mapIndex, bool ChangeEnabledEditNum)
    {
            // Records this turn's actions as the solution before either server request below is
            // sent.
            Singleton<MapModel>.Instance.SaveSulution(CheckMode.instant.thisTurnActionRecord);
        
        if (DataManager.instant.isLevelUpEdit)
        {
           //打开升级奖励界面后下个界面跳转主城
            Singleton<NetMsgControl>.Instance.RequestFinishAdvanceMap(Singleton<MapModel>.Instance.SavedDefenseInfo, () =>
            {
                // Runs only after the finish-advance request calls back, and then opens the
                // level-up reward view as a child view.
                ViewManager.instance.ShowChildView(ViewType.LevelUpRewardView, true, 1000);
            });
        }
        else
        { 
            // Only a map being edited keeps its loaded id; any other edit type sends 0.
            int mapId = Singleton<MapModel>.Instance.EditType == EditType.Edit ? DataManager.instant.loadedMapId : 0;

            if (Singleton<CultivateModel>.Instance.openFrom == CheckViewOpenFrom.Cultivate)
            {
                long unitid = Singleton<CultivateModel>.Instance.curUnitData.onlyId;
                int eleID = Singleton<CultivateModel>.Instance.curTEle.ID;
            }

            Singleton<NetMsgControl>.Instance.RequestSaveLayout(mapId, Singleton<MapModel>.Instance.SavedDefenseInfo, () =>
            {
                // The switch to home mode waits for the save request's callback.
                DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
            });
        }
    }

    
}
