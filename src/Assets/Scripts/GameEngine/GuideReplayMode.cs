/*
 * Replays a map's stored solution as a guided demonstration. The state machine built in FSMinit
 * does the work, and Update ticks it each frame unless the mode is paused. Control moves from an
 * idle state into loading, waits about 1.5 seconds while the cat and door play their entrance,
 * then loops: take one stored order, let every unit run its cat-move hooks, and pass through the
 * item and guard rounds before asking for the next order. States never switch directly; they write
 * targetState (or CatGoFinishTargetState for the cat round), and each transition only compares
 * that field with its target. A guard round in which any unit starts an attack ends in failReload,
 * which rebuilds the board; reaching success raises OnAttackSuccess.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideReplayMode : ModeBase
{
    /// <summary>
    /// Set in Awake, so if several instances exist the last one to awake is the one returned by
    /// instant.
    /// </summary>
    static private GuideReplayMode m_instant;

    // 状态机对象声明
    private FSM.LTStateMachine fsm;


    // 状态声明 none轮空 load加载 waitDecision等待决策 waitOrder等待命令 catGo喵喵行动 fastItem快道具回合 gardAttack守卫攻击 gardGo守卫移动 slowItem慢道具回合 success通关成功
    private FSM.LTState none;
    /// <summary>
    /// Each LTTransition links two states, source first and target second in its name, and its
    /// OnCheck is a single comparison of targetState with the target's enum value.
    /// </summary>
    private FSM.LTTransition none_load;
    private FSM.LTState load;
    private FSM.LTTransition load_waitDecision;
    private FSM.LTTransition waitDecision_load;
    private FSM.LTState waitDecision;
    private FSM.LTTransition waitDecision_waitOrder;
    private FSM.LTState waitOrder;
    private FSM.LTTransition waitOrder_catGo;
    private FSM.LTState catGo;
    private FSM.LTTransition catGo_fastItem;
    private FSM.LTTransition catGo_waitOrder;
    private FSM.LTTransition catGo_success;
    private FSM.LTState fastItem;
    private FSM.LTTransition fastItem_gardAttack;
    private FSM.LTState gardAttack;
    private FSM.LTTransition gardAttack_gardGo;
    private FSM.LTTransition gardAttack_failReload;
    private FSM.LTState gardGo;
    private FSM.LTTransition gardGo_slowItem;
    private FSM.LTState slowItem;
    private FSM.LTTransition slowItem_waitOrder;
    private FSM.LTState failReload;
    private FSM.LTTransition failReload_waitOrder;
    private FSM.LTState success;


    // Mode各种变量
    //目标状态
    public GuideReplayModeState targetState;
    //目标状态
    public GuideReplayModeState CatGoFinishTargetState;
    // 攻击时守卫中的最大等级
    public int attackingGardsMaxLevel;

    // 所有守卫没有攻击 默认是真 因为喵喵不确定会在哪个状态终止 （这个参数的用法，在任何状态进来，赋值和计算，再在update里判断是否为真就转跳）
    private bool isAllGardsNoAttack = true;

    // 所有守卫攻击完成 默认是真 因为喵喵不确定会在哪个状态终止 （同上）
    private bool isAllGardsAttackFinish = true;

    // 所有守卫移动完成 默认是真 因为喵喵不确定会在哪个状态终止 （同上）
    private bool isAllGardsGoFinish = true;

    // 所有猫猫移动完成 默认是真 因为是猫猫判断是否移动完成 （同上）
    private bool isAllCatGoFinish = true;

    // 攻击成功消息（这个消息会发给目标状态控制器state_current.cs, 因为这个回放模式结束后转跳到那个状态，是通过当前状态调度管理的，当前状态那边没有直接方向操控回放模式的回调函数，所以要发个消息去）
    public delegate void OnAttackSuccessEvent();
    /// <summary>
    /// Raised from the success state's OnEnter, and only when at least one handler is attached;
    /// with none attached, success does nothing further.
    /// </summary>
    public OnAttackSuccessEvent OnAttackSuccess;

    //回放模式navigation
    List<int> replayOrderList;


    public static GuideReplayMode instant
    {
        get { return m_instant; }
    }

    // Use this for initialization
    void Awake()
    {
        m_instant = this;
        this.modeType = ModeType.guideReplayMode;
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // While paused this component does not tick the state machine, so no state's OnUpdate or
        // transition check runs from here that frame.
        if (pause)
        {
            return;
        }
        // fsm is assigned only in FSMinit, so FSMinit must have run before the first unpaused
        // frame.
        fsm.UpdateCallback(Time.deltaTime);
    }

    // 状态机初始化
    public override void FSMinit()
    {
        // 轮空
        none = new FSM.LTState();
        none.OnEnter += (FSM.IState state) =>
        {


        };

        none.OnUpdate += (float deltaTime) =>
        {
            // While idle with targetState none, every tick requests load, which none_load then
            // follows.
            if (targetState == GuideReplayModeState.none)
            {        
                DebugManager.Log("进入停用状态", DebugManager.DEBUG_TYPE.LOG);
                targetState = GuideReplayModeState.load;
            }
        };


        // 加载
        load = new FSM.LTState();
        load.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入加载状态", DebugManager.DEBUG_TYPE.LOG);
            // Leaving load depends only on targetState becoming waitDecision; in this class,
            // GetData is where that value is written.
            Load();
        };
        
        load.OnExit += (FSM.IState state) =>
        {
            DebugManager.Log("离开加载状态", DebugManager.DEBUG_TYPE.LOG);
            // Set on exit rather than on entry, so the loading view is told only when the move to
            // waitDecision is actually taken.
            LoadingView.instance.modeLoadFinish = true;
        };

        // 等待决策
        // 到时间转状态
        waitDecision = new FSM.LTState();
        waitDecision.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入等待决策状态", DebugManager.DEBUG_TYPE.LOG);
        };

        waitDecision.OnUpdate += (float deltaTime) =>
        {
            // Once the state's Timer passes 1.5 it requests waitOrder; the transition to waitOrder
            // carries the cat and door entrance in its OnTransition.
            if (waitDecision.Timer > 1.5f)
            {
                targetState = GuideReplayModeState.waitOrder;
            }
        };


        // 等待命令
        // 走一步命令列表
        waitOrder = new FSM.LTState();
        waitOrder.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入等待命令状态", DebugManager.DEBUG_TYPE.LOG);
        };

        waitOrder.OnUpdate += (float deltaTime) =>
        {
            // After 0.2 on the state timer it pulls the next stored order; if the stored list and
            // orders are both empty, no target is set and the state keeps polling every tick.
            if (waitOrder.Timer > 0.2f)
            {
                GoNextStep();
                // Tests orders as a whole, so an order already waiting there also sends the replay
                // to catGo even when GoNextStep added nothing.
                if (orders.Count != 0)
                {
                    targetState = GuideReplayModeState.catGo;
                }
            }
        };


        // 喵喵行动
        // 行动
        catGo = new FSM.LTState();
        catGo.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入喵喵行动状态", DebugManager.DEBUG_TYPE.LOG);
            //喵喵移动之前 备份数据
            DataManager.instant.TakeAfterGoCatData();

            // The snapshot is taken before any unit's start hook runs; the update hooks below then
            // poll the units until all report done.
            foreach (var entity in DataManager.instant.currentUnitsData)
            {
                entity.Key.CheckMode_CatGoStart();
            }
        };

        catGo.OnUpdate += (float deltaTime) =>
        {
            // Works on a copy of the keys, so a hook that adds or removes entries of
            // currentUnitsData does not invalidate a live enumeration of the dictionary.
            List<Units> keysList = new List<Units>();
            foreach (var entity in DataManager.instant.currentUnitsData)
            {
                keysList.Add(entity.Key);
            }

            for (int x = 0, n = keysList.Count; x < n; x++)
            {
                if (keysList[x] != null)
                {
                    // The hook call sits to the left of &&, so every unit is ticked each frame
                    // even after one has reported unfinished. Example: results true, false, true
                    // leave the flag false; null keys are skipped.
                    isAllCatGoFinish = keysList[x].CheckMode_CatGoUpdate() && isAllCatGoFinish;
                }
            }

            if (isAllCatGoFinish)
            {
                // The exit comes from CatGoFinishTargetState. catGo has transitions only to
                // fastItem, waitOrder and success, so while that field is none, as ResetParam
                // leaves it, catGo stays put even after every unit finishes.
                targetState = CatGoFinishTargetState;
            }

            // Restores the flag so the next frame's AND starts from true; otherwise one unfinished
            // frame would keep it false for good.
            isAllCatGoFinish = true;

        };


        // 快道具回合
        fastItem = new FSM.LTState();
        fastItem.OnEnter += (FSM.IState state) =>
        {
            // fastItem does no work of its own; on entry it immediately forwards to gardAttack.
            DebugManager.Log("进入快道具回合", DebugManager.DEBUG_TYPE.LOG);
            // 入口选择可以去守卫攻击
            targetState = GuideReplayModeState.gardAttack;
        };


        // 守卫攻击
        // 攻击
        gardAttack = new FSM.LTState();
        gardAttack.OnEnter += (FSM.IState state) =>
        {
            // The guard data snapshot comes before any start hook runs, mirroring the cat round.
            DebugManager.Log("进入守卫攻击状态", DebugManager.DEBUG_TYPE.LOG);
            // 守卫攻击之前 备份数据
            DataManager.instant.TakeAfterAttackGardsData();

            //isAllGardsNoAttack 赋值 根据遍历执行后返回值是否为否。
            isAllGardsNoAttack = true;
            isAllGardsAttackFinish = true;
            // Reset on every entry with a floor of 1, then raised to the level of each unit whose
            // start hook returned false. Example: levels 2 and 3 return false and a level 5 unit
            // returns true, giving 3; if every hook returns true it stays 1.
            attackingGardsMaxLevel = 1; // 每一次状态进入，重置一下 攻击的GardLevel最大值。
            bool checkMode_GardAttackStartReturnValue;
            foreach (var entity in DataManager.instant.currentUnitsData)
            {
                checkMode_GardAttackStartReturnValue = entity.Key.CheckMode_GardAttackStart();
                // A false from any unit's start hook marks the round as one where some guard
                // attacks; the hook is called first so every unit's start still runs.
                isAllGardsNoAttack = checkMode_GardAttackStartReturnValue && isAllGardsNoAttack;
                if (!checkMode_GardAttackStartReturnValue)
                {
                    if (attackingGardsMaxLevel < entity.Value.level)
                    {
                        attackingGardsMaxLevel = entity.Value.level;
                    }
                }
            }
            // When no unit starts an attack, the round goes straight to guard movement.
            if (isAllGardsNoAttack)
            {
                targetState = GuideReplayModeState.gardGo;
            }
            isAllGardsNoAttack = true; // 为了下一次计算该守卫回合，提前还原原始数值

        };

        gardAttack.OnUpdate += (float deltaTime) =>
        {
            List<Units> prevKeysList = new List<Units>();
            foreach (var entity in DataManager.instant.currentUnitsData)
            {
                prevKeysList.Add(entity.Key);
            }
            for (int x = 0, n = prevKeysList.Count; x < n; x++)
            {
                // Same pattern as the cat round: every unit is ticked, and the flag stays true
                // only if all report their attack finished.
                isAllGardsAttackFinish = prevKeysList[x].CheckMode_GardAttackUpdate() && isAllGardsAttackFinish;
            }
            // Once every attack has finished the replay does not continue; it goes to failReload,
            // which rebuilds the board.
            if (isAllGardsAttackFinish)
            {
                // 下一步目标状态失败回滚
                targetState = GuideReplayModeState.failReload;
            }
            isAllGardsAttackFinish = true; // 为了下一次计算该守卫回合，提前还原原始数值

        };


        // 守卫移动
        // 移动
        gardGo = new FSM.LTState();
        gardGo.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入守卫移动状态", DebugManager.DEBUG_TYPE.LOG);
            // 守卫移动之前 备份数据
            DataManager.instant.TakeAfterGoGardsData();


            foreach (var entity in DataManager.instant.currentUnitsData)
            {
                entity.Key.CheckMode_GardGoStart();
            }
        };


        gardGo.OnUpdate += (float deltaTime) =>
        {
            // Anything put into NextLockPoints since the previous swap becomes current. Current
            // entries whose key was not put there again have their objects destroyed first.
            foreach (var toCurrentLockPoint in CurrentLockPoints)
            {
                if (NextLockPoints.ContainsKey(toCurrentLockPoint.Key) == false)
                {
                    Destroy(toCurrentLockPoint.Value);
                }
            }
            // Swapping the two dictionaries and clearing the spare one reuses both instead of
            // allocating a new one each frame.
            var previousLockPoints = CurrentLockPoints;
            CurrentLockPoints = NextLockPoints;
            NextLockPoints = previousLockPoints;
            NextLockPoints.Clear();

            List<Units> prevKeysList = new List<Units>();
            foreach (var entity in DataManager.instant.currentUnitsData)
            {
                prevKeysList.Add(entity.Key);
            }
            for (int x = 0, n = prevKeysList.Count; x < n; x++)
            {
                // Every unit's movement hook is ticked each frame; the round ends only when all
                // return true in the same frame.
                isAllGardsGoFinish = prevKeysList[x].CheckMode_GardGoUpdate() && isAllGardsGoFinish;
            }
            if (isAllGardsGoFinish)
            {
                // slowItem forwards to waitOrder on entry, so finishing movement returns the
                // replay to taking the next order.
                targetState = GuideReplayModeState.slowItem;

            }
            isAllGardsGoFinish = true; // 为了下一次计算该守卫回合，提前还原原始数值
        };


        // 慢道具回合
        slowItem = new FSM.LTState();
        slowItem.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入慢道具状态", DebugManager.DEBUG_TYPE.LOG);
            targetState = GuideReplayModeState.waitOrder;

        };


        // 失败重载
        // 读取备份数据重载
        failReload = new FSM.LTState();
        failReload.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入失败重载状态", DebugManager.DEBUG_TYPE.LOG);
            // Reload ends by writing waitOrder, which failReload_waitOrder then follows.
            Reload();
        };


        // 通关成功
        success = new FSM.LTState();
        success.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入通关成功状态", DebugManager.DEBUG_TYPE.LOG);
            // 委托监控当前状态。转跳到结算菜单。
            if (OnAttackSuccess != null)
            {
                OnAttackSuccess();
            }
        };


        // 声明有向连接线以及推进条件
        none_load = new FSM.LTTransition(none, load);
        none_load.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.load;
        };
        // The remaining transitions follow the same pattern: build, attach a single targetState
        // comparison, register on the source state.
        none.AddTransition(none_load);


        load_waitDecision = new FSM.LTTransition(load, waitDecision);
        load_waitDecision.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.waitDecision;
        };
        load.AddTransition(load_waitDecision);


        // Lets waitDecision fall back to load if targetState is set back to load.
        waitDecision_load = new FSM.LTTransition(waitDecision, load);
        waitDecision_load.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.load;
        };
        waitDecision.AddTransition(waitDecision_load);


        waitDecision_waitOrder = new FSM.LTTransition(waitDecision, waitOrder);
        waitDecision_waitOrder.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.waitOrder;
        };
        // 执行渐现消失
        waitDecision_waitOrder.OnTransition += () =>
        {
            Cat Cat = null;
            Door Door = null;
            foreach (var entity in DataManager.instant.currentUnitsData)
            {
                // The cat is any unit whose type lies strictly between 100 and 200, and the door
                // is type 301; a later match overwrites an earlier one. The & on two bools
                // evaluates both sides and gives the same result as &&.
                if (entity.Value.type > 100 & entity.Value.type < 200)
                {
                    Cat = (Cat)entity.Key;
                }
                else if (entity.Value.type == 301)
                {
                    Door = (Door)entity.Key;
                }
            }
            if (Cat == null)
            {
                // With no cat on the board, the cat-out animation is played and the transition
                // reports false.
                DataManager.instant.PlayCatOutAnim();
                return false;
            }

            // Moves the cat to its stored x and y with OverlapOffset(2, 2), and the door to its
            // own with the cat's OverlapOffset(2, 1). Because of &&, the door's Move is skipped in
            // any call where the cat's Move returns false, and the result is true only when both
            // return true.
            return (
                 Cat.Move(DataManager.instant.currentUnitsData[Cat].x, DataManager.instant.currentUnitsData[Cat].y, Cat.OverlapOffset(2, 2))

                && Door.Move(DataManager.instant.currentUnitsData[Door].x, DataManager.instant.currentUnitsData[Door].y, Cat.OverlapOffset(2, 1))

                   );

        };
        waitDecision.AddTransition(waitDecision_waitOrder);


        waitOrder_catGo = new FSM.LTTransition(waitOrder, catGo);
        waitOrder_catGo.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.catGo;
        };
        waitOrder.AddTransition(waitOrder_catGo);


        catGo_fastItem = new FSM.LTTransition(catGo, fastItem);
        catGo_fastItem.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.fastItem;
        };
        catGo.AddTransition(catGo_fastItem);

        catGo_waitOrder = new FSM.LTTransition(catGo, waitOrder);
        catGo_waitOrder.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.waitOrder;
        };
        catGo.AddTransition(catGo_waitOrder);


        catGo_success = new FSM.LTTransition(catGo, success);
        catGo_success.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.success;
        };
        catGo.AddTransition(catGo_success);


        fastItem_gardAttack = new FSM.LTTransition(fastItem, gardAttack);
        fastItem_gardAttack.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.gardAttack;
        };
        fastItem.AddTransition(fastItem_gardAttack);


        gardAttack_gardGo = new FSM.LTTransition(gardAttack, gardGo);
        gardAttack_gardGo.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.gardGo;
        };
        gardAttack.AddTransition(gardAttack_gardGo);

        gardAttack_failReload = new FSM.LTTransition(gardAttack, failReload);
        gardAttack_failReload.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.failReload;
        };
        gardAttack.AddTransition(gardAttack_failReload);


        gardGo_slowItem = new FSM.LTTransition(gardGo, slowItem);
        gardGo_slowItem.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.slowItem;
        };
        gardGo.AddTransition(gardGo_slowItem);


        slowItem_waitOrder = new FSM.LTTransition(slowItem, waitOrder);
        slowItem_waitOrder.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.waitOrder;
        };
        slowItem.AddTransition(slowItem_waitOrder);


        failReload_waitOrder = new FSM.LTTransition(failReload, waitOrder);
        failReload_waitOrder.OnCheck += () =>
        {
            return targetState == GuideReplayModeState.waitOrder;
        };
        failReload.AddTransition(failReload_waitOrder);


        // 添加各状态节点
        fsm = new FSM.LTStateMachine(none);
        // none is the start state given to the constructor; the states added here are the others
        // the machine knows.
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

    //回放参数初始化
    public override void ResetParam()
    {
        base.ResetParam();

        // With targetState none, the idle state goes back to requesting load; with
        // CatGoFinishTargetState none, catGo has no exit until that field is set again.
        targetState = GuideReplayModeState.none;

        isAllGardsNoAttack = true;

        isAllGardsAttackFinish = true;

        isAllGardsGoFinish = true;

        isAllCatGoFinish = true;

        CatGoFinishTargetState = GuideReplayModeState.none;

    }


    // 加载场景
    public override void Load()
    {
        base.Load();
    }


    // 获取数据
    public override void GetData()
    {

        // Prepares the guide replay map before anything below reads the map's default units.
        Singleton<MapModel>.Instance.InitGuideReplayMap();

        //這邊代碼重複寫放一個cat的初始化點位
        DataManager.instant.loadedCat = new UnitsData();
        List<UnitsData> boxAndDoorMapData = Singleton<TSelfMapMgr>.Instance.GetDefaultUnitList(Singleton<UserModel>.Instance.MapId, DefaultUnitType.BoxAndDoor);
        // Takes the first type-301 entry in the map's box-and-door defaults and uses its x and y
        // as the cat's starting cell.
        UnitsData mapDoor = boxAndDoorMapData.Find(
            delegate (UnitsData t)
            {
                return t.type == 301;
            }
        );
        DataManager.instant.loadedCat.Init(mapDoor.x, mapDoor.y, 2, 101, 1, 0, 0, 0, 601, false);  // 这么设置 最啰嗦 最保险 游戏里时而喵喵panel存起来的宽高不是1 * 1 留着方便以后喵喵宽高参数有变动

        //回放data特殊处理
        replayOrderList = new List<int>();
        // This config list is replaced further down, after the entities are built, so it is not
        // the list GoNextStep consumes.
        replayOrderList = ConfigDataMap.id_mapDic[Singleton<UserModel>.Instance.MapId].defaultSolution;

        DeleteAllEntity();
        CreatAllEntity();
        // Writing waitDecision here is what lets load_waitDecision fire.
        targetState = GuideReplayModeState.waitDecision;

        replayOrderList = new List<int>();
        // The last assignment wins: GoNextStep pops orders from this list.
        replayOrderList = Singleton<TSelfMapMgr>.Instance.GetMapDefaultSolutionList(Singleton<UserModel>.Instance.MapId);

    }
    
    public override void DeleteAllEntity()
    {
        base.DeleteAllEntity();
    }

    //把设置处理好的创建列表转换成具体实体
    public override void CreatAllEntity()
    {
        base.CreatAllEntity();

        // Rails and rest points are created first, then doors, boxes, guards, waiting guards and
        // items; AllOverlapOffset runs after all of these calls.
        CreatRail(DataManager.instant.loadedRail);
        CreatRestPoint(DataManager.instant.loadedRestPoint);
        CreatDoor(DataManager.instant.loadedDoor, 0);
        CreatBox(DataManager.instant.loadedBox);
        CreatGards(DataManager.instant.loadedGards, 0);
        CreatWaitGards(DataManager.instant.loadedWaitGards, 0);
        CreatItem(DataManager.instant.loadedItem);
        AllOverlapOffset();
    }
    //回放Reload
    public void Reload()
    {
        //攻击失败 cat回到初始位置
        ResetParam();
        // ResetParam runs first to clear the flags and targets, then the board is rebuilt and the
        // step label zeroed. targetState is written last so waitOrder overrides the none that
        // ResetParam set.
        DeleteAllEntity();
        CreatAllEntity();
        DataManager.instant.ToZeroStep(ReplayView.instance.StepLabel);
        targetState = GuideReplayModeState.waitOrder;

    }

    //回放模式从自定义序列获取命令
    public void GoNextStep()
    {
        // Moves at most one order per call. Example: list [3, 1] adds (PlayerOrder)3 to orders and
        // leaves [1]; on an empty list nothing changes.
        if (replayOrderList.Count == 0)
        {
            return;
        }
        orders.Add((PlayerOrder)replayOrderList[0]);
        replayOrderList.RemoveAt(0);
    }



}
