/*
 * Plays back a recorded run. An LTStateMachine, ticked from Update, steps through loading, waiting
 * for orders, the girl's move, then guard attack, guard move, guard skill and the item phases.
 * Each state's callbacks write targetState, and each transition fires when targetState equals its
 * destination. GoNextStep takes one recorded order per call from the static replayOrderList and
 * adds it to orders; once the list is empty it shows a tip offering to rewatch or go home. The
 * per-phase "all finished" flags are AND-ed across every unit in
 * DataManager.instant.currentUnitsData each frame, then set back to true.
 */
using System;
using System.Collections.Generic;
using FSM;
using UnityEngine;

public class ReplayMode : ModeBase
{
    /// <summary>
    /// Backing field for instant, assigned in Awake, so the most recently awakened ReplayMode is
    /// the one returned.
    /// </summary>
    private static ReplayMode m_instant;

    private LTStateMachine fsm;

    private LTState none;
    private LTTransition none_load;

    private LTState load;
    private LTTransition load_waitDecision;

    private LTTransition waitDecision_load;
    private LTState waitDecision;
    private LTTransition waitDecision_waitOrder;

    private LTState waitOrder;
    private LTTransition waitOrder_catGo;

    private LTState catGo;
    private LTTransition catGo_fastItem;
    private LTTransition catGo_waitOrder;
    private LTTransition catGo_success;
    private LTTransition catGo_failReload;
    /// <summary>
    /// Set in catGo.OnEnter when the cat had GotTimer. While true, catGo.OnUpdate waits only on the
    /// cat instead of on every unit. fastItem.OnEnter clears it.
    /// </summary>
    public bool GetTcimer;

    private LTState fastItem;
    private LTTransition fastItem_gardAttack;

    private LTState gardSkill;
    private LTTransition gardSkill_slowItem;

    private LTState gardAttack;
    private LTTransition gardAttack_gardGo;
    private LTTransition gardAttack_failReload;

    private LTState gardGo;
    private LTTransition gardGo_slowItem;
    private LTTransition gardGo_failReload;
    private LTTransition gardGo_gardSkill;

    private LTState slowItem;
    private LTTransition slowItem_waitOrder;

    private LTState failReload;
    private LTTransition failReload_waitOrder;

    private LTState success;
    private LTTransition success_waitOrder;

    /// <summary>
    /// The single value that drives the machine: every transition's check only compares it with
    /// that transition's destination. Writing a state here takes effect on the next check, not
    /// immediately.
    /// </summary>
    public ReplayModeState targetState;
    /// <summary>
    /// Copied into targetState by catGo.OnUpdate once the move finishes. ResetParam sets it to
    /// none.
    /// </summary>
    public ReplayModeState CatGoFinishTargetState;

    /// <summary>
    /// These flags rest at true between frames. Each update loop AND-s unit results into them and
    /// then sets them back to true, so one frame's result never carries into the next.
    /// </summary>
    private bool isAllGardsNoAttack = true;

    /// <summary>
    /// Highest level among guards that attack this turn, never below 1. For example, attacking
    /// guards at levels 2 and 4 give 4; if no guard attacks it stays 1.
    /// </summary>
    public int attackingGardsMaxLevel;
    private bool isAllGardsAttackFinish = true;
    private bool isAllGardsGoFinish = true;
    private bool isAllCatGoFinish = true;
    /// <summary>
    /// Zeroed when playback reaches the end of replayOrderList.
    /// </summary>
    public int buyLifeStoneCount;
    /// <summary>
    /// Static queue of recorded orders as ints, filled in GetData and consumed from index 0 by
    /// GoNextStep.
    /// </summary>
    public static List<int> replayOrderList;

    static public ReplayMode instant
    {
        get
        {
            return (m_instant);
        }
    }

    /// <summary>
    /// Registers this object as the shared instance and tags the mode type before any other
    /// callback runs.
    /// </summary>
    void Awake()
    {
        m_instant = this;
        modeType = ModeType.replayMode;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //回合逻辑执行中暂停命令队列
        commad.ExcuteCommand(targetState == ReplayModeState.waitOrder || targetState == ReplayModeState.waitDecision);
        // When pause is true the state machine is frozen, but the command queue above is still
        // given its chance to run.
        if (pause == false)
        {
            fsm.UpdateCallback(Time.deltaTime);
        }
    }

    /// <summary>
    /// Builds every state with its callbacks, then the transitions between them, and finally the
    /// machine starting at none. fsm exists only after this runs, so Update depends on it having
    /// been called.
    /// </summary>
    public override void FSMinit()
    {
        //初始化
        none = new LTState();
        none.OnEnter += (state) =>
        {
        };
        // On the first tick in none, targetState is pushed to load so that none_load fires.
        none.OnUpdate += (deltaTime) =>
        {
            //每改成load状态
            if (targetState == ReplayModeState.none)
            {
                targetState = ReplayModeState.load;
            }
        };

        //加载
        load = new LTState();
        load.OnEnter += (state) =>
        {
            // Load runs before BeginCheckCSM, so the unit data that BeginCheckCSM scans is the
            // freshly loaded set.
            Load();
            BeginCheckCSM();
        };
        load.OnExit += (state) =>
        {
            LoadingView.instance.modeLoadFinish = true;
        };

        //等待执行决策
        waitDecision = new LTState();
        waitDecision.OnEnter += (state) =>
        {
        };

        //等待下一回合命令状态
        waitOrder = new LTState();
        waitOrder.OnEnter += (state) =>
        {
        };

        waitOrder.OnUpdate += (deltaTime) =>
        {
            // Once more than 0.2 s has passed in this state, GoNextStep runs every frame. A
            // WAITING entry is consumed without adding an order, so the state stays here and the
            // next frame consumes the following entry. The move starts only when an order arrives
            // or the cat holds the timer.
            if (waitOrder.Timer > 0.2f)
            {
                GoNextStep();
                //有命令或者要获得时轨，转化为cat走
                if (orders.Count != 0 || m_Cat.GotTimer)
                {
                    targetState = ReplayModeState.catGo;
                }
            }
        };

        waitOrder.OnExit += (state) =>
        {
        };

        //小女孩走
        catGo = new LTState();
        catGo.OnEnter += (state) =>
        {
            // Two branches. A pending timer pickup only clears the cat's flag and sets GetTcimer.
            // Otherwise the pre-move data is taken, every unit is started and each unit's level
            // tag is hidden.
            if (m_Cat != null)
            {
                //如果获得了时之羽
                if (m_Cat.GotTimer)
                {
                    m_Cat.GotTimer = false;
                    GetTcimer = true;
                }
                else
                {
                    //刷新走前数据
                    DataManager.instant.TakeAfterGoCatData();

                    //这里会导致小女孩走进入下一回合
                    foreach (var i in DataManager.instant.currentUnitsData)
                    {
                        i.Key.CheckMode_CatGoStart();
                        if (i.Key.LevelTag != null)
                        {
                            i.Key.LevelTag.Pos.SetActive(false);
                        }
                    }
                }
            }
        };
        catGo.OnUpdate += (deltaTime) =>
        {

            // Walks a copy of the keys taken this frame rather than the dictionary itself.
            if (!GetTcimer)
            {
                //复制列表
                List<Units> item = new List<Units>();
                foreach (var i in DataManager.instant.currentUnitsData)
                {
                    item.Add(i.Key);
                }

                for (int j = 0, jmax = item.Count; j < jmax; j++)
                {
                    // The unit's update is called before the && on purpose. With the flag on the
                    // left, short-circuiting would skip updating every unit after the first
                    // unfinished one.
                    isAllCatGoFinish = item[j].CheckMode_CatGoUpdate() && isAllCatGoFinish;
                }

                if (isAllCatGoFinish)
                {
                    targetState = CatGoFinishTargetState;
                }
                isAllCatGoFinish = true;
            }
            else//去获取时之羽
            {
                // Timer branch: only the cat's progress decides when the move ends; the other
                // units are not updated here.
                isAllCatGoFinish = m_Cat.CheckMode_CatGoUpdate();
                if (isAllCatGoFinish)
                {
                    targetState = CatGoFinishTargetState;
                }
            }
        };

        //道具相关
        fastItem = new LTState();
        fastItem.OnEnter += (state) =>
        {
            // Passes straight through: on entering, it immediately requests gardAttack and clears
            // the timer flag set in catGo.
            targetState = ReplayModeState.gardAttack;
            GetTcimer = false;
        };

        //守卫攻击
        gardAttack = new LTState();
        // CheckMode_GardAttackStart returns true for a unit that does not attack. Only attacking
        // units raise attackingGardsMaxLevel. If none attacks, the attack phase is skipped by
        // jumping to gardGo.
        gardAttack.OnEnter += (state) =>
        {
            //刷新走后数据
            DataManager.instant.TakeAfterAttackGardsData();
            isAllGardsNoAttack = true;
            isAllGardsAttackFinish = true;
            attackingGardsMaxLevel = 1;
            foreach (var i in DataManager.instant.currentUnitsData)
            {
                bool isNoAttack = i.Key.CheckMode_GardAttackStart();
                isAllGardsNoAttack = isNoAttack && isAllGardsNoAttack;
                if (!isNoAttack && attackingGardsMaxLevel < i.Value.level)
                {
                    attackingGardsMaxLevel = i.Value.level;
                }
            }
            //如果全部守卫不攻击，直接转换到守卫走状态
            if (isAllGardsNoAttack)
            {
                targetState = ReplayModeState.gardGo;
            }
            isAllGardsNoAttack = true;
        };
        // Once every unit reports its attack finished, targetState becomes failReload, so a guard
        // attack that runs to the end always leads to Reload.
        gardAttack.OnUpdate += (deltaTime) =>
        {
            //复制列表
            List<Units> item = new List<Units>();
            foreach (var i in DataManager.instant.currentUnitsData)
            {
                item.Add(i.Key);
            }

            for (int j = 0, jmax = item.Count; j < jmax; j++)
            {
                // Same ordering as the cat loop: the unit's update runs before the flag so that
                // every unit advances each frame.
                isAllGardsAttackFinish = item[j].CheckMode_GardAttackUpdate() && isAllGardsAttackFinish;
            }

            if (isAllGardsAttackFinish)
            {
                //避免循环监测
                targetState = ReplayModeState.failReload;
            }
            isAllGardsAttackFinish = true;
        };

        //守卫走
        gardGo = new LTState();
        gardGo.OnEnter += (state) =>
        {
            //刷新走后数据
            DataManager.instant.TakeAfterGoGardsData();

            // Every unit gets the move start call after the post-move data is refreshed.
            foreach (var i in DataManager.instant.currentUnitsData)
            {
                i.Key.CheckMode_GardGoStart();
            }
        };

        gardGo.OnUpdate += (deltaTime) =>
        {
            //复制列表
            List<Units> item = new List<Units>();
            foreach (var i in DataManager.instant.currentUnitsData)
            {
                item.Add(i.Key);
            }

            for (int j = 0, jmax = item.Count; j < jmax; j++)
            {
                isAllGardsGoFinish = item[j].CheckMode_GardGoUpdate() && isAllGardsGoFinish;
            }

            // The check stops a failReload already written into targetState from being replaced by
            // gardSkill.
            if (isAllGardsGoFinish)
            {
                //避免循环监测
                if (targetState != ReplayModeState.failReload)
                {
                    targetState = ReplayModeState.gardSkill;
                }
            }
            isAllGardsGoFinish = true;
        };

        gardGo.OnExit += (state) =>
        {
        };

        //守卫技能
        gardSkill = new LTState();

        gardSkill.OnEnter += (state) =>
        {
            DebugManager.Log("进入守卫技能状态", DebugManager.DEBUG_TYPE.LOG);
        };

        // isFinish is local, so it starts fresh each frame. Each unit's skill step runs before the
        // && so that none is skipped.
        gardSkill.OnUpdate += (deltaTime) =>
        {
            bool isFinish = true;
            //技能更新
            foreach (var i in DataManager.instant.currentUnitsData)
            {
                isFinish = i.Key.CheckMode_GardDoSkill() && isFinish;
            }

            if (isFinish)
            {
                // The danger markers are redrawn only after every skill has finished, so they
                // reflect the guards' new positions.
                targetState = ReplayModeState.slowItem;

                //创建危险标识
                ShowDangerPoints();
            }
        };

        //慢道具相关
        slowItem = new LTState();
        slowItem.OnEnter += (state) =>
        {
            DebugManager.Log("进入慢道具状态", DebugManager.DEBUG_TYPE.LOG);
            // Like fastItem, this state only passes through: it sends the machine straight back to
            // waitOrder.
            targetState = ReplayModeState.waitOrder;
        };

        //小女孩和守卫都死了回溯状态
        failReload = new LTState();
        failReload.OnEnter += (state) =>
        {
            // Reload ends by setting targetState to waitOrder, which failReload_waitOrder then
            // picks up.
            Reload();
        };

        //战斗胜利
        success = new LTState();
        success.OnEnter += (state) =>
        {
        };

        //none->load
        none_load = new LTTransition(none, load);
        none_load.OnCheck += () =>
        {
            return (targetState == ReplayModeState.load);
        };
        none.AddTransition(none_load);

        //load->waitdecision
        load_waitDecision = new LTTransition(load, waitDecision);
        load_waitDecision.OnCheck += () =>
        {
            return (targetState == ReplayModeState.waitDecision);
        };
        load.AddTransition(load_waitDecision);

        //waitdecision -> load
        waitDecision_load = new LTTransition(waitDecision, load);
        waitDecision_load.OnCheck += () =>
        {
            return (targetState == ReplayModeState.load);
        };
        waitDecision.AddTransition(waitDecision_load);

        //waitdecision -> waitOrder
        waitDecision_waitOrder = new LTTransition(waitDecision, waitOrder);
        waitDecision_waitOrder.OnCheck += () =>
        {
            return (targetState == ReplayModeState.waitOrder);
        };
        waitDecision.AddTransition(waitDecision_waitOrder);

        //waitOrder->catGo
        waitOrder_catGo = new LTTransition(waitOrder, catGo);
        waitOrder_catGo.OnCheck += () =>
        {
            return (targetState == ReplayModeState.catGo);
        };
        waitOrder.AddTransition(waitOrder_catGo);

        //catGo->fastItem
        catGo_fastItem = new LTTransition(catGo, fastItem);
        catGo_fastItem.OnCheck += () =>
        {
            return (targetState == ReplayModeState.fastItem);
        };
        catGo.AddTransition(catGo_fastItem);

        catGo_waitOrder = new LTTransition(catGo, waitOrder);
        catGo_waitOrder.OnCheck += () =>
        {
            return (targetState == ReplayModeState.waitOrder);
        };
        catGo.AddTransition(catGo_waitOrder);

        //catGo->success
        catGo_success = new LTTransition(catGo, success);
        catGo_success.OnCheck += () =>
        {
            return (targetState == ReplayModeState.success);
        };
        catGo.AddTransition(catGo_success);

        //catGo->failReload
        catGo_failReload = new LTTransition(catGo, failReload);
        catGo_failReload.OnCheck += () =>
        {
            return (targetState == ReplayModeState.failReload);
        };
        catGo.AddTransition(catGo_failReload);

        //fastItem->gardAttack
        fastItem_gardAttack = new LTTransition(fastItem, gardAttack);
        fastItem_gardAttack.OnCheck += () =>
        {
            return (targetState == ReplayModeState.gardAttack);
        };
        fastItem.AddTransition(fastItem_gardAttack);

        // gardAttack->gardGo
        gardAttack_gardGo = new LTTransition(gardAttack, gardGo);
        gardAttack_gardGo.OnCheck += () =>
        {
            return (targetState == ReplayModeState.gardGo);
        };
        gardAttack.AddTransition(gardAttack_gardGo);

        // gardAttack->failReload
        gardAttack_failReload = new LTTransition(gardAttack, failReload);
        gardAttack_failReload.OnCheck += () =>
        {
            return (targetState == ReplayModeState.failReload);
        };
        gardAttack.AddTransition(gardAttack_failReload);

        //gardGo->failReload
        gardGo_failReload = new LTTransition(gardGo, failReload);
        gardGo_failReload.OnCheck += () =>
        {
            return (targetState == ReplayModeState.failReload);
        };
        gardGo.AddTransition(gardGo_failReload);

        //gardGo -> gardSkill
        gardGo_gardSkill = new LTTransition(gardGo, gardSkill);
        gardGo_gardSkill.OnCheck += () =>
        {
            return (targetState == ReplayModeState.gardSkill);
        };
        gardGo.AddTransition(gardGo_gardSkill);

        //gardSkill->slowItem
        gardSkill_slowItem = new LTTransition(gardSkill, slowItem);
        gardSkill_slowItem.OnCheck += () =>
        {
            return (targetState == ReplayModeState.slowItem);
        };
        gardSkill.AddTransition(gardSkill_slowItem);

        //slowItem->waitOrder
        slowItem_waitOrder = new LTTransition(slowItem, waitOrder);
        slowItem_waitOrder.OnCheck += () =>
        {
            return (targetState == ReplayModeState.waitOrder);
        };
        slowItem.AddTransition(slowItem_waitOrder);

        //failReload->waitOrder
        failReload_waitOrder = new LTTransition(failReload, waitOrder);
        failReload_waitOrder.OnCheck += () =>
        {
            return (targetState == ReplayModeState.waitOrder);
        };
        failReload.AddTransition(failReload_waitOrder);


        //success->waitOrder
        success_waitOrder = new LTTransition(success, waitOrder);
        success_waitOrder.OnCheck += () =>
        {
            return (targetState == ReplayModeState.success);
        };
        success.AddTransition(success_waitOrder);


        // The machine starts in none; the remaining states are registered after it.
        fsm = new LTStateMachine(none);
        fsm.AddState(load);
        fsm.AddState(waitDecision);
        fsm.AddState(waitOrder);
        fsm.AddState(catGo);
        fsm.AddState(fastItem);
        fsm.AddState(gardAttack);
        fsm.AddState(gardGo);
        fsm.AddState(slowItem);
        fsm.AddState(failReload);
    }

    public override void ResetParam()
    {
        // Brings the mode's own phase flags and targets back to their starting values after the
        // base reset, then empties the command queue.
        base.ResetParam();
        targetState = ReplayModeState.none;
        isAllGardsNoAttack = true;
        isAllGardsAttackFinish = true;
        isAllGardsGoFinish = true;
        isAllCatGoFinish = true;
        CatGoFinishTargetState = ReplayModeState.none;
        //清空命令
        commad.ClearCommand();
    }

    public override void Load()
    {
        // Clears the step display and the end-of-playback and pause flags, so a reloaded replay
        // can show its end tip again.
        base.Load();

        //更新玩家阶数显示
        DataManager.instant.ToZeroStep(NewReplayView.Instance.catLabel);
        isOpenTip = false;
        isPause = false;
    }

    public override void GetData()
    {
        // Rebuilds the scene, then moves to waitDecision. Orders are copied into a new list, so
        // consuming replayOrderList leaves PlayerModel's BeattackSolution untouched.
        DeleteAllEntity();
        CreatAllEntity();
        targetState = ReplayModeState.waitDecision;
        replayOrderList = new List<int>(Singleton<PlayerModel>.Instance.BeattackSolution);
    }

    public override void DeleteAllEntity()
    {
        //删除所有实体
        base.DeleteAllEntity();
    }

    public override void CreatAllEntity()
    {
        //创建物体
        base.CreatAllEntity();

        //创建轨道
        CreatRail(DataManager.instant.loadedRail);

        //创建传送阵
        CreatRestPoint(DataManager.instant.loadedRestPoint);

        //创建门
        CreatDoor(DataManager.instant.loadedDoor);

        //创建宝箱
        CreatBox(DataManager.instant.loadedBox);

        //创建守卫
        CreatGards(DataManager.instant.loadedGards);

        //创建道具
        CreatItem(DataManager.instant.loadedItem);

        //创建血包
        CreateBoold();

        //创建小女孩
        CreatCat(DataManager.instant.loadedCat, CatSkinOffSet.DEFAULT_CAT);

        //创建危险标志
        ShowDangerPoints();

        // Danger points and overlap offsets are applied last, after every kind of entity has been
        // created.
        AllOverlapOffset();
    }

    //生成血瓶
    private void CreateBoold()
    {
	    // Spawns only when createBold is set and the cat has not eaten. HpBagPos is read as "x,y",
	    // so "3,5" calls SpawnItemF(3, 5). A non-numeric part makes Convert.ToInt32 throw, and a
	    // string without a comma fails on str[1].
	    if (createBold&&!catEat)
	    {
	        string[] str = Singleton<PlayerModel>.Instance.HpBagPos.Split(',');
	        DataManager.instant.SpawnItemF(Convert.ToInt32(str[0]) , Convert.ToInt32(str[1]));
	    }
    }

    //回溯
    public void Reload()
    {
        // Order matters here: parameters are reset before the scene is rebuilt, the type 407/403
        // check runs on the new units, and only then does play resume at waitOrder.
        ResetParam();
        DeleteAllEntity();
        CreatAllEntity();
        BeginCheckCSM();
        DataManager.instant.ToZeroStep(NewReplayView.Instance.catLabel);
        targetState = ReplayModeState.waitOrder;
    }

    //进入下一步的走法
    bool isOpenTip = false;

    public bool isPause = false;
    /// <summary>
    /// Static, so it survives mode reloads. While true, neither CreateBoold nor a PULL or PUSH
    /// order sets up a new blood item.
    /// </summary>
    static public bool catEat = false;
    public void GoNextStep()
    {
        // While isPause is set, nothing is consumed and no tip is shown.
        if (isPause) return;
        // An empty list with no tip open disables control and asks whether to rewatch or return
        // home. This returns before anything is consumed.
        if (replayOrderList.Count == 0 && !isOpenTip)
        {
            canControl = false;
            isOpenTip = true;
            buyLifeStoneCount = 0;
            NewTipView.Instance.ShowTip(TipType.OkAndCancle, StrUtil.GetText("录像播放结束"),
                                               StrUtil.GetText("录像已经播放结束，是否重新观看?"), () =>
                                               {
                                                   // Rewatch: restores the normal time scale, sets the
                                                   // star level to 3, re-enters replay mode and rearms
                                                   // blood creation with catEat cleared.
                                                   Time.timeScale = 1;
                                                   NewTipView.Instance.CloseUI();
                                                   DataManager.instant.currentStarLevel = 3;
                                                   DataManager.instant.TransformMode(TransformModeType.ToReplayMode);
                                                   createBold = true;
                                                   catEat = false;
                                               }, () =>
                                               {
                                                   Time.timeScale = 1;
                                                   NewTipView.Instance.CloseUI();
                                                   // Return home: restores the time scale, sets
                                                   // PlayerMapID to 0 and switches to home mode.
                                                   Singleton<MapModel>.Instance.PlayerMapID = 0;
                                                   DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
                                               },
                                               StrUtil.GetText("重新观看"), StrUtil.GetText("返回家园")
                                               );
            return;
        }
        // While the cat holds the timer, no entry is consumed, so the pickup move finishes before
        // the recorded orders continue.
        if (replayOrderList.Count > 0 && !m_Cat.GotTimer)
        {
            // A WAITING entry is dropped without producing an order; it still counts as a step.
            if (replayOrderList[0] != (int)PlayerOrder.WAITING)
            {
                // A PULL or PUSH order rearms blood creation unless the cat has already eaten.
                if (replayOrderList[0] == (int)PlayerOrder.PULL || replayOrderList[0] == (int)PlayerOrder.PUSH)
                {
                    if (!catEat)
                    {
                        createBold = true;
                    }
                }
                orders.Add((PlayerOrder)replayOrderList[0]);
            }
            replayOrderList.RemoveAt(0);
            Debug.LogWarning("Step:" + (++this.count));
        }
    }

    int count = 0;
    float waitTime;

    /// <summary>
    /// If any unit has type 407, the first and last units of type 403 found have children 0–2
    /// deactivated and their BoxCollider disabled. With only one 403 unit, csm2 stays null and is
    /// skipped. Each such object needs at least three children, or GetChild throws.
    /// </summary>
    void BeginCheckCSM()
    {
        bool isChange = false;
        Units csm1 = null;
        Units csm2 = null;
        foreach (KeyValuePair<Units, UnitsData> unit in DataManager.instant.currentUnitsData)
        {
            if (unit.Value.type == 407)
                isChange = true;
            if (unit.Value.type == 403)
            {
                if (csm1 == null)
                    csm1 = unit.Key;
                else
                    csm2 = unit.Key;
            }
        }
        if (isChange)
        {
            if (csm1 != null)
            {
                TransformUtilty.SetActive(csm1.transform.GetChild(0), false);
                TransformUtilty.SetActive(csm1.transform.GetChild(1), false);
                TransformUtilty.SetActive(csm1.transform.GetChild(2), false);
                csm1.GetComponent<BoxCollider>().enabled = false;
            }
            if (csm2 != null)
            {
                TransformUtilty.SetActive(csm2.transform.GetChild(0), false);
                TransformUtilty.SetActive(csm2.transform.GetChild(1), false);
                TransformUtilty.SetActive(csm2.transform.GetChild(2), false);
                csm2.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    void OnGUI()
    {
    }
    /// <summary>
    /// Static flag read by CreateBoold. It is set by the rewatch callback and by PULL or PUSH
    /// orders while catEat is false.
    /// </summary>
    public static bool createBold = true;

}
