/*
 * Replays a stored solution as a step-by-step playback mode, driven by an LTStateMachine whose
 * transitions each fire only when the public targetState equals their destination. FSMinit wires
 * the states and transitions, then Update ticks the machine each unpaused frame. Load picks the
 * step list, and waitOrder pops one step at a time into orders via GoNextStep. One round runs
 * catGo, then fastItem, gardAttack, gardGo, gardSkill and slowItem, and returns to waitOrder.
 * Reload rebuilds the scene when a round ends in failReload, and the isAll* fields are per-frame
 * accumulators that are reset to true after every poll.
 */
using UnityEngine;
using FSM;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Desc:教学模式
/// </summary>
public class SolutionMode : ModeBase
{
    /// <summary>
    /// Assigned in Awake, so instant is null until this component has awoken and points to the most
    /// recently awoken instance.
    /// </summary>
    private static SolutionMode m_instant;


    private LTStateMachine fsm;

    private LTState none;
    private LTTransition none_load;

    private LTState load;
    private LTTransition load_waitDecision;
    //失败重载
    private LTTransition waitDecision_load;

    private LTState waitDecision;
    private LTTransition waitDecision_waitOrder;

    private LTState waitOrder;
    private LTTransition waitOrder_catGo;

    private LTState catGo;
    private LTTransition catGo_fastItem;
    private LTTransition catGo_waitOrder;
    private LTTransition catGo_failReload;
    private LTTransition catGo_success;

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
    /// <summary>
    /// Set in catGo.OnEnter when the cat's GotTimer flag is consumed, and cleared in
    /// fastItem.OnEnter. While true, catGo polls only the cat instead of every unit.
    /// </summary>
    public bool GetTcimer = false;//普通获得时钟标记
    private LTTransition success_waitOrder;




    /// <summary>
    /// The only value the transition checks read: a state sets it to request a move, and the
    /// machine follows on a later update once the matching transition's check passes.
    /// </summary>
    public SolutionModeState targetState = SolutionModeState.none;

    /// <summary>
    /// Read only by catGo.OnUpdate, which copies it into targetState once movement has finished.
    /// Apart from ResetParam setting it to none, nothing here assigns it.
    /// </summary>
    public SolutionModeState CatGoFinishTargetState = SolutionModeState.none;//猫完成回调的目标状态



    /// <summary>
    /// Recomputed on each gardAttack entry as the highest level among units that report an attack,
    /// with a floor of 1.
    /// </summary>
    public int attackingGardsMaxLevel = 0;


    private bool isAllGardsNoAttack = true;
    private bool isAllGardsAttackFinish = true;
    private bool isAllGardsGoFinish = true;
    private bool isAllCatGoFinish = true;


    /// <summary>
    /// Zeroed whenever waitOrder exits.
    /// </summary>
    private float waitTime = 0;

    //步骤解析
    public static List<int> solutionList;

    /// <summary>
    /// Makes GoNextStep a no-op while true. Load clears it.
    /// </summary>
    public bool isPause = false;//暂停



    public SolutionMode()
    {

    }

    public static SolutionMode instant
    {
        get { return m_instant; }
    }


    void Awake()
    {
        m_instant = this;
        modeType = ModeType.solutionMode;
    }
    void Start()
    {

    }
    void Update()
    {
        // Runs every frame, even while paused. The flag passed is true only while the requested
        // state is waitOrder or waitDecision.
        commad.ExcuteCommand(targetState == SolutionModeState.waitOrder || targetState == SolutionModeState.waitDecision);

        // pause is separate from isPause: pause freezes the whole machine, while isPause only
        // stops new steps from being queued.
        if (!pause)
        {
            fsm.UpdateCallback(Time.deltaTime);

            if (canControl)
            {
                if (fsm.CurrentState == waitOrder)
                {

                }
                else if (fsm.CurrentState == catGo)//主动猫移动
                {

                }
                else if (fsm.CurrentState == fastItem)
                {

                }
                else if (fsm.CurrentState == gardAttack)
                {

                }
                else if (fsm.CurrentState == gardGo)//主动守卫移动
                {

                }
                else if (fsm.CurrentState == gardSkill)
                {

                }
                else if (fsm.CurrentState == slowItem)
                {

                }
            }
        }


    }

    public override void FSMinit()
    {
        //none
        none = new LTState();
        // The machine starts in none. On its first update, none requests load, which triggers the
        // none-to-load transition.
        none.OnEnter += (state) =>
        {

        };
        none.OnUpdate += (float deltaTime) =>
        {
            if (targetState == SolutionModeState.none)
            {
                targetState = SolutionModeState.load;
            }
        };

        //load
        load = new LTState();
        // Load fills solutionList before BeginCheckCSM hides units, so both happen once per entry
        // into load.
        load.OnEnter += (state) =>
        {
            Load();
            BeginCheckCSM();
        };
        // Signals the loading view that the mode is ready as soon as load is left for
        // waitDecision.
        load.OnExit += (state) =>
        {
            LoadingView.instance.modeLoadFinish = true;
        };

       

        //waitDecision
        waitDecision = new LTState();
        waitDecision.OnEnter += (state) =>
        {
        };

        //waitOrder
        waitOrder = new LTState();
        waitOrder.OnEnter += (state) =>
        {
            
        };
        waitOrder.OnUpdate += (float deltaTime) =>
        {

            // Timer is compared against 0.2 seconds, so a step is pulled only after waitOrder has
            // been active that long. Before then, this state does nothing.
            if (waitOrder.Timer > 0.2f)
            {
                GoNextStep();
                // The state moves on only if a step actually produced an order or the cat holds a
                // timer. With an empty solutionList and no timer, it stays in waitOrder and keeps
                // retrying.
                if (orders.Count != 0 || m_Cat.GotTimer)
                {
                    targetState = SolutionModeState.catGo;
                }
            }
        };
        waitOrder.OnExit += (state) =>
        {
            waitTime = 0;
        };
        
        //catGo
        catGo = new LTState();
        catGo.OnEnter += (state) =>
        {
            if (m_Cat != null)
            {
                // When a timer is pending, this turn only consumes it. Unit data is not advanced
                // and units are not started, so the update branch then polls the cat alone.
                if (m_Cat.GotTimer)
                {
                    m_Cat.GotTimer = false;
                    GetTcimer = true;
                }
                else
                {
                    DataManager.instant.TakeAfterGoCatData();

                    foreach (var item in DataManager.instant.currentUnitsData)
                    {
                        item.Key.CheckMode_CatGoStart();
                        if (item.Key.LevelTag != null)
                        {
                            item.Key.LevelTag.Pos.SetActive(false);
                        }
                        
                    }
                }
            }
        };
        catGo.OnUpdate += p =>
        {
            if (!GetTcimer)
            {
                // Iterates a snapshot of the keys, so changes to currentUnitsData made by the unit
                // calls cannot break the enumeration.
                var keysList = new List<Units>();
                foreach (var item in DataManager.instant.currentUnitsData)
                {
                    keysList.Add(item.Key);
                }

                for (int i = 0, count = keysList.Count; i < count; i++)
                {
                    // The unit call is written before the && so that every unit is updated each
                    // frame even after an earlier one reports unfinished. Example: results true,
                    // false, true give false, and all three units still advance.
                    isAllCatGoFinish = keysList[i].CheckMode_CatGoUpdate() && isAllCatGoFinish;
                }

                if (isAllCatGoFinish)
                {
                    targetState = CatGoFinishTargetState;
                }

                // Reseeded to true so the next frame's AND starts fresh.
                isAllCatGoFinish = true;
            }
            else
            {
                isAllCatGoFinish = m_Cat.CheckMode_CatGoUpdate();

                if (isAllCatGoFinish)
                {
                    targetState = CatGoFinishTargetState;
                }
            }
        };

        //fastItem
        fastItem = new LTState();
        fastItem.OnEnter += (state) =>
        {
            // fastItem is a pass-through: it immediately requests gardAttack and ends the
            // timer-only turn.
            targetState = SolutionModeState.gardAttack;
            GetTcimer = false;
        };
        //gardAttack
        gardAttack = new LTState();
        gardAttack.OnEnter += (state) =>
        {

            DataManager.instant.TakeAfterAttackGardsData();

            isAllGardsNoAttack = true;
            isAllGardsAttackFinish = true;

            // Example: units of level 2 and 3 report an attack and a level 5 unit does not, so the
            // value ends at 3. If none report an attack, it stays 1.
            attackingGardsMaxLevel = 1;

            foreach (var item in DataManager.instant.currentUnitsData)
            {
                var isAllGardsNoAttackOne = item.Key.CheckMode_GardAttackStart();

                isAllGardsNoAttack = isAllGardsNoAttackOne && isAllGardsNoAttack;

                if (!isAllGardsNoAttackOne && attackingGardsMaxLevel < item.Value.level)
                {
                    attackingGardsMaxLevel = item.Value.level;
                }
            }

            // If no unit reports an attack, attacking is skipped and movement starts directly.
            if (isAllGardsNoAttack)
            {
                targetState = SolutionModeState.gardGo;
            }


            isAllGardsNoAttack = true;
        };
        gardAttack.OnUpdate += p =>
        {
            var keysList = new List<Units>();
            foreach (var item in DataManager.instant.currentUnitsData)
            {
                keysList.Add(item.Key);
            }

            for (int i = 0, count = keysList.Count; i < count; i++)
            {
                isAllGardsAttackFinish = keysList[i].CheckMode_GardAttackUpdate() && isAllGardsAttackFinish;
            }

            if (isAllGardsAttackFinish)
            {
                // Once every attacking unit reports finished, the round is sent to failReload.
                targetState = SolutionModeState.failReload;
            }

            isAllGardsAttackFinish = true;
        };

        //gardGo
        gardGo = new LTState();
        gardGo.OnEnter += (state) =>
        {

            DataManager.instant.TakeAfterGoGardsData();

            foreach (var item in DataManager.instant.currentUnitsData)
            {
                item.Key.CheckMode_GardGoStart();
            }
        };
        gardGo.OnUpdate += p =>
        {
            var keysList = new List<Units>();
            foreach (var item in DataManager.instant.currentUnitsData)
            {
                keysList.Add(item.Key);
            }

            for (int i = 0, count = keysList.Count; i < count; i++)
            {
                isAllGardsGoFinish = keysList[i].CheckMode_GardGoUpdate() && isAllGardsGoFinish;
            }

            // The extra check keeps a failReload request already placed in targetState from being
            // overwritten by the move to gardSkill.
            if (isAllGardsGoFinish && targetState != SolutionModeState.failReload)
            {
                targetState = SolutionModeState.gardSkill;
            }

            isAllGardsGoFinish = true;
        };
        gardGo.OnExit += (state) =>
        {

            // Runs on every exit from gardGo, including the exit to failReload.
            ShowDangerPoints();
        };

        //gardSkill
        gardSkill = new LTState();
        gardSkill.OnEnter += (state) =>
        {

            // This local shadows the field of the same name. It ANDs each unit's skill result,
            // with the call placed first so every unit is invoked.
            bool isAllGardsGoFinish = true;

            foreach (var item in DataManager.instant.currentUnitsData)
            {
                isAllGardsGoFinish = item.Key.CheckMode_GardDoSkill() && isAllGardsGoFinish;
            }

            // Only when all units report true does the round advance. Otherwise targetState is
            // left unchanged here.
            if (isAllGardsGoFinish)
            {
                targetState = SolutionModeState.slowItem;

                ShowDangerPoints();
            }
        };

        //slowItem
        slowItem = new LTState();
        slowItem.OnEnter += (state) =>
        {
            // slowItem is a pass-through that closes the round and returns to waitOrder for the
            // next step.
            targetState = SolutionModeState.waitOrder;
        };

        //failReload
        failReload = new LTState();
        failReload.OnEnter += (state) =>
        {
            // Reload sets targetState to waitOrder itself, so this state leaves on the next check.
            Reload();
        };

        success = new LTState();
        success.OnEnter += (state) =>
        {
            // Disabling control stops the per-state branches in Update while the dialog is shown.
            canControl = false;

            NewTipView.Instance.ShowTip(TipType.OkAndCancle, StrUtil.GetText("解法播放结束"),
                StrUtil.GetText("录像已经播放结束，是否重新观看?"),
                () =>
                {
                    // Both dialog callbacks restore normal time scale before switching modes.
                    Time.timeScale = 1;
                    DataManager.instant.TransformMode(TransformModeType.ToWatchResulut);
                },
                () =>
                {
                    Time.timeScale = 1;
                    DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
                    NewEditView.CheckBack = -1;
                    NewEditView.solutionID = -1;
                    Singleton<UIMgr>.Instance.CloseUI(UIPanelName.NewTipView);
                    Singleton<MapModel>.Instance.PlayerMapID = 0;
                }
                , StrUtil.GetText("重新观看"), StrUtil.GetText("返回家园"));
        };

        // Each transition below is a plain equality test on targetState, so any state can be left
        // only toward a destination it has a transition for.
        none_load = new LTTransition(none, load);
        none_load.OnCheck += () => { return targetState == SolutionModeState.load; };
        none.AddTransition(none_load);

        load_waitDecision = new LTTransition(load, waitDecision);
        load_waitDecision.OnCheck += () => { return targetState == SolutionModeState.waitDecision; };
        load.AddTransition(load_waitDecision);

        waitDecision_load = new LTTransition(waitDecision, load);
        waitDecision_load.OnCheck += () => { return targetState == SolutionModeState.load; };
        waitDecision.AddTransition(waitDecision_load);

        waitDecision_waitOrder = new LTTransition(waitDecision, waitOrder);
        waitDecision_waitOrder.OnCheck += () => { return targetState == SolutionModeState.waitOrder; };
        waitDecision.AddTransition(waitDecision_waitOrder);

        waitOrder_catGo = new LTTransition(waitOrder, catGo);
        waitOrder_catGo.OnCheck += () => { return targetState == SolutionModeState.catGo; };
        waitOrder.AddTransition(waitOrder_catGo);

        catGo_fastItem = new LTTransition(catGo, fastItem);
        catGo_fastItem.OnCheck += () => { return targetState == SolutionModeState.fastItem; };
        catGo.AddTransition(catGo_fastItem);

        catGo_waitOrder = new LTTransition(catGo, waitOrder);
        catGo_waitOrder.OnCheck += () => { return targetState == SolutionModeState.waitOrder; };
        catGo.AddTransition(catGo_waitOrder);

        catGo_success = new LTTransition(catGo, success);
        catGo_success.OnCheck += () => { return targetState == SolutionModeState.success; };
        catGo.AddTransition(catGo_success);

        catGo_failReload = new LTTransition(catGo, failReload);
        catGo_failReload.OnCheck += () => { return targetState == SolutionModeState.failReload; };
        catGo.AddTransition(catGo_failReload);

        fastItem_gardAttack = new LTTransition(fastItem, gardAttack);
        fastItem_gardAttack.OnCheck += () => { return targetState == SolutionModeState.gardAttack; };
        fastItem.AddTransition(fastItem_gardAttack);

        gardAttack_gardGo = new LTTransition(gardAttack, gardGo);
        gardAttack_gardGo.OnCheck += () => { return targetState == SolutionModeState.gardGo; };
        gardAttack.AddTransition(gardAttack_gardGo);

        gardAttack_failReload = new LTTransition(gardAttack, failReload);
        gardAttack_failReload.OnCheck += () => { return targetState == SolutionModeState.failReload; };
        gardAttack.AddTransition(gardAttack_failReload);

        gardGo_failReload = new LTTransition(gardGo, failReload);
        gardGo_failReload.OnCheck += () => { return targetState == SolutionModeState.failReload; };
        gardGo.AddTransition(gardGo_failReload);

        gardGo_gardSkill = new LTTransition(gardGo, gardSkill);
        gardGo_gardSkill.OnCheck += () => { return targetState == SolutionModeState.gardSkill; };
        gardGo.AddTransition(gardGo_gardSkill);

        gardSkill_slowItem = new LTTransition(gardSkill, slowItem);
        gardSkill_slowItem.OnCheck += () => { return targetState == SolutionModeState.slowItem; };
        gardSkill.AddTransition(gardSkill_slowItem);

        slowItem_waitOrder = new LTTransition(slowItem, waitOrder);
        slowItem_waitOrder.OnCheck += () => { return targetState == SolutionModeState.waitOrder; };
        slowItem.AddTransition(slowItem_waitOrder);

        failReload_waitOrder = new LTTransition(failReload, waitOrder);
        failReload_waitOrder.OnCheck += () => { return targetState == SolutionModeState.waitOrder; };
        failReload.AddTransition(failReload_waitOrder);

        success_waitOrder = new LTTransition(success, waitOrder);
        success_waitOrder.OnCheck += () => { return targetState == SolutionModeState.success; };
        success.AddTransition(success_waitOrder);



        // none is passed as the initial state, and the remaining states are registered below.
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
        base.ResetParam();
        // Rechecked here as well as in load, so units hidden by BeginCheckCSM are hidden again
        // after a reset.
        BeginCheckCSM();

        canControl = true;

        // Going back to none makes the machine request load again on its next update in none.
        targetState = SolutionModeState.none;

        isAllGardsNoAttack = true;
        isAllGardsAttackFinish = true;
        isAllGardsGoFinish = true;
        isAllCatGoFinish = true;

        CatGoFinishTargetState = SolutionModeState.none;

        instant.commad.ClearCommand();
    }

    public override void Load()
    {
        base.Load();
        isPause = false;

        if (NewSolutionView.FromTo == 1)
        {//Auto
            // FromTo equal to 1 reads the step list from the current layout's defense info. Any
            // other value uses othersStep. ToList copies either source, so GoNextStep's removals
            // never alter it.
            solutionList = Singleton<UserModel>.Instance.GetDefenseInfo(Singleton<MapModel>.Instance.EditEnableLayout).solution.ToList();
		}
        else
        {//收藏&&他人评论里的解法
            solutionList = BattleInterface.othersStep.ToList();
        }
    }

    public override void GetData()
    {
        // The cat's loaded position is overwritten with the door's coordinates before entities are
        // created, so the cat spawns at the door.
        DataManager.instant.loadedCat.x = DataManager.instant.loadedDoor.x;
        DataManager.instant.loadedCat.y = DataManager.instant.loadedDoor.y;

        DeleteAllEntity();

        CreatAllEntity();

        // Once the scene has been rebuilt, the machine can leave load for waitDecision.
        targetState = SolutionModeState.waitDecision;
    }

    public override void DeleteAllEntity()
    {
        base.DeleteAllEntity();
    }

    public override void CreatAllEntity()
    {

        base.CreatAllEntity();

        CreatRail(DataManager.instant.loadedRail);

        CreatRestPoint(DataManager.instant.loadedRestPoint);

        CreatDoor(DataManager.instant.loadedDoor, 0);

        CreatBox(DataManager.instant.loadedBox);

        CreatGards(DataManager.instant.loadedGards, 0);

        CreatItem(DataManager.instant.loadedItem);

        // The cat is created after all other entities, and overlap offsets are applied last, once
        // every entity exists.
        CreatCat(DataManager.instant.loadedCat, CatSkinOffSet.DEFAULT_CAT);

        AllOverlapOffset();
    }

    public void Reload()
    {
        // ResetParam sets targetState to none, but this is overridden to waitOrder at the end, so
        // a reload resumes playback instead of reloading the mode.
        ResetParam();

        DeleteAllEntity();

        CreatAllEntity();

        BeginCheckCSM();

        // The step counter is reset only when the solution view and its CatStep exist.
        if (NewSolutionView.Instance != null && NewSolutionView.Instance.CatStep != null)
        {
            DataManager.instant.ToZeroStep(NewSolutionView.Instance.CatStep);
        }

        targetState = SolutionModeState.waitOrder;
    }

    /// <summary>
    /// Moves the front step code into orders. Example: with the list [3, 1], (PlayerOrder)3 is
    /// added and the list becomes [1]. The call does nothing while paused or when the list is
    /// empty.
    /// </summary>
    public void GoNextStep()
    {
        if (isPause)
        {
            return;
        }
        if (solutionList.Count == 0)
        {
            return;
        }

        orders.Add((PlayerOrder)solutionList[0]);
        solutionList.RemoveAt(0);
    }


    /// <summary>
    /// If any unit has type 407, up to two units of type 403 get their first three children hidden
    /// and their BoxCollider disabled. Each such unit needs at least three children and a
    /// BoxCollider.
    /// </summary>
    private void BeginCheckCSM()
    {

        bool isCSM = false;
        Units cat2 = null;
        Units cat3 = null;
        foreach (var item in DataManager.instant.currentUnitsData)
        {
            if (item.Value.type == 407)
            {
                isCSM = true;
            }

            if (item.Value.type == 403)
            {
                if (cat2 == null)
                {
                    cat2 = item.Key;
                }
                else
                {
                    // The first type-403 unit is kept in cat2. Each later one overwrites cat3, so
                    // with three or more only the first and the last are hidden.
                    cat3 = item.Key;
                }
            }
        }


        if (isCSM)
        {
            if (cat2 != null)
            {
                TransformUtilty.SetActive(cat2.transform.GetChild(0), false);
                TransformUtilty.SetActive(cat2.transform.GetChild(1), false);
                TransformUtilty.SetActive(cat2.transform.GetChild(2), false);
                cat2.GetComponent<BoxCollider>().enabled = false;
            }

            if (cat3 != null)
            {
                TransformUtilty.SetActive(cat3.transform.GetChild(0), false);
                TransformUtilty.SetActive(cat3.transform.GetChild(1), false);
                TransformUtilty.SetActive(cat3.transform.GetChild(2), false);
                cat3.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
}
