/*
 * Runs one attack level as a turn-based state machine. After loading and waiting for a decision,
 * the level loops from waiting for the player's order through cat movement, guard attack, guard
 * movement and guard skills, then back to waiting for orders. State callbacks never switch state
 * themselves: they write targetState, every transition check compares targetState with a value,
 * and the machine advances when Update ticks it. The per-frame callbacks poll every unit in
 * DataManager.instant.currentUnitsData and move on only once all of them report finished. Reload
 * and OnRestartBtnReload rebuild every entity and restart the loop at waiting for orders.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackMode : ModeBase
{
    /// <summary>
    /// Backing field for the instant property. Awake assigns it, so it holds the AttackMode that
    /// woke most recently.
    /// </summary>
    private static AttackMode m_instant;
    public static AttackType1 attackType = AttackType1.PVP;

    // Fields
    private FSM.LTStateMachine fsm;

    // Methods
    #region Instance and members

    public static AttackMode instant
    {
        get
        {
            return AttackMode.m_instant;
        }
    }
    /// <summary>
    /// Accumulators for the per-unit polling loops. Each loop ANDs every unit's result into its
    /// flag and resets the flag to true after checking it, so one unit's false on one frame does
    /// not carry into the next frame.
    /// </summary>
    private bool isAllGardsNoAttack = true, isAllGardsAttackFinish = true, isAllGardsGoFinish = true, isAllCatGoFinish = true;
    private FSM.LTState none, load, waitDecision, waitOrder, catGo, fastItem, gardSkill, gardAttack, gardGo, slowItem, failReload, success, lose;
    private FSM.LTTransition none_load, load_waitDecision, waitDecision_load, waitDecision_waitOrder, waitOrder_catGo, waitOrder_lose, catGo_fastItem, gardGo_gardSkill, catGo_waitOrder, catGo_success, fastItem_gardAttack, gardSkill_slowItem, gardAttack_gardGo, gardAttack_failReload, gardGo_slowItem, gardGo_failReload, slowItem_waitOrder, failReload_waitOrder;
    /// <summary>
    /// The requested next state. Transition checks read it, and Update also reads it to decide what
    /// to pass to the command executor.
    /// </summary>
    public AttackModeState targetState;
    /// <summary>
    /// The state catGo hands off to once every unit has finished its cat-go update. ResetParam sets
    /// it to none, and while it stays none a finished catGo writes none into targetState.
    /// </summary>
    public AttackModeState CatGoFinishTargetState;
    /// <summary>
    /// Highest level among the guards that attack this turn. gardAttack's entry resets it to 1, so
    /// it stays 1 when no guard attacks or every attacker is level 1 or lower.
    /// </summary>
    public int attackingGardsMaxLevel;
    /// <summary>
    /// Set when waitOrder opens the cat-die view. The load state's entry clears it together with
    /// catDied.
    /// </summary>
    public bool isOpenedDieTipView;
    public bool catDied;
    public int buyLifeStoneCount;

    #endregion

    #region Mono function
    /// <summary>
    /// Registers this object as the shared instance and sets its mode type when the component
    /// wakes.
    /// </summary>
    void Awake()
    {
        m_instant = this;
        modeType = ModeType.attackMode;
    }

    void Start()
    {

    }

    void Update()
    {
        // Runs every frame, even while paused. It passes true only while targetState is waitOrder
        // or waitDecision.
        commad.ExcuteCommand(targetState == AttackModeState.waitOrder
            || targetState == AttackModeState.waitDecision);
        // The machine is ticked only when not paused and after FSMinit has created fsm.
        if (!pause && fsm != null)
        {
            fsm.UpdateCallback(Time.deltaTime);

            if (canControl)
            {
                // Input is caught only in the turn-loop states, not during load, waitDecision or
                // failReload.
                if (fsm.CurrentState == waitOrder
                    || fsm.CurrentState == catGo
                    || fsm.CurrentState == fastItem
                    || fsm.CurrentState == gardAttack
                    || fsm.CurrentState == gardGo
                    || fsm.CurrentState == gardSkill
                    || fsm.CurrentState == slowItem)
                {
                    // With a screen width of 1000, the last two arguments come to 1 and 999.
                    CatchOrder(Screen.height, 0.0f, Screen.width * 0.001f, Screen.width * 0.999f);
                }
            }
        }
    }
    #endregion

    #region Overrite virtual function
    /// <summary>
    /// Builds every state and its callbacks, wires the transitions, then creates fsm starting in
    /// none. Call it before Update can tick anything.
    /// </summary>
    public override void FSMinit()
    {
        #region None State
        none = new FSM.LTState();
        none.OnEnter += (FSM.IState state) =>
        {

        };
        none.OnUpdate += (float deltaTime) =>
        {
            // The first update in none requests load, so the level starts loading without any
            // outside trigger.
            if (targetState == AttackModeState.none)
            {
                targetState = AttackModeState.load;
            }
        };
        #endregion

        #region Load State
        load = new FSM.LTState();
        load.OnEnter += (FSM.IState state) =>
        {
            // A new level starts with no cat death recorded and the die view not yet shown.
            Load();
            BeginCheckCSM();
            isOpenedDieTipView = false;
            catDied = false;
            
        };
        load.OnExit += (FSM.IState state) =>
        {  
            // load is left only through load_waitDecision, so this runs when targetState becomes
            // waitDecision, as GetData sets it.
            LoadingView.instance.modeLoadFinish=true;  
            ShowDangerPoints();
        };
        #endregion

        #region WaitDecision State
        waitDecision = new FSM.LTState();
        waitDecision.OnEnter += (FSM.IState state) =>
        {
        };
        #endregion

        #region WaitOrder State
        waitOrder = new FSM.LTState();
        waitOrder.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入等待命令状态",DebugManager.DEBUG_TYPE.LOG);
            // On entering waitOrder outside the guide with no lives left, the cat-die view opens.
            // It opens only if no die, tip, result or give-up view is already open, the result
            // mode is not manual match and the level has not been won. Control is then disabled
            // and queued orders are dropped so none of them run.
            if (!Singleton<GuideModel>.Instance.showGuide && DataManager.instant.currentLife <= 0)
            {
                if (NewCatDieView.Instance == null || (NewCatDieView.Instance != null && !NewCatDieView.Instance.IsOpen))
                {
                    if (NewResultView.reslutMode != ResultMode.ManualMatch)
                    {
                        if ((NewTipView.Instance == null || (NewTipView.Instance != null && !NewTipView.Instance.IsOpen))
                        && !NewResultView.Instance.IsOpen && !NewGiveUpView.Instance.IsOpen && targetState != AttackModeState.success)
                        {
                            catDied = true;
                            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewCatDieView, null, null, true, false);
                            canControl = false;
                            isOpenedDieTipView = true;
                            orders.Clear();
                        }
                    }
                }
            }
        };
        waitOrder.OnUpdate += (float deltaTime) =>
        {
            // A queued order, or a timer the cat picked up, starts the cat's move.
            if (orders.Count != 0 || m_Cat.GotTimer)
            {
                targetState = AttackModeState.catGo;
            }
        };
        #endregion

        #region CatGo State
        catGo = new FSM.LTState();
        catGo.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入喵喵行动状态", DebugManager.DEBUG_TYPE.LOG);

            // Timer branch: cat movement is skipped and the turn goes straight to fastItem. The
            // flag is cleared so the next entry moves the cat normally.
            if (m_Cat.GotTimer)
            {
                targetState = AttackModeState.fastItem;
                m_Cat.GotTimer = false;
            }
            else
            {
                // Takes the data snapshot first, then starts each unit's cat-go phase and hides
                // its level tag.
                DataManager.instant.TakeAfterGoCatData();

                foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
                {
                    pair.Key.CheckMode_CatGoStart();

                    if (pair.Key.LevelTag != null)
                    {
                        pair.Key.LevelTag.Pos.SetActive(false);
                    }
                }
            }
        };
        catGo.OnUpdate += (float deltaTime) =>
        {
            // The keys are copied into a list so that adding or removing dictionary entries inside
            // a unit's update does not break the loop. Changing the dictionary during a foreach
            // over it would throw.
            List<Units> weight = new List<Units>();

            foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
            {
                weight.Add(pair.Key);
            }
            int length = weight.Count;

            for (int i = 0; i < length; ++i)
            {
                if (weight[i] != null)
                {
                    // The unit's call comes before the &&, so every unit is updated even after one
                    // returns false. For example, results true, false, true leave the flag false
                    // with all three units updated.
                    isAllCatGoFinish = weight[i].CheckMode_CatGoUpdate() && isAllCatGoFinish;
                }
            }

            if (isAllCatGoFinish)
            {
                targetState = CatGoFinishTargetState;
            }
            // Reset so the next frame's check starts fresh.
            isAllCatGoFinish = true;
        };
        #endregion

        #region FastItem State
        fastItem = new FSM.LTState();
        fastItem.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入快道具回合", DebugManager.DEBUG_TYPE.LOG);
            // Passes straight through to guard attack.
            targetState = AttackModeState.gardAttack;
        };
        #endregion

        #region GardAttack State
        gardAttack = new FSM.LTState();
        gardAttack.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入守卫攻击状态", DebugManager.DEBUG_TYPE.LOG);
            DataManager.instant.TakeAfterAttackGardsData();
            isAllGardsNoAttack = true;
            isAllGardsAttackFinish = true;
            attackingGardsMaxLevel = 1;
            bool gardIsNoAttack;
            foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
            {
                // The start call returns true when that guard does not attack. For example, if a
                // level-3 guard attacks and a level-5 guard does not, the maximum becomes 3.
                gardIsNoAttack = pair.Key.CheckMode_GardAttackStart();
                isAllGardsNoAttack = gardIsNoAttack && isAllGardsNoAttack;
                if (!gardIsNoAttack && attackingGardsMaxLevel < pair.Value.level)
                {
                    attackingGardsMaxLevel = pair.Value.level;
                }
            }
            // When no guard attacks, the attack phase is skipped and the guards move next.
            if (isAllGardsNoAttack)
            {
                targetState = AttackModeState.gardGo;
            }
            isAllGardsNoAttack = true;
        };
        gardAttack.OnUpdate += (float deltaTime) =>
        {
            List<Units> weight = new List<Units>();
            foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
            {
                weight.Add(pair.Key);
            }
            int length = weight.Count;

            for (int i = 0; i < length; ++i)
            {
                // Each unit is called on every frame before the && with the flag, as in catGo.
                isAllGardsAttackFinish = weight[i].CheckMode_GardAttackUpdate() && isAllGardsAttackFinish;
            }
            if (isAllGardsAttackFinish)
            {
                // Once every unit has finished its attack update, the turn goes to failReload
                // instead of guard movement.
                targetState = AttackModeState.failReload;
            }
            isAllGardsAttackFinish = true;
        };
        #endregion

        #region GardGo State
        gardGo = new FSM.LTState();
        gardGo.OnEnter += (FSM.IState state) =>
        {
            // Takes the data snapshot before each guard's move begins.
            DataManager.instant.TakeAfterGoGardsData();
            foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
            {
                pair.Key.CheckMode_GardGoStart();
            }
        };
        gardGo.OnUpdate += (float deltaTime) =>
        {
            List<Units> weight = new List<Units>();
            foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
            {
                weight.Add(pair.Key);
            }
            int length = weight.Count;

            for (int i = 0; i < length; ++i)
            {
                isAllGardsGoFinish = weight[i].CheckMode_GardGoUpdate() && isAllGardsGoFinish;
            }
            // The failReload test keeps a failReload request made while in this state from being
            // overwritten by gardSkill.
            if (isAllGardsGoFinish && targetState != AttackModeState.failReload)
            {
                targetState = AttackModeState.gardSkill;
            }
            isAllGardsGoFinish = true;
        };
        gardGo.OnExit += (FSM.IState state) =>
        {
            // Danger points are refreshed after guards have moved, whichever state comes next.
            ShowDangerPoints();
        };
        #endregion

        #region GardSkill State
        gardSkill = new FSM.LTState();
        gardSkill.OnEnter += (FSM.IState state) =>
        {
        };
        gardSkill.OnUpdate += (float deltaTime) =>
        {
            bool skillDoFinish = true;
            foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
            {
                // Same AND pattern: every unit gets its skill call on each frame.
                skillDoFinish = pair.Key.CheckMode_GardDoSkill() && skillDoFinish;
            }

            if (skillDoFinish)
            {
                targetState = AttackModeState.slowItem;
                ShowDangerPoints();
            }

        };
        #endregion

        #region SlowItem State
        slowItem = new FSM.LTState();
        slowItem.OnEnter += (FSM.IState state) =>
        {

            // Passes straight through to waitOrder, which closes the turn.
            targetState = AttackModeState.waitOrder;

        };
        #endregion

        #region FailReload State
        failReload = new FSM.LTState();
        failReload.OnEnter += (FSM.IState state) =>
        {
            // When Reload runs, it sets targetState to waitOrder, which failReload_waitOrder
            // checks to return to the turn start.
            Reload();
        };
        #endregion

        #region Success State
        success = new FSM.LTState();
        success.OnEnter += (FSM.IState state) =>
        {
            // Requests the battle result with an empty completion callback.
            Singleton<PlayerModel>.Instance.RequestBattleResult(null,
                delegate() {
                });
        };
        #endregion

        #region Transitions
        none_load = new FSM.LTTransition(none, load);
        none_load.OnCheck += () =>
        {
            return targetState == AttackModeState.load;
        };
        none.AddTransition(none_load);

        load_waitDecision = new FSM.LTTransition(load, waitDecision);
        load_waitDecision.OnCheck += () =>
        {
            return targetState == AttackModeState.waitDecision;
        };
        load.AddTransition(load_waitDecision);

        waitDecision_load = new FSM.LTTransition(waitDecision, load);
        waitDecision_load.OnCheck += () =>
        {
            return targetState == AttackModeState.load;
        };
        waitDecision.AddTransition(waitDecision_load);
        waitDecision_waitOrder = new FSM.LTTransition(waitDecision, waitOrder);
        waitDecision_waitOrder.OnCheck += () =>
        {
            return targetState == AttackModeState.waitOrder;
        };
        // Moves the cat, then the door, to their stored grid positions with overlap offsets.
        // Because of &&, the door's Move is not called on a frame where the cat's Move returns
        // false, and the result is true only when both report finished.
        waitDecision_waitOrder.OnTransition += () =>
        {
            bool catMoveFinish, doorMoveFinish;
            catMoveFinish = m_Cat.Move(DataManager.instant.currentUnitsData[m_Cat].x,
                DataManager.instant.currentUnitsData[m_Cat].y, m_Cat.OverlapOffset(2, 2));
            doorMoveFinish = catMoveFinish && m_Door.Move(DataManager.instant.currentUnitsData[m_Door].x,
                DataManager.instant.currentUnitsData[m_Door].y, m_Cat.OverlapOffset(2, 1));
            return catMoveFinish && doorMoveFinish;
        };
        waitDecision.AddTransition(waitDecision_waitOrder);

        waitOrder_catGo = new FSM.LTTransition(waitOrder, catGo);
        waitOrder_catGo.OnCheck += () =>
        {
            return targetState == AttackModeState.catGo;
        };
        waitOrder.AddTransition(waitOrder_catGo);
        waitOrder_lose = new FSM.LTTransition(waitOrder, catGo);
        waitOrder_lose.OnCheck += () =>
        {
            return targetState == AttackModeState.lose;
        };
        waitOrder.AddTransition(waitOrder_catGo);

        catGo_fastItem = new FSM.LTTransition(catGo, fastItem);
        catGo_fastItem.OnCheck += () =>
        {
            return targetState == AttackModeState.fastItem;
        };
        catGo.AddTransition(catGo_fastItem);
        catGo_success = new FSM.LTTransition(catGo, success);
        catGo_success.OnCheck += () =>
        {
            return targetState == AttackModeState.success;
        };
        catGo.AddTransition(catGo_success);
        catGo_waitOrder = new FSM.LTTransition(catGo, waitOrder);
        catGo_waitOrder.OnCheck += () =>
        {
            return targetState == AttackModeState.waitOrder;
        };
        catGo.AddTransition(catGo_waitOrder);
        catGo_success = new FSM.LTTransition(catGo, success);
        catGo_success.OnCheck += () =>
        {
            return targetState == AttackModeState.success;
        };
        catGo.AddTransition(catGo_success);

        fastItem_gardAttack = new FSM.LTTransition(fastItem, gardAttack);
        fastItem_gardAttack.OnCheck += () =>
        {
            return targetState == AttackModeState.gardAttack;
        };
        fastItem.AddTransition(fastItem_gardAttack);

        gardAttack_gardGo = new FSM.LTTransition(gardAttack, gardGo);
        gardAttack_gardGo.OnCheck += () =>
        {
            return targetState == AttackModeState.gardGo;
        };
        gardAttack.AddTransition(gardAttack_gardGo);
        gardAttack_failReload = new FSM.LTTransition(gardAttack, failReload);
        gardAttack_failReload.OnCheck += () =>
        {
            return targetState == AttackModeState.failReload;
        };
        gardAttack.AddTransition(gardAttack_failReload);

        gardGo_gardSkill = new FSM.LTTransition(gardGo, gardSkill);
        gardGo_gardSkill.OnCheck += () =>
        {
            return targetState == AttackModeState.gardSkill;
        };
        gardGo.AddTransition(gardGo_gardSkill);
        gardGo_failReload = new FSM.LTTransition(gardGo, failReload);
        gardGo_failReload.OnCheck += () =>
        {
            return targetState == AttackModeState.failReload;
        };
        gardGo.AddTransition(gardGo_failReload);
        gardSkill_slowItem = new FSM.LTTransition(gardSkill, slowItem);
        gardSkill_slowItem.OnCheck += () =>
        {
            return targetState == AttackModeState.slowItem;
        };
        gardSkill.AddTransition(gardSkill_slowItem);
        slowItem_waitOrder = new FSM.LTTransition(slowItem, waitOrder);
        slowItem_waitOrder.OnCheck += () =>
        {
            return targetState == AttackModeState.waitOrder;
        };
        slowItem.AddTransition(slowItem_waitOrder);

        failReload_waitOrder = new FSM.LTTransition(failReload, waitOrder);
        failReload_waitOrder.OnCheck += () =>
        {
            return targetState == AttackModeState.waitOrder;
        };
        failReload.AddTransition(failReload_waitOrder);

        #endregion

        #region Finalization
        // The machine begins in none. The remaining states are registered after it.
        fsm = new FSM.LTStateMachine(none);
        fsm.AddState(load);
        fsm.AddState(waitDecision);
        fsm.AddState(waitOrder);
        fsm.AddState(catGo);
        fsm.AddState(fastItem);
        fsm.AddState(gardAttack);
        fsm.AddState(gardGo);
        fsm.AddState(slowItem);
        fsm.AddState(failReload);
        #endregion
    }

    /// <summary>
    /// Clears the turn flags and the catGo handoff state, puts targetState back at none, and zeroes
    /// the step counter shown on the attacking view's label.
    /// </summary>
    public override void ResetParam()
    {
        base.ResetParam();
        targetState = AttackModeState.none;
        isAllGardsNoAttack = true;
        isAllGardsAttackFinish = true;
        isAllGardsGoFinish = true;
        isAllCatGoFinish = true;
        CatGoFinishTargetState = AttackModeState.none;

         DataManager.instant.ToZeroStep(NewAttackingView.Instance.Label_Steps);
      
    }

    public override void Load()
    {
        base.Load();
    }

    /// <summary>
    /// A zero vector is treated as "no position": it is logged and skipped. Otherwise the item
    /// spawns at truncated coordinates, so (3.7, 2.2) becomes cell (3, 2), and only while IsEat is
    /// false.
    /// </summary>
    public void CreateBloodBag(Vector2 pos)
    {
        if (pos == Vector2.zero)
        {
            Debug.Log("血包位置异常");
            return;
        }
        if (!Singleton<PlayerModel>.Instance.IsEat)
            DataManager.instant.SpawnItemF((int)pos.x, (int)pos.y);
    }

    /// <summary>
    /// Finds the first unit whose type is 301 and sets its animator's integer targetState to 2.
    /// </summary>
    public void BeginBattle()
    {
        Entity main = null;
        foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
        {
            if (pair.Value.type == 301)
            {
                main = pair.Key;
                break;
            }
        }
        main.MainModelAnimator.SetInteger("targetState", 2);
    }

    /// <summary>
    /// Rebuilds all entities and requests waitDecision. The archived blood-bag position is also
    /// stored in LocalBloodBag, so later reloads respawn the bag at the same spot.
    /// </summary>
    public override void GetData()
    {
        DeleteAllEntity();
        CreatAllEntity();
        targetState = AttackModeState.waitDecision;

        Singleton<PlayerModel>.Instance.LocalBloodBag = Singleton<PlayerModel>.Instance.GetArchivesBloodBagPos();
        CreateBloodBag(Singleton<PlayerModel>.Instance.GetArchivesBloodBagPos());
    }

    public override void DeleteAllEntity()
    {
        base.DeleteAllEntity();
    }

    /// <summary>
    /// Creates the level's entities in a fixed order, then computes overlap offsets once everything
    /// is placed. The cat is not created here: Reload and OnRestartBtnReload create it separately.
    /// In the guide, the battle is continued once and neddShowCat is cleared so this does not
    /// repeat.
    /// </summary>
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

        if (Singleton<GuideModel>.Instance.showGuide && Singleton<GuideModel>.Instance.neddShowCat && NewAttackingView.Instance.IsOpen)
        {
            NewAttackingView.Instance.OnContinueBattle();
            Singleton<GuideModel>.Instance.neddShowCat = false;
        }
    }

    /// <summary>
    /// Does nothing unless the machine is in waitOrder or failReload. ResetParam runs first, so
    /// targetState is briefly none. Overlap offsets are recomputed after the cat and blood bag
    /// exist, and the final targetState of waitOrder resumes the turn loop.
    /// </summary>
    public void Reload()
    {
        if (fsm.CurrentState != waitOrder && fsm.CurrentState != failReload)
        {
            return;
        }
        ResetParam();
        DeleteAllEntity();
        CreatAllEntity();
        CreatCat(DataManager.instant.loadedCat, CatSkinOffSet.DEFAULT_CAT);
        CreateBloodBag(Singleton<PlayerModel>.Instance.LocalBloodBag);
        AllOverlapOffset();
        BeginCheckCSM();

        targetState = AttackModeState.waitOrder;
        ShowDangerPoints();
    }

    /// <summary>
    /// Same state guard and rebuild as Reload. It additionally notifies the first unit with type
    /// strictly between 100 and 200, cast to Cat, before the entities are deleted. It also reloads
    /// the player map, runs BeginCheckCSM before spawning the blood bag, and zeroes the step
    /// counter again after the rebuild.
    /// </summary>
    public void OnRestartBtnReload()
    {
        if (fsm.CurrentState != waitOrder && fsm.CurrentState != failReload)
        {
            return;
        }

        foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
        {
            if (pair.Value.type > 100 && pair.Value.type < 200)
            {
                Cat cat = pair.Key as Cat;
                cat.AttackMode_OnRestartBtnDie();
                break;
            }
        }
        Singleton<MapModel>.Instance.ReLoadPlayerMap();

        ResetParam();
        DeleteAllEntity();
        CreatAllEntity();
        CreatCat(DataManager.instant.loadedCat, CatSkinOffSet.DEFAULT_CAT);
        BeginCheckCSM();
        CreateBloodBag(Singleton<PlayerModel>.Instance.LocalBloodBag);
        AllOverlapOffset();
        DataManager.instant.ToZeroStep(NewAttackingView.Instance.Label_Steps);
        targetState = AttackModeState.waitOrder;
        ShowDangerPoints();
    }

    /// <summary>
    /// Runs only if some unit has type 407. In that case it hides the first three children and
    /// disables the BoxCollider of up to two units with type 403. SMF keeps the first match and SMS
    /// keeps the latest, so with 403 units A, B and C, A and C are hidden and B is untouched.
    /// </summary>
    public void BeginCheckCSM()
    {
        bool needCSM = false;
        Units SMF = null;
        Units SMS = null;
        foreach (KeyValuePair<Units,UnitsData> pair in DataManager.instant.currentUnitsData)
        {
            if (pair.Value.type == 407)
            {
                needCSM = true;
                break;
            }
        }

        if (needCSM)
        {
            foreach(KeyValuePair<Units,UnitsData> pair in DataManager.instant.currentUnitsData)
            {
                if (pair.Value.type == 403)
                {
                    if (SMF == null)
                    {
                        SMF = pair.Key;
                    }
                    else
                    {
                        SMS = pair.Key;
                    }
                }
            }

            if (SMF != null)
            {
                TransformUtilty.SetActive(SMF.transform.GetChild(0), false);
                TransformUtilty.SetActive(SMF.transform.GetChild(1), false);
                TransformUtilty.SetActive(SMF.transform.GetChild(2), false);
                SMF.GetComponent<BoxCollider>().enabled = false;
            }

            if (SMS != null)
            {
                TransformUtilty.SetActive(SMS.transform.GetChild(0), false);
                TransformUtilty.SetActive(SMS.transform.GetChild(1), false);
                TransformUtilty.SetActive(SMS.transform.GetChild(2), false);
                SMS.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
    #endregion
}
