/*
 * Runs one guided attack tutorial round as a finite state machine. Unity calls Update once per
 * frame, and while the mode is not paused Update advances the machine and reads player orders
 * during the turn states. Every state callback only writes the shared targetState field, and each
 * transition's OnCheck compares targetState with its destination, so any state change is caused by
 * assigning targetState. A normal turn goes waitOrder, catGo, fastItem, gardAttack, then either
 * gardGo, slowItem and back to waitOrder, or failReload, which rebuilds the board and returns to
 * waitOrder. FSMinit must run before Update ticks the machine, because it is the only place fsm is
 * built.
 */
using System.Collections.Generic;
using UnityEngine;
using FSM;
public class GuideAttackMode : ModeBase
{
    /// <summary>
    /// Callback type raised on entering the success state, but only while the guide model's
    /// showGuide is true.
    /// </summary>
    public delegate void OnAttackSuccessEvent();

    // 静态属性时
    private static GuideAttackMode m_instant;

    // 状态机
    private FSM.LTStateMachine fsm;

    // 节点声明
    private FSM.LTState none;// 空状态
    private FSM.LTState load;// 加载状态
    private FSM.LTState waitDecision;// 等待决策状态
    private FSM.LTState waitOrder;// 等待命令状态
    private FSM.LTState catGo;// 喵喵行动
    private FSM.LTState fastItem;// 快道具
    private FSM.LTState gardAttack;// 守卫攻击
    private FSM.LTState gardGo;// 守卫行动
    private FSM.LTState slowItem;// 慢道具
    private FSM.LTState success;// 成功
    private FSM.LTState failReload;// 失败重载

    // 转换条件声明
    private FSM.LTTransition none_load;
    private FSM.LTTransition load_waitDecision;
    private FSM.LTTransition waitDecision_waitOrder;
    private FSM.LTTransition waitDecision_load;
    private FSM.LTTransition waitOrder_catGo;
    private FSM.LTTransition catGo_fastItem;
    private FSM.LTTransition catGo_waitOrder;
    private FSM.LTTransition catGo_success;
    private FSM.LTTransition fastItem_gardAttack;
    private FSM.LTTransition gardAttack_gardGo;
    private FSM.LTTransition gardAttack_failReload;
    private FSM.LTTransition gardGo_slowItem;
    private FSM.LTTransition slowItem_waitOrder;
    private FSM.LTTransition failReload_waitOrder;

    /// <summary>
    /// Shared driver of every transition: callbacks write it and each OnCheck compares it with its
    /// own destination. A value that no outgoing transition of the current state checks for leaves
    /// the machine where it is.
    /// </summary>
    public GuideAttackModeState targetState;

    /// <summary>
    /// State that catGo moves to once every unit reports its cat move finished. ResetParam sets it
    /// to none, and none of catGo's transitions check for none.
    /// </summary>
    public GuideAttackModeState CatGoFinishTargetState;

    public OnAttackSuccessEvent OnAttackSuccess;

    //一个临时bool量，用于判断所有gard的攻击是否都结束了
    private bool isAllGardsNoAttack = true;
    private bool isAllGardsAttackFinish = true;
    private bool isAllGardsGoFinish = true;
    private bool isAllCatGoFinish = true;

    // 属性
    public static GuideAttackMode instant
    {
        get
        {
            return m_instant;
        }
    }

    /// <summary>
    /// Registers this object as the static instance and tags the mode type before any other setup
    /// uses them.
    /// </summary>
    void Awake()
    {
        m_instant = this;
        modeType = ModeType.guideAttackMode;
    }

    void Start()
    {
    }

    void Update()
    {
        if (!pause)
        {
            fsm.UpdateCallback(Time.deltaTime);
            if (canControl)
            {
                // Player input is read only in the turn states from waitOrder through slowItem, so
                // orders cannot be queued while the round loads, waits on a decision, reloads or
                // succeeds.
                if (fsm.CurrentState == waitOrder || fsm.CurrentState == catGo || fsm.CurrentState == fastItem || fsm.CurrentState == gardAttack || fsm.CurrentState == gardGo || fsm.CurrentState == slowItem)
                {
                    // Passes the screen height and width, with two zeros, as the bounds for
                    // catching player input.
                    CatchOrder(Screen.height, 0, 0, Screen.width);
                }
            }
        }
    }

    /// <summary>
    /// Builds every state and transition and then the machine. The transitions read targetState, so
    /// a state can only be left after some callback or data step has written the matching value.
    /// </summary>
    public override void FSMinit()
    {
        none = new FSM.LTState();
        none.OnEnter += delegate (FSM.IState state)
        {
        };
        none.OnUpdate += delegate (float deltaTime)
        {
            // After ResetParam targetState is none, so the idle state moves it to load. On the
            // next check the none_load transition fires, and load's OnEnter calls Load.
            if (targetState == GuideAttackModeState.none)
            {
                DebugManager.Log("进入停用状态", DebugManager.DEBUG_TYPE.LOG);
                targetState = GuideAttackModeState.load;
            }
        };

        load = new FSM.LTState();
        load.OnEnter += delegate (FSM.IState state)
        {
            DebugManager.Log("进入加载状态", DebugManager.DEBUG_TYPE.LOG);

            Load();
        };
        load.OnExit += delegate (FSM.IState state)
        {
            DebugManager.Log("离开加载状态", DebugManager.DEBUG_TYPE.LOG);
            // Raises the loading view's finished flag and shows the danger points when the load
            // state is left. This runs once per load and not on later reloads.
            LoadingView.instance.modeLoadFinish = true;
            
            //显示危险区域
            ShowDangerPoints();

        };

        //====================
        waitDecision = new FSM.LTState();
        waitDecision.OnEnter += delegate (FSM.IState state)
        {
            DebugManager.Log("进入等待决策状态", DebugManager.DEBUG_TYPE.LOG);
        };
        //====================
        waitOrder = new FSM.LTState();
        waitOrder.OnEnter += delegate (FSM.IState state)
        {
            DebugManager.Log("进入等待命令状态", DebugManager.DEBUG_TYPE.LOG);
            
            // 开启更新箭头动画
            if(Singleton<GuideModel>.Instance.curStep == 1 && GuideAttackView.instance != null)
            {
                // The first unit whose type lies strictly between 100 and 200 picks one arrow from
                // its grid cell. Because of the break, at most that one unit is checked; a cell
                // not in the list shows no arrow.
                foreach (KeyValuePair<Units, UnitsData> u in DataManager.instant.currentUnitsData)
                {
                    if (u.Value.type > 100 && u.Value.type < 200)
                    {
                        if (u.Value.x == 10 && u.Value.y == 12)
                        {
                            GuideAttackView.instance.LBArrow.SetActive(true);
                        }
                        else if (u.Value.x == 8 && u.Value.y == 12)
                        {
                            GuideAttackView.instance.RBArrow.SetActive(true);
                        }
                        else if (u.Value.x == 8 && u.Value.y == 10)
                        {
                            GuideAttackView.instance.RTArrow.SetActive(true);
                        }
                        else if (u.Value.x == 10 && u.Value.y == 10)
                        {
                            GuideAttackView.instance.RBArrow.SetActive(true);
                        }
                        else if (u.Value.x == 10 && u.Value.y == 8)
                        {
                            GuideAttackView.instance.RTArrow.SetActive(true);
                        }
                        else if (u.Value.x == 12 && u.Value.y == 8)
                        {
                            GuideAttackView.instance.LTArrow.SetActive(true);
                        }
                        break;
                    }
                }
            }
        };
        // Each frame this finds the Cat among the units, keeping the last match, and starts the
        // cat phase once an order is queued or the cat has picked up a timer.
        waitOrder.OnUpdate += delegate (float deltaTime)
        {
            //可以使用 快道具
            // 检查当前是否存在命令
            Cat cat = null;
            foreach (KeyValuePair<Units, UnitsData> u in DataManager.instant.currentUnitsData)
            {
                if (u.Key is Cat)
                {
                    cat = u.Key as Cat;
                }
            }
            if (cat == null)
            {
                DebugManager.Log("没有找到喵喵！", DebugManager.DEBUG_TYPE.ERROR);
            }
            if(orders.Count != 0 || cat.GotTimer)
            {
                targetState = GuideAttackModeState.catGo;
            }
        };
        waitOrder.OnExit += delegate (FSM.IState state)
        {
            // 关闭更新箭头动画
            if (Singleton<GuideModel>.Instance.curStep == 1)
            {
                GuideAttackView.instance.LBArrow.SetActive(false);
                GuideAttackView.instance.LTArrow.SetActive(false);
                GuideAttackView.instance.RBArrow.SetActive(false);
                GuideAttackView.instance.RTArrow.SetActive(false);
            }
        };

        //====================
        catGo = new FSM.LTState();
        catGo.OnEnter += delegate (FSM.IState state)
        {
            DebugManager.Log("进入喵喵行动状态", DebugManager.DEBUG_TYPE.LOG);

            //检查是否尝试使用快速道具
            Cat cat = null;
            foreach (KeyValuePair<Units, UnitsData> u in DataManager.instant.currentUnitsData)
            {
                if (u.Key is Cat)
                {
                    cat = u.Key as Cat;
                }
            }
            if (cat == null)
            {
                DebugManager.Log("没有找到喵喵！", DebugManager.DEBUG_TYPE.ERROR);
            }
            // A held timer skips the cat's own move. The flag is cleared and the turn goes
            // straight to the fast-item and guard phases. The return keeps TakeAfterGoCatData and
            // the move animations from running on that turn.
            if (cat.GotTimer)
            {
                targetState = GuideAttackModeState.fastItem;
                cat.GotTimer = false;
                return;
            }

            // Moves the data to the post-move positions first, then starts each unit's move
            // animation.
            DataManager.instant.TakeAfterGoCatData();

            // 开启猫猫的移动动画状态
            foreach (KeyValuePair<Units, UnitsData> u in DataManager.instant.currentUnitsData)
            {
                u.Key.CheckMode_CatGoStart();
            }
        };
        catGo.OnUpdate += delegate (float deltaTime)
        {
            // Takes a snapshot of the unit keys into a list before the update calls run; null
            // entries are skipped below.
            List<Units> allKey = new List<Units>();
            foreach (KeyValuePair<Units, UnitsData> u in DataManager.instant.currentUnitsData)
            {
                allKey.Add(u.Key);
            }
            // 检查猫猫的移动动画状态是否结束，可能要更新死亡动画等等
            int units_cnt = allKey.Count;
            for (int i = 0; i < units_cnt; ++i)
            {
                if (allKey[i] != null)
                {
                    // The unit's update call is placed before the && so that every unit keeps
                    // animating even after an earlier unit has reported false.
                    isAllCatGoFinish = (allKey[i].CheckMode_CatGoUpdate()) && isAllCatGoFinish;
                }
            }

            // 检查 猫猫移动 做完后检查所有单位状态
            if (isAllCatGoFinish == true)
            {
                // Leaving catGo depends on CatGoFinishTargetState being set to waitOrder, success
                // or fastItem, the only values catGo's transitions check for.
                targetState = CatGoFinishTargetState;
            }

            isAllCatGoFinish = true;
        };

        //====================
        fastItem = new FSM.LTState();
        fastItem.OnEnter += delegate (FSM.IState state)
        {
            DebugManager.Log("进入快道具回合", DebugManager.DEBUG_TYPE.LOG);

            // The fast-item phase does no work of its own here and hands off to the guard attack
            // on entry.
            targetState = GuideAttackModeState.gardAttack;
        };

        //====================
        gardAttack = new FSM.LTState();
        gardAttack.OnEnter += delegate (FSM.IState state)
        {
            DebugManager.Log("进入守卫攻击状态", DebugManager.DEBUG_TYPE.LOG);
            //织梦完成可以移动的状态
            DataManager.instant.TakeAfterAttackGardsData();

            // 开启守卫的攻击动画
            isAllGardsNoAttack = true;
            isAllGardsAttackFinish = true;
            foreach (KeyValuePair<Units, UnitsData> u in DataManager.instant.currentUnitsData)
            {
                // Every unit's attack start is called, since the call comes before the &&. The
                // flag stays true only when every unit returns true, and then the attack phase is
                // skipped and the guards move at once.
                isAllGardsNoAttack = u.Key.CheckMode_GardAttackStart() && isAllGardsNoAttack;

            }

            //如果没有守卫开始攻击
            if (isAllGardsNoAttack == true)
            {
                targetState = GuideAttackModeState.gardGo;
            }
            isAllGardsNoAttack = true;
        };
        gardAttack.OnUpdate += delegate (float deltaTime)
        {
            // 检查守卫的攻击动画状态，可能要更新死亡动画等等
            List<Units> allKey = new List<Units>();
            foreach (KeyValuePair<Units, UnitsData> u in DataManager.instant.currentUnitsData)
            {
                allKey.Add(u.Key);
            }
            int units_cnt = allKey.Count;
            for (int i = 0; i < units_cnt; ++i)
            {
                // Same all-units AND as in catGo, without the null check. A guard attack that
                // finishes always leads to failReload, so any attack ends the attempt.
                isAllGardsAttackFinish = (allKey[i].CheckMode_GardAttackUpdate()) && isAllGardsAttackFinish;
            }

            // 在守卫攻击动画完成后，检查所有单位状态
            if(isAllGardsAttackFinish == true)
            {
                targetState = GuideAttackModeState.failReload;
            }

            isAllGardsAttackFinish = true;
        };

        //====================
        gardGo = new FSM.LTState();
        gardGo.OnEnter += delegate (FSM.IState state)
        {
            DebugManager.Log("进入守卫移动状态", DebugManager.DEBUG_TYPE.LOG);
            //织梦完成可以移动的状态
            DataManager.instant.TakeAfterGoGardsData();
            // 开启守卫的移动动画状态
            foreach (KeyValuePair<Units, UnitsData> u in DataManager.instant.currentUnitsData)
            {
                u.Key.CheckMode_GardGoStart();
            }
        };
        gardGo.OnUpdate += delegate (float deltaTime)
        {
            // 检查守卫的移动动画状态是否结束，可能要更新死亡动画等等
            List<Units> allKey = new List<Units>();
            foreach (KeyValuePair<Units, UnitsData> u in DataManager.instant.currentUnitsData)
            {
                allKey.Add(u.Key);
            }
            int units_cnt = allKey.Count;
            for (int i = 0; i < units_cnt; ++i)
            {
                // Once every unit finishes its guard move, the turn moves on to slowItem.
                isAllGardsGoFinish = (allKey[i].CheckMode_GardGoUpdate()) && isAllGardsGoFinish;
            }

            if (isAllGardsGoFinish == true) 
            {
                targetState = GuideAttackModeState.slowItem;
            }

            isAllGardsGoFinish = true;
        };
        gardGo.OnExit += delegate (FSM.IState state)
        {
            // 当守卫完成移动后，显示危险区域
            ShowDangerPoints();
        };

        //====================
        slowItem = new FSM.LTState();
        slowItem.OnEnter += delegate (FSM.IState state)
        {
            DebugManager.Log("进入慢道具状态", DebugManager.DEBUG_TYPE.LOG);

            // The slow-item phase does no work here either and returns control to the player.
            targetState = GuideAttackModeState.waitOrder;
        };

        //====================
        failReload = new FSM.LTState();
        failReload.OnEnter += delegate (FSM.IState state)
        {
            DebugManager.Log("进入失败重载状态", DebugManager.DEBUG_TYPE.LOG);
            // ResetParam sets targetState back to none, so the assignment of waitOrder below must
            // come after it. The entities are rebuilt, the cat is recreated from loadedCat with
            // the default skin, and overlap offsets are applied before the danger points are
            // redrawn.
            ResetParam();
            DeleteAllEntity();
            CreatAllEntity();
            CreatCat(DataManager.instant.loadedCat, CatSkinOffSet.DEFAULT_CAT);
            AllOverlapOffset();
            targetState = GuideAttackModeState.waitOrder;

            ShowDangerPoints();
        };

        //====================
        success = new FSM.LTState();
        success.OnEnter += delegate (FSM.IState state)
        {
            // While showGuide is true the round reports success through the OnAttackSuccess
            // callback, and a missing handler is only logged. Otherwise the guide view is told to
            // move on to the next guide.
            if (Singleton<GuideModel>.Instance.showGuide)
            {
                if (OnAttackSuccess != null)
                {
                    OnAttackSuccess();
                }
                else
                {
                    Debug.LogWarning("[引导][Warn] 在引导模式下，但是 OnAttackSuccess 为空！", this);
                }
            }
            else
            {
                GuideAttackView.instance.EnterNextGuide();
            }
        };


        //=============================

        none_load = new FSM.LTTransition(none, load);
        none_load.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.load;
        };
        none.AddTransition(none_load);

        load_waitDecision = new FSM.LTTransition(load, waitDecision);
        load_waitDecision.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.waitDecision;
        };
        load.AddTransition(load_waitDecision);

        waitDecision_load = new FSM.LTTransition(waitDecision, load);
        waitDecision_load.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.load;
        };
        waitDecision.AddTransition(waitDecision_load);

        waitDecision_waitOrder = new FSM.LTTransition(waitDecision, waitOrder);
        waitDecision_waitOrder.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.waitOrder;
        };
        // When the round leaves waitDecision for waitOrder, this places the cat and the door on
        // their current cells with overlap offsets of (2,2) and (2,1). It returns false when no
        // cat unit is found.
        waitDecision_waitOrder.OnTransition += delegate ()
        {
            // 指向打开门的猫咪
            Cat turnCat = null;
            Door openDoor = null;
            foreach (KeyValuePair<Units, UnitsData> u in DataManager.instant.currentUnitsData)
            {
                // Units whose type is strictly between 100 and 200 are cast to Cat, and type 301
                // to Door. If there are several matches, the last one wins.
                if(u.Value.type > 100 & u.Value.type < 200)
                {
                    turnCat = (Cat)u.Key;
                }
                else if(u.Value.type == 301)
                {
                    openDoor = (Door)u.Key;
                }
            }
            if(turnCat == null)
            {
                return false;
            }
            return turnCat.Move(DataManager.instant.currentUnitsData[turnCat].x,DataManager.instant.currentUnitsData[turnCat].y, turnCat.OverlapOffset(2,2)) && openDoor.Move(DataManager.instant.currentUnitsData[openDoor].x, DataManager.instant.currentUnitsData[openDoor].y, turnCat.OverlapOffset(2, 1));
        };
        waitDecision.AddTransition(waitDecision_waitOrder);

        waitOrder_catGo = new FSM.LTTransition(waitOrder, catGo);
        waitOrder_catGo.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.catGo;
        };
        waitOrder.AddTransition(waitOrder_catGo);

        catGo_fastItem = new FSM.LTTransition(catGo, fastItem);
        catGo_fastItem.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.fastItem;
        };
        catGo.AddTransition(catGo_fastItem);

        catGo_waitOrder = new FSM.LTTransition(catGo, waitOrder);
        catGo_waitOrder.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.waitOrder;
        };
        catGo.AddTransition(catGo_waitOrder);

        catGo_success = new FSM.LTTransition(catGo, success);
        catGo_success.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.success;
        };
        catGo.AddTransition(catGo_success);

        fastItem_gardAttack = new FSM.LTTransition(fastItem, gardAttack);
        fastItem_gardAttack.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.gardAttack;
        };
        fastItem.AddTransition(fastItem_gardAttack);

        gardAttack_gardGo = new FSM.LTTransition(gardAttack, gardGo);
        gardAttack_gardGo.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.gardGo;
        };
        gardAttack.AddTransition(gardAttack_gardGo);

        gardAttack_failReload = new FSM.LTTransition(gardAttack, failReload);
        gardAttack_failReload.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.failReload;
        };
        gardAttack.AddTransition(gardAttack_failReload);

        gardGo_slowItem = new FSM.LTTransition(gardGo, slowItem);
        gardGo_slowItem.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.slowItem;
        };
        gardGo.AddTransition(gardGo_slowItem);

        slowItem_waitOrder = new FSM.LTTransition(slowItem, waitOrder);
        slowItem_waitOrder.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.waitOrder;
        };
        slowItem.AddTransition(slowItem_waitOrder);

        failReload_waitOrder = new FSM.LTTransition(failReload, waitOrder);
        failReload_waitOrder.OnCheck += delegate ()
        {
            return targetState == GuideAttackModeState.waitOrder;
        };
        failReload.AddTransition(failReload_waitOrder);


        // The machine starts in none; the other states are registered with it here.
        fsm = new LTStateMachine(none);
        fsm.AddState(load);
        fsm.AddState(waitOrder);
        fsm.AddState(catGo);
        fsm.AddState(fastItem);
        fsm.AddState(gardAttack);
        fsm.AddState(gardGo);
        fsm.AddState(slowItem);
        fsm.AddState(failReload);
    }

    /// <summary>
    /// Sets targetState to none, which sends the idle state back toward load. It also clears the
    /// per-phase flags and the post-move target, so the next cycle starts clean.
    /// </summary>
    public override void ResetParam()
    {
        base.ResetParam();
        targetState = GuideAttackModeState.none;
        //FSM用到的临时变量
        isAllGardsNoAttack = true;
        isAllGardsAttackFinish = true;
        isAllGardsGoFinish = true;
        isAllCatGoFinish = true;

        CatGoFinishTargetState = GuideAttackModeState.none;
    }

    public override void Load()
    {
        base.Load();
    }

    // 设置地图和动态物体
    public override void GetData()
    {
        // 调用MapModel加载指定地图，生成动态获得动态物体的数据
        // 记录初始动态物体数据
        // --------------- 重开记录 ---------------
        List<BattleLayoutInfo> infoList = Singleton<GuideModel>.Instance.getGuideLayoutInfoList(DataManager.instant.guideLoadedMapId);
        Singleton<MapModel>.Instance.InitGuideMap(DataManager.instant.guideLoadedMapId, infoList, 1, 601);

        DataManager.instant.loadedCat = new UnitsData();

        List<UnitsData> datas = Singleton<TSelfMapMgr>.Instance.GetDefaultUnitList(DataManager.instant.guideLoadedMapId, DefaultUnitType.BoxAndDoor);
        UnitsData doorData = datas.Find((UnitsData t) => { return t.type == 301; });
        // The cat starts on the door's cell; the door's coordinates are the only values here taken
        // from the map.
        DataManager.instant.loadedCat.Init(doorData.x, doorData.y, 2, 101, 1, 0, 0, 0, 601, false);

        DeleteAllEntity();
        CreatAllEntity();
        targetState = GuideAttackModeState.waitDecision;
    }

    public override void DeleteAllEntity()
    {
        base.DeleteAllEntity();
    }

    // 在数据加载好后，生成数据对应的物理对象
    public override void CreatAllEntity()
    {
        base.CreatAllEntity();
        CreatRail(DataManager.instant.loadedRail);
        CreatRestPoint(DataManager.instant.loadedRestPoint);
        CreatDoor(DataManager.instant.loadedDoor, 0);
        CreatBox(DataManager.instant.loadedBox);
        CreatGards(DataManager.instant.loadedGards, 0);
        CreatItem(DataManager.instant.loadedItem);
        AllOverlapOffset();
    }

}
