/*
 * Replay control panel: it shows the opponent's name, id and head, the current HP with a bar, the
 * star rating, the step counter and the damage per step. It drives playback through
 * ReplayMode.instant and Time.timeScale. ShowUI resets the view for a fresh run, and the static
 * status chooses which player's data fills the opponent fields. The Return, Replay and pause
 * actions are queued on ReplayMode.instant.commad instead of running at once, while Play and
 * Report act immediately. Refresh re-reads HP and stars through SetData and re-applies the
 * captions.
 */
using System;
using UnityEngine;
using System.Linq;

[PanelAttribute(UIPanelName.NewReplayView)]
public class NewReplayView : APanelBase
{
    private UILabel Label_Name;
    private UILabel Label_Id;
    private UILabel Label_OpponentName;
    private UILabel Label_OpponentId;
    private UILabel Label_DamagePerStep;
    public StarItem Item_Star;
    public UILabel Label_Steps;
    public UILabel Label_CurHp;
    public UIProgressBar ProgressBar_Hp;
    private UILabel lb_return;
    private UILabel lb_replay;
    private UILabel lb_stop;
    private UILabel lb_step;
    private UILabel lb_report;
    /// <summary>
    /// Set from outside before ShowUI: 1 fills the opponent fields from the Beattack values and
    /// hides ReportBtn; any other value uses the Atk values and shows ReportBtn.
    /// </summary>
    public static int status = 0;
    private GameObject Return_Btn;
    private GameObject Replay_Btn;
    private GameObject Pause_Btn;
    private GameObject Play_Btn;
    public UILabel SpeedLabel;
    private UILabel stepDamage;
    /// <summary>
    /// When true, SetData shows at most one star; ShowUI and CloseUI both reset it to false.
    /// </summary>
    public bool costStone;
    public UILabel catLabel;
    private UITexture ohterhead;
    private GameObject ReportBtn;

    public NewReplayView()
    {
        isCommon = true;
    }

    public static NewReplayView Instance
    {
        get { return Singleton<NewReplayView>.Instance; }
    }

    public bool IsOpen
    {
        get
        {
            // True only while the panel object exists and is active in the hierarchy, not just
            // active itself.
            return m_gameobj != null && m_gameobj.activeInHierarchy;
        }
    }

    public override void Init()
    {
        base.Init();
        Item_Star = new StarItem();
        Item_Star.setObj(UIUtility.Control("Item_Star", m_gameobj));
        Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_Id = UIUtility.GetComponent<UILabel>(Trans, "Label_Id");
        Label_OpponentName = UIUtility.GetComponent<UILabel>(Trans, "EnemyNameLabel");
        Label_OpponentId = UIUtility.GetComponent<UILabel>(Trans, "EnemyIDLabel");
        Label_DamagePerStep = UIUtility.GetComponent<UILabel>(Trans, "Label_DamagePerStep");
        Label_CurHp = UIUtility.GetComponent<UILabel>(Trans, "Label_CurHp");
        ProgressBar_Hp = UIUtility.GetComponent<UIProgressBar>(Trans, "ProgressBar_Hp");
        Return_Btn = UIUtility.Control("ReturnBtn", m_gameobj);
        Replay_Btn = UIUtility.Control("Button_ReStart", m_gameobj);
        Pause_Btn = UIUtility.Control("Button_Pause", m_gameobj);
        Play_Btn = UIUtility.Control("Button_Play", m_gameobj);
        SpeedLabel = UIUtility.GetComponent<UILabel>(Trans, "SpeedLab");
        // The step counter is kept as catLabel. ShowUI zeroes it through ToZeroStep, and the
        // Replay action sets its text to "0".
        catLabel = UIUtility.GetComponent<UILabel>(Trans, "Label_Steps");
        stepDamage = UIUtility.GetComponent<UILabel>(Trans, "Label_DamagePerStep");
        ohterhead = UIUtility.GetComponent<UITexture>(Trans, "Head");
        // ReportBtn is bound here once instead of in AddEventListener, so RemoveEventListener
        // leaves its click binding in place.
        ReportBtn = UIUtility.BindClickEvent(Trans, "ReportBtn", OnClick);
        lb_return = UIUtility.GetComponent<UILabel>(Return_Btn.transform, "Label");
        lb_replay = UIUtility.GetComponent<UILabel>(Replay_Btn.transform, "Label");
        lb_stop = UIUtility.GetComponent<UILabel>(Pause_Btn.transform, "Label");
        lb_step = UIUtility.GetComponent<UILabel>(catLabel.transform, "Label_Step");
        lb_report = UIUtility.GetComponent<UILabel>(ReportBtn.transform, "Label");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Return_Btn, OnClick);
        UIUtility.BindClickEvent(Replay_Btn, OnClick);
        UIUtility.BindClickEvent(Pause_Btn, OnClick);
        UIUtility.BindClickEvent(Play_Btn, OnClick);
        Item_Star.AddEventListener();
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Return_Btn);
        UIUtility.RemoveClickEvent(Replay_Btn);
        UIUtility.RemoveClickEvent(Pause_Btn);
        UIUtility.RemoveClickEvent(Play_Btn);
        Item_Star.RemoveEventListener();
    }

    public void SetData()
    {
        UIUtility.Safe_NGUI(ref Label_CurHp, DataManager.instant.currentLife);
        if (Item_Star != null)
        {
            if (costStone)
            {
                // Mathf.Min caps the rating shown: star level 3 shows 1 star, and level 0 still
                // shows 0.
                Item_Star.Refrush(Mathf.Min(1, DataManager.instant.currentStarLevel));
            }
            else
            {
                Item_Star.Refrush(DataManager.instant.currentStarLevel);
            }
        }
        // The float cast avoids integer division; for example 30 life of 120 max gives a bar value
        // of 0.25.
        ProgressBar_Hp.value = DataManager.instant.currentLife / (float)Singleton<PlayerModel>.Instance.BeattackMaxHp;
    }

    public override void Refresh()
    {
        base.Refresh();
        SetData();
        RefreshLabel();
    }

    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        base.ShowUI(uiName);
        m_gameobj.SetActive(true);
        SpeedLabel.text = StrUtil.GetText("开始");
        costStone = false;
        UIUtility.Safe_NGUI(ref Label_CurHp, Singleton<PlayerModel>.Instance.BeattackMaxHp);
        // Max over max gives 1 for any nonzero maximum, so the bar starts full.
        ProgressBar_Hp.value = Singleton<PlayerModel>.Instance.BeattackMaxHp / (float)Singleton<PlayerModel>.Instance.BeattackMaxHp;
        // Resets the shared life value so later SetData calls count down from full HP.
        DataManager.instant.currentLife = Singleton<PlayerModel>.Instance.BeattackMaxHp;
        DataManager.instant.ToZeroStep(catLabel);
        // Damage per step is divided by 10 and floored, so 125 is shown as 12.
        UIUtility.Safe_NGUI(ref stepDamage, (int)Mathf.FloorToInt(Singleton<MapModel>.Instance.GetCurDamagePerStep() / 10f));
        if (status == 1)//回放进攻方视频
        {
            UIUtility.Safe_NGUI(ref Label_OpponentName, Singleton<PlayerModel>.Instance.BeattackName);
            ReportBtn.SetActive(false);
            UIUtility.Safe_NGUI(ref Label_OpponentId, Singleton<PlayerModel>.Instance.BeattackUID);
            Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref ohterhead, Singleton<PlayerModel>.Instance.BeattackHead, Singleton<PlayerModel>.Instance.BeattackUID);
        }
        else
        {
            UIUtility.Safe_NGUI(ref Label_OpponentName, Singleton<PlayerModel>.Instance.AtkName);
            ReportBtn.SetActive(true);
            UIUtility.Safe_NGUI(ref Label_OpponentId, Singleton<PlayerModel>.Instance.AtkUID);
            Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref ohterhead, Singleton<PlayerModel>.Instance.AtkPic, Singleton<PlayerModel>.Instance.AtkUID);
        }
    }


    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        if (obj.Equals(Return_Btn))
        {
            // Queued with 10 on the replay command list. When it runs, it stops playback, restores
            // normal time, clears the map id and the life stone count, and switches to home mode.
            ReplayMode.instant.commad.AddCommand(() =>
            {
                ReplayMode.instant.isPause = true;
                Time.timeScale = 1;
                SpeedLabel.text = StrUtil.GetText("开始");
                Singleton<MapModel>.Instance.PlayerMapID = 0;
                ReplayMode.instant.buyLifeStoneCount = 0;
                DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
            }, 10);
        }
        else if (obj.Equals(Play_Btn))
        {
            // Starting or speeding up playback hides every unit's level tag; the pause branch
            // below shows them again.
            foreach (var item in DataManager.instant.currentUnitsData.Keys)
            {
                if (item.LevelTag != null)
                {
                    item.LevelTag.Pos.SetActive(false);
                }
            }
            // The checks run in order: leave pause, then leave a decision wait, and only then
            // cycle the speed 1x to 2x to 4x and back to 1x. A time scale other than 1, 2 or 4
            // leaves the speed unchanged.
            if (ReplayMode.instant.pause)
            {
                ReplayMode.instant.targetState = ReplayModeState.waitOrder;
                ReplayMode.instant.pause = false;
                Time.timeScale = 1f;
                SpeedLabel.text = StrUtil.GetText("{0}倍速", 1);
            }
            else if (ReplayMode.instant.targetState == ReplayModeState.waitDecision)
            {
                ReplayMode.instant.targetState = ReplayModeState.waitOrder;
                Time.timeScale = 1;
                SpeedLabel.text = StrUtil.GetText("{0}倍速", 1);
            }
            else if (Time.timeScale == 1)
            {
                Time.timeScale = 2;
                SpeedLabel.text = StrUtil.GetText("{0}倍速", 2);
            }
            else if (Time.timeScale == 2)
            {
                Time.timeScale = 4;
                SpeedLabel.text = StrUtil.GetText("{0}倍速", 4);
            }
            else if (Time.timeScale == 4)
            {
                Time.timeScale = 1;
                SpeedLabel.text = StrUtil.GetText("{0}倍速", 1);
            }
        }
        else if (obj.Equals(Replay_Btn))
        {
			// Restarts the replay from scratch. It pauses, resets the speed and label, sets the
			// two ReplayMode flags, restores the star level to 3, clears the life stone count and
			// step text, then reloads replay mode.
			ReplayMode.instant.commad.AddCommand(() =>
                {
                    ReplayMode.instant.pause = true;
                    Time.timeScale = 1;
                    SpeedLabel.text = StrUtil.GetText("开始");
                    ReplayMode.createBold = true;
                    ReplayMode.catEat = false;
                    DataManager.instant.currentStarLevel = 3;
                    ReplayMode.instant.buyLifeStoneCount = 0;
                    catLabel.text = "0";
                    DataManager.instant.TransformMode(TransformModeType.ToReplayMode);
                }, 10);
        }
        else if (obj.Equals(ReportBtn))
        {
            Report.ReportType = 2;
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ReportView);
        }
        else
        {
            // Clicks that match none of the buttons above, including Pause_Btn, fall through to
            // this queued pause.
            ReplayMode.instant.commad.AddCommand(() =>
                {
                    foreach (var item in DataManager.instant.currentUnitsData.Keys)
                    {
                        // Units whose type is 401 to 499 keep their level tag hidden while paused.
                        if (DataManager.instant.currentUnitsData[item].type > 400 && DataManager.instant.currentUnitsData[item].type < 500)
                            continue;
                        if (item.LevelTag != null)
                        {
                            item.LevelTag.Pos.SetActive(true);
                        }
                    }
                    ReplayMode.instant.pause = true;
                    Time.timeScale = 1;
                    // The speed label switches to the resume text, so the next Play press takes
                    // the pause branch.
                    SpeedLabel.text = StrUtil.GetText("继续");
                }, 10);
        }
    }

    public override void CloseUI()
    {
        base.CloseUI();
        // Cleared on close so the next opening shows the full star rating.
        costStone = false;
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        // Captions are looked up again through StrUtil.GetText on every Refresh, not only once in
        // Init.
        UIUtility.Safe_NGUI(ref lb_return, StrUtil.GetText("返回"));
        UIUtility.Safe_NGUI(ref lb_replay, StrUtil.GetText("重播"));
        UIUtility.Safe_NGUI(ref lb_stop, StrUtil.GetText("暂停"));
        UIUtility.Safe_NGUI(ref lb_step, StrUtil.GetText("步数"));
        UIUtility.Safe_NGUI(ref lb_report, StrUtil.GetText("举报"));
    }
}
