/*
 * Drives the playback screen for a solution replay. It wires the return, replay, pause, play and
 * report buttons, shows either the local user's head or the opponent's name, ID and head, and sets
 * the game's time scale. The static FromTo, UserName and ID must be set before the panel is shown
 * and refreshed, because ShowUI, Refresh, EnemyInfoShow and the return button all branch on
 * FromTo. Return, replay and pause are queued on SolutionMode's command object instead of running
 * inside the click, while Play acts at once and cycles the speed. Shared state lives in
 * SolutionMode's flags (isEnter, canControl, pause, targetState) and in Time.timeScale, which
 * return and replay put back to 1 before switching modes.
 */
using System;
using UnityEngine;
public class NewSolutionView : APanelBase
{
    public static NewSolutionView Instance
    {
        get
        {
            return Singleton<NewSolutionView>.Instance;
        }
    }

    public NewSolutionView()
        : base()
    {
        this.isCommon = true;
    }

    /// <summary>
    /// Picks the layout. With 1 the enemy bar is hidden, the local user's head is shown and Return
    /// goes to edit mode. With any other value the enemy bar follows PVP and Return goes home. 2
    /// with PVP also shows the report button and the opponent's head.
    /// </summary>
    public static int FromTo { get; set; }
    /// <summary>
    /// Written into the enemy labels on every Refresh when FromTo is not 1, so it must be set
    /// before the refresh.
    /// </summary>
    public static string UserName { get; set; }
    public static string ID { get; set; }

    GameObject Return_Btn;
    GameObject Replay_Btn;
    GameObject Pause_Btn;
    GameObject Play_Btn;
    UILabel SpeedLabel;
    GameObject ReportBtn;
    public UILabel CatStep;
    UILabel matcherNameLabel;
    UILabel matcherIdLabel;
    GameObject EnemyBttomBar;
    UITexture head;



    public override void Init()
    {
        base.Init();
        this.Return_Btn = UIUtility.Control("ReturnBtn", this.m_gameobj);
        this.Replay_Btn = UIUtility.Control("RestartBtn", this.m_gameobj);
        this.Pause_Btn = UIUtility.Control("NextStepBtn", this.m_gameobj);
        this.Play_Btn = UIUtility.Control("PlayBtn", this.m_gameobj);
        // ReportBtn is bound once here rather than in AddEventListener, so RemoveEventListener
        // leaves its click handler in place. It must be found before Init reads its child label at
        // the end.
        ReportBtn = UIUtility.BindClickEvent(this.Trans, "ReportBtn", OnClick);
        SpeedLabel = UIUtility.GetComponent<UILabel>(Trans, "PlaySpeed");
        CatStep = UIUtility.GetComponent<UILabel>(Trans, "StepLabel");
        EnemyBttomBar = Control("EnemyBttomBar");
        matcherNameLabel = UIUtility.GetComponent<UILabel>(this.Trans, "EnemyNameLabel");
        matcherIdLabel = UIUtility.GetComponent<UILabel>(this.Trans, "EnemyIDLabel");
        head = UIUtility.GetComponent<UITexture>(this.Trans, "Head");

        this.accountGroup.AddAccounts(AccountType.Diamond,
                                      AccountBaseGroup.CreateAccountItem(
                                          AccountType.Diamond, this.m_gameobj));

        this.accountGroup.AddAccounts(AccountType.Worker,
                                      AccountBaseGroup.CreateAccountItem(
                                          AccountType.GrowGold, this.m_gameobj));

        this.accountGroup.AddAccounts(AccountType.Worker,
                                      AccountBaseGroup.CreateAccountItem(
                                          AccountType.Stone, this.m_gameobj));
        
        this.accountGroup.AddAccounts(AccountType.Worker,
                                      AccountBaseGroup.CreateAccountItem(
                                          AccountType.SystemGold, this.m_gameobj));

        // These lookups read children of the buttons and of CatStep found above, so they must stay
        // after them. RefreshLabel later fills them with localized text.
        lb_return = UIUtility.GetComponent<UILabel>(Return_Btn.transform, "Label");
        lb_replay = UIUtility.GetComponent<UILabel>(Replay_Btn.transform, "Label");
        lb_stop = UIUtility.GetComponent<UILabel>(Pause_Btn.transform, "Label");
        lb_step = UIUtility.GetComponent<UILabel>(CatStep.transform, "Label_Step");
        lb_report = UIUtility.GetComponent<UILabel>(ReportBtn.transform, "Label");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(this.Return_Btn, this.OnClick);
        UIUtility.BindClickEvent(this.Replay_Btn, this.OnClick);
        UIUtility.BindClickEvent(this.Pause_Btn, this.OnClick);
        UIUtility.BindClickEvent(this.Play_Btn, this.OnClick);
        this.accountGroup.AddEventListener();
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(this.Return_Btn);
        UIUtility.RemoveClickEvent(this.Replay_Btn);
        UIUtility.RemoveClickEvent(this.Pause_Btn);
        UIUtility.RemoveClickEvent(this.Play_Btn);
        this.accountGroup.RemoveEventListener();
    }

    /// <summary>
    /// Resets the step counter through DataManager, redraws the danger points and puts the speed
    /// label back to the start text before deciding whether the enemy row is visible.
    /// </summary>
    void EnemyInfoShow()
    {
        DataManager.instant.ToZeroStep(CatStep);
        ModeManager.instant.currentMode.ShowDangerPoints();
        SpeedLabel.text = StrUtil.GetText("开始");
        if (FromTo == 1)
        {
            matcherNameLabel.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            // Otherwise the row is visible only in PVP, but name and ID are written in every case
            // so they are current whenever it shows.
            matcherNameLabel.transform.parent.gameObject.SetActive(
                AttackMode.attackType == AttackType1.PVP);
            matcherNameLabel.text = UserName;
            matcherIdLabel.text = ID;
        }
    }

    /// <summary>
    /// Leaves playback idle: isEnter and canControl are cleared, and only the Play button sets
    /// isEnter back to true. The report button appears only for FromTo 2 in PVP.
    /// </summary>
    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        base.ShowUI(uiName, isPlayTween);

        SolutionMode.instant.isEnter = false;
        this.m_gameobj.SetActive(true);
        SolutionMode.instant.canControl = false;
        ReportBtn.SetActive(FromTo == 2 && AttackMode.attackType == AttackType1.PVP);
    }

    /// <summary>
    /// Resets the enemy info first, then loads the head texture from the local user's info for
    /// FromTo 1 or from the opponent's info for FromTo 2 in PVP. In any other case the head is left
    /// as it was.
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        EnemyInfoShow();
        if (FromTo == 1)
        {
            Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head,
                                                              Singleton<UserModel>
                                                                     .Instance.UserInfo.image,
                                                              Singleton<UserModel>
                                                                     .Instance.UserInfo.uid);
        }
        else if (FromTo == 2 && AttackMode.attackType ==AttackType1.PVP)
        {
            Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head,
                                                              Singleton<PlayerModel>
                                                                     .Instance.PlayerInfo.image,
                                                              Singleton<PlayerModel>
                                                                     .Instance.PlayerInfo.uid);
        }

        RefreshLabel();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(this.Return_Btn))        //返回
        {
            // Queued rather than run at once; it pauses SolutionMode, restores normal speed and
            // resets the speed label before the mode switch.
            SolutionMode.instant.commad.AddCommand(() =>
            {
                SolutionMode.instant.isPause = true;

                Time.timeScale = 1f;

                this.SpeedLabel.text = StrUtil.GetText("开始");

                if (FromTo == 1)
                {
                    DataManager.instant.TransformMode(
                        TransformModeType.ToEditMode);
                }
                else
                {
                    // CheckBack is set to -1 only on the path to home mode, and before the switch.
                    NewEditView.CheckBack = -1;
                    DataManager.instant.TransformMode(
                        TransformModeType.ToHomeMode);
                }
            }, 10);
        }
        else if (obj.Equals(this.Play_Btn))        //播放
        {
            // Play hides every unit's level tag; the pause branch shows some of them again.
            foreach (Units units in DataManager.instant.currentUnitsData.Keys)
            {
                if (units.LevelTag != null)
                {
                    units.LevelTag.Pos.SetActive(false);
                }
            }

            SolutionMode.instant.isEnter = true;

            // Branch order matters. Resuming from pause or leaving waitDecision both go to
            // waitOrder at 1x and skip speed cycling. Only while already playing does a click step
            // the speed 1 → 2 → 4 → 1. A time scale outside these three values is left unchanged.
            if (SolutionMode.instant.pause)
            {
                SolutionMode.instant.targetState = SolutionModeState.waitOrder;
                SolutionMode.instant.pause = false;
                Time.timeScale = 1f;
                this.SpeedLabel.text = StrUtil.GetText("{0}倍速", 1);
            }
            else if (SolutionMode.instant.targetState ==
                     SolutionModeState.waitDecision)
            {
                SolutionMode.instant.targetState = SolutionModeState.waitOrder;
                Time.timeScale = 1f;
                this.SpeedLabel.text = StrUtil.GetText("{0}倍速", 1);
            }
            else if (Time.timeScale == 1)
            {
                Time.timeScale = 2;
                this.SpeedLabel.text = StrUtil.GetText("{0}倍速", 2);
            }
            else if (Time.timeScale == 2)
            {
                Time.timeScale = 4;
                this.SpeedLabel.text = StrUtil.GetText("{0}倍速", 4);
            }
            else if (Time.timeScale == 4)
            {
                Time.timeScale = 1;
                this.SpeedLabel.text = StrUtil.GetText("{0}倍速", 1);
            }
        }
        else if (obj.Equals(this.Replay_Btn))        //重播
        {
            // Queued like Return; it resets speed and label, then switches to the ToWatchResulut
            // mode.
            SolutionMode.instant.commad.AddCommand(() =>
            {
                Time.timeScale = 1f;
                this.SpeedLabel.text = StrUtil.GetText("开始");
                DataManager.instant.TransformMode(
                    TransformModeType.ToWatchResulut);
            }, 10);
        }
        else if (obj.Equals(this.ReportBtn)) // 举报
        {
            // ReportType is set to 1 before the report view opens.
            Report.ReportType = 1;
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ReportView);
        }
        else
        {
            // Handles the pause button and any other object passed in that matches none of the
            // checks above.
            SolutionMode.instant.commad.AddCommand(() =>
            {
                foreach (Units units in DataManager.instant.currentUnitsData.Keys)
                {
                    // Tags come back only for units whose type is 400 or less or 500 or more, so
                    // types 401 to 499 stay hidden. For example, type 450 keeps its tag off, while
                    // type 300 gets it back.
                    if ((DataManager.instant.currentUnitsData[units].type <= 400)
                        || (DataManager.instant.currentUnitsData[units].type >=
                            500))
                    {
                        if (units.LevelTag != null)
                        {
                            units.LevelTag.Pos.SetActive(true);
                        }
                    }
                }

                // With pause set, the next Play click takes the resume branch; until then the
                // label shows the continue text.
                SolutionMode.instant.pause = true;
                Time.timeScale = 1f;
                this.SpeedLabel.text = StrUtil.GetText("继续");
            }, 10);
        }
    }

    /// <summary>
    /// Localizes the five button labels cached in Init, passing each by ref to Safe_NGUI.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_return, 
            StrUtil.GetText("返回"));

        UIUtility.Safe_NGUI(ref lb_replay, 
            StrUtil.GetText("重播"));

        UIUtility.Safe_NGUI(ref lb_stop, 
            StrUtil.GetText("暂停"));

        UIUtility.Safe_NGUI(ref lb_step, 
            StrUtil.GetText("步数"));

        UIUtility.Safe_NGUI(ref lb_report,
            StrUtil.GetText("举报"));
    }

    UILabel lb_return;
    UILabel lb_replay;
    UILabel lb_stop;
    UILabel lb_step;
    UILabel lb_report;
}
