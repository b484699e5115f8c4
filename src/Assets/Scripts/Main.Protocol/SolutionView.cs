/*
 * Runs the replay screen for a solution. On show, it refreshes the danger points, the opponent
 * panel and the speed label, starts the music and resets the step counter through DataManager.
 * Playback speed and pausing are set by writing the global Time.timeScale and
 * SolutionMode.instant's pause flag and target state. That is why the handlers that leave or
 * restart the replay put timeScale back to 1. Callers set the static FromTo, UserName and ID
 * before the view is shown, because GetAllUiData reads them at that point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SolutionView : ViewBase
{

    /// <summary>
    /// When this is 1 the opponent panel is hidden. Any other value shows the panel, filled from
    /// UserName and ID.
    /// </summary>
    public static int FromTo { get; set; }
    public static string UserName { get; set; }
    public static string ID { get; set; }
    public GameObject speedBtn;
    public GameObject ReturnBtn;
    public GameObject ReStartBtn;
    public GameObject NextStepBtn;
    public Animation MainAnimation;
    public UILabel StepLabel;
    public GameObject enemyp;
    public UILabel matcherIdLabel;
    public UILabel matcherNameLabel;
    public UILabel SpeedLabel;
    private static SolutionView m_instance;
    public override ViewType viewType
    {
        get { return ViewType.SolutionView; }
    }

    public static SolutionView instance
    {
        get { return m_instance; }
    }

    protected override void Awake()
    {
        base.Awake();
        // The most recently woken SolutionView becomes the instance. It stays null until one has
        // woken.
        m_instance = this;
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void BeginShowView(object[] args)
    {
        base.BeginShowView(args);
        GetAllUiData();
        Notification.Push(NotificationType.Sounds, 1,"scene music02");
        DataManager.instant.ToZeroStep(StepLabel);
    }

    /// <summary>
    /// 绑定UI组件的各种事件侦听
    /// </summary>
    /// <returns></returns>
    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
        {
            return false;
        }
        UIEventListener.Get(ReturnBtn).onClick = OnClickReturnBtn;
        UIEventListener.Get(ReStartBtn).onClick = OnClickRePlayBtn;
        // The next-step button calls the pause handler below.
        UIEventListener.Get(NextStepBtn).onClick = OnClickPauseBtn1;
        UIEventListener.Get(speedBtn).onClick = OnClickSpeedBtn;
        return true;
    }

    /// <summary>
    /// 解绑UI组件的各种事件侦听
    /// </summary>
    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(ReturnBtn).onClick = null;
        UIEventListener.Get(ReStartBtn).onClick = null;
        UIEventListener.Get(NextStepBtn).onClick = null;
        UIEventListener.Get(speedBtn).onClick = null;
    }


    private void OnClickReturnBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Time.timeScale is global, so without this reset the home mode would keep running at 2x
        // or 4x.
        Time.timeScale = 1;
        DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
    }
    private void OnClickRePlayBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Restarting resets the speed to 1x and the label to its start text before switching to
        // the watch-result mode.
        Time.timeScale = 1;
		SpeedLabel.text = "开始";
        DataManager.instant.TransformMode(TransformModeType.ToWatchResulut);
    }

    private void OnClickSpeedBtn(GameObject go)
    {
        PlayBtnClickSound();
        // The checks run in order. A paused replay resumes at 1x. A replay waiting for a decision
        // is released to waitOrder at 1x. Only otherwise does the speed cycle 1 → 2 → 4 → 1. If
        // timeScale holds any other value, such as 3, the click changes nothing.
        if (SolutionMode.instant.pause)
        {
			SolutionMode.instant.pause = false;
            Time.timeScale = 1;
            SpeedLabel.text = "1倍速";
            return;
        }
        if (SolutionMode.instant.targetState == SolutionModeState.waitDecision)
        {
            SolutionMode.instant.targetState = SolutionModeState.waitOrder;
            Time.timeScale = 1;
            SpeedLabel.text = "1倍速";
            return;
        }

        if (Time.timeScale == 1)
        {
            Time.timeScale = 2;
            SpeedLabel.text = "2倍速";
            return;
        }
        if (Time.timeScale == 2)
        {
            Time.timeScale = 4;
            SpeedLabel.text = "4倍速";
            return;
        }
        if (Time.timeScale == 4)
        {
            Time.timeScale = 1;
            SpeedLabel.text = "1倍速";
        }
    }
    private void OnClickPauseBtn1(GameObject go)
    {
		// Pausing is ignored while the mode waits for a decision. timeScale is set to 1 so that
		// resuming starts at normal speed.
		if (SolutionMode.instant.targetState == SolutionModeState.waitDecision)
		{
			return;
		}
		SolutionMode.instant.pause = true;
		Time.timeScale = 1;
		SpeedLabel.text = "继续";
    }


    /// <summary>
    /// 刷新这个界面的所有数据
    /// </summary>
    public override void GetAllUiData()
    {
        base.GetAllUiData();
        // Asks whichever mode is current to show its danger points.
        ModeManager.instant.currentMode.ShowDangerPoints();
        SpeedLabel.text = "开始";
    	if (SolutionView.FromTo == 1)
	    {
		    enemyp.SetActive (false);

	    }
	    else
	    {
		    enemyp.SetActive (true);
			matcherNameLabel.text = UserName;
			matcherIdLabel.text = ID;
	    }
    }
}
