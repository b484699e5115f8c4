/*
 * Runs the level check as a turn-based state machine: each turn the cat moves on player orders,
 * then guards attack, move and use skills, and the board resets on failure or the result is saved
 * on success. FSMinit builds states whose callbacks only write targetState, and each transition
 * fires when targetState equals the state it leads to, so targetState is the one signal that
 * steers the whole flow. Update ticks the machine every unpaused frame. GetData, CreatAllEntity,
 * the failReload state and OnRestartBtnReload rebuild units from DataManager, and the per-state
 * loops drive each unit through its CheckMode_* hooks.
 */
using UnityEngine;
using System.Collections.Generic;

using FSM;

public class CheckMode : ModeBase
{
	/// <summary>
	/// Set in Awake, so instant is null until this component has awoken, and a second CheckMode
	/// overwrites it.
	/// </summary>
	private static CheckMode m_instant = null;
	public static bool IsChange = false;

	public delegate void OnAttackSuccessEvent();

	public static CheckMode instant 
	{
		get
		{
			return m_instant;
		}
	}
	/// <summary>
	/// The isAll* flags collect results across all units within one frame; each is reset to true
	/// after it is read so the next frame starts fresh.
	/// </summary>
	private bool isAllGardsNoAttack = true;
	private bool isAllGardsAttackFinish = true;
    private bool isAllGardsGoFinish = true;
	
	public bool isAllCatGoFinish = true;

    private LTStateMachine fsm;

    private LTState none;
    private LTTransition none_load;

    private LTState load;
    private LTTransition load_waitDecision;
    private LTTransition waitDecision_load;

    private LTState waitOrder;
    private LTTransition waitOrder_catGo;

    private LTState waitDecision;
    private LTTransition waitDecision_waitOrder;

    private LTState catGo;
    private LTTransition catGo_fastItem;
    private LTTransition catGo_waitOrder;
    private LTTransition catGo_success;

    private LTState fastItem;
    private LTTransition fastItem_gardAttack;

    private LTState gardSkill;
    private LTTransition gardGo_gardSkill;

    private LTState gardAttack;
    private LTTransition gardAttack_gardGo;
    private LTTransition gardAttack_failReload;

    private LTState gardGo;
    private LTTransition gardSkill_slowItem;
    private LTTransition gardGo_failReload;

    private LTState slowItem;
    private LTTransition slowItem_waitOrder;

    private LTState failReload;
    private LTTransition failReload_waitOrder;

    private LTState success;

	public CheckModeState targetState;
	public bool isClicked = false;//玩家点击过喵喵后，才能开始走
	
	/// <summary>
	/// catGo copies this into targetState once every unit has finished moving; while it is none, no
	/// transition out of catGo matches and the machine stays in catGo.
	/// </summary>
	public CheckModeState CatGoFinishTargetState = CheckModeState.none;

	public OnAttackSuccessEvent OnAttackSuccess;
	public bool catSpawnFlag;

	void Awake()
	{
		m_instant = this;
		modeType = ModeType.checkMode;
	}
	void Start () 
	{
		
	}

	void Update()
	{
		// Runs every frame, even while paused; the argument is true only while the target state is
		// waitOrder or waitDecision.
		commad.ExcuteCommand(targetState == CheckModeState.waitOrder || targetState == CheckModeState.waitDecision);
		if (!pause)
		{
			fsm.UpdateCallback(Time.deltaTime);
			if (canControl)
			{
				// Player input is read only in the turn-cycle states, never during load,
				// waitDecision or success.
				if (fsm.CurrentState == waitOrder || fsm.CurrentState == catGo || fsm.CurrentState == fastItem
					|| fsm.CurrentState == gardAttack || fsm.CurrentState == gardGo || fsm.CurrentState == gardSkill
					|| fsm.CurrentState == slowItem)
				{
					// Reads input over the full screen height, trimmed by a tenth of a percent of
					// the width on each side.
					CatchOrder(Screen.height, 0f, Screen.width * 0.001f, Screen.width * 0.999f);
				}
			}
		}
	}

	public override void FSMinit () 
	{
		#region none状态
        none = new LTState();
        none.OnEnter += (IState state) =>
        {
        };
        none.OnUpdate += (float deltaTime) =>
        {
            // Running this once the machine starts moves it straight to load through none_load.
            if (targetState == CheckModeState.none)
            {
                DebugManager.Log("进入停用状态",DebugManager.DEBUG_TYPE.LOG);
                targetState = CheckModeState.load;
            }
        };
		#endregion
		#region load状态
        load = new LTState();
        load.OnEnter += (IState state) =>
        {
            DebugManager.Log("进入加载状态", DebugManager.DEBUG_TYPE.LOG);

			// Cleared on every load, so each pause, level reload or return home starts with no
			// click and no cat spawn recorded.
			isClicked = false;//暂停 重载关卡 回主页
			catSpawnFlag = false;

            // Load runs before BeginCheckCSM so the door units handled there already exist in
            // currentUnitsData.
            Load();
            BeginCheckCSM();

        };
        load.OnExit += (IState state) =>
        {
            DebugManager.Log("离开加载状态", DebugManager.DEBUG_TYPE.LOG);
               // Leaving load tells the loading view the mode has finished loading and draws the
               // danger points for the new layout.
               LoadingView.instance.modeLoadFinish = true;

            ShowDangerPoints();
        };
		#endregion
		#region waitDecision状态
        waitDecision = new LTState();
        waitDecision.OnEnter += (IState state) =>
        {
        };
		#endregion
		#region waitOrder状态
        waitOrder = new LTState();
        waitOrder.OnEnter += (IState state) =>
        {
        };
        waitOrder.OnUpdate += (float deltaTime) =>
        {
			// If several Cat keys exist, the last one in enumeration order is used.
			Cat cat = null;
			foreach (var unit in DataManager.instant.currentUnitsData)
			{				
				if(unit.Key is Cat)
				{
					cat = unit.Key as Cat;
				}
			}
			// Neither CreatAllEntity nor failReload creates a cat, so the first waitOrder frame
			// after them spawns it here; the next frame finds it and can start the turn.
			if(cat == null)
			{
                CreatCat(DataManager.instant.loadedCat, CatSkinOffSet.DEFAULT_CAT);
                AllOverlapOffset();
			}
			else{
            // A turn starts when an order is queued or when the cat holds a timer, even with no
            // order.
            if (orders.Count != 0 || cat.GotTimer)
            {
                targetState = CheckModeState.catGo;
            }
			}
        };
		#endregion
		#region catGo状态
        catGo = new LTState();
        catGo.OnEnter += (IState state) =>
        {
            DebugManager.Log("进入喵喵行动状态", DebugManager.DEBUG_TYPE.LOG);
			
			Cat cat = null;
			foreach(var item in DataManager.instant.currentUnitsData)
			{
				// The ?? keeps the first Cat found, unlike waitOrder, which keeps the last.
				cat = cat ?? item.Key as Cat;
			}
			if(cat == null)
			{
				DebugManager.Log("没有找到喵喵！", DebugManager.DEBUG_TYPE.ERROR);
				return;
			}
			// With a timer the cat's walk is skipped: the turn jumps to fastItem and the flag is
			// cleared so the next turn walks again.
			if(cat.GotTimer)
			{
				//按正常走了两步进入快道具回合
                targetState = CheckModeState.fastItem;
				cat.GotTimer = false;
				return;
			}
            else
            {
                // Cat data for the step is taken before any unit starts moving, and every unit,
                // not only the cat, gets the start hook.
                DataManager.instant.TakeAfterGoCatData();
				foreach(KeyValuePair<Units, UnitsData> dict in DataManager.instant.currentUnitsData)
				{
					dict.Key.CheckMode_CatGoStart();
				}
            }
        };
        catGo.OnUpdate += (float deltaTime) =>
        {
			// Keys are copied to a list first, because a Dictionary throws if it changes during a
			// foreach, and the unit hooks run here could change it.
			List<Units> recordKeys = new List<Units>();
			foreach(KeyValuePair<Units, UnitsData> dict in DataManager.instant.currentUnitsData)
			{
				recordKeys.Add(dict.Key);
			}
            for(int i=0; i<recordKeys.Count; i++)
            {
				if(recordKeys[i] != null)
					isAllCatGoFinish = recordKeys[i].CheckMode_CatGoUpdate() && isAllCatGoFinish;
            }

			if (isAllCatGoFinish)
			{
                targetState = CatGoFinishTargetState;
			}
			isAllCatGoFinish = true;
        };
		#endregion
		#region fastItem状态
        fastItem = new LTState();
        fastItem.OnEnter += (IState state) =>
        {
            DebugManager.Log("进入快道具回合", DebugManager.DEBUG_TYPE.LOG);
            // fastItem does no work of its own and passes straight on to gardAttack.
            targetState = CheckModeState.gardAttack;
        };
		#endregion
		#region gardAttack状态
        gardAttack = new LTState();
        gardAttack.OnEnter += (IState state) =>
        {
            DebugManager.Log("进入守卫攻击状态", DebugManager.DEBUG_TYPE.LOG);
            
			DataManager.instant.TakeAfterAttackGardsData();

            isAllGardsNoAttack = true;
            isAllGardsAttackFinish = true;
			foreach(KeyValuePair<Units, UnitsData> dict in DataManager.instant.currentUnitsData)
			{
                // Each unit reports whether it starts no attack; only when every unit returns true
                // does the turn skip the attack phase and go to gardGo.
                isAllGardsNoAttack = dict.Key.CheckMode_GardAttackStart() && isAllGardsNoAttack;
			}
			if (isAllGardsNoAttack)
			{
				targetState = CheckModeState.gardGo;
			}
			isAllGardsNoAttack = true;
        };
        gardAttack.OnUpdate += (float deltaTime) =>
        {
			List<Units> recordKeys = new List<Units>();
			foreach(KeyValuePair<Units, UnitsData> dict in DataManager.instant.currentUnitsData)
			{
				recordKeys.Add(dict.Key);
			}
            for(int i=0; i<recordKeys.Count; i++)
            {
                // Here no null check is made, unlike catGo, and when all units report their attack
                // finished the turn goes to failReload.
                isAllGardsAttackFinish = recordKeys[i].CheckMode_GardAttackUpdate() && isAllGardsAttackFinish;
            }

			if (isAllGardsAttackFinish)
			{
				targetState = CheckModeState.failReload;
			}
			isAllGardsAttackFinish = true;
        };
		#endregion
		#region gardGo状态
        gardGo = new LTState();
        gardGo.OnEnter += (IState state) =>
        {
            DebugManager.Log("进入守卫移动状态", DebugManager.DEBUG_TYPE.LOG);
			
			DataManager.instant.TakeAfterGoGardsData();
			foreach(KeyValuePair<Units, UnitsData> dict in DataManager.instant.currentUnitsData)
			{
				dict.Key.CheckMode_GardGoStart();
			}
        };
        gardGo.OnUpdate += (float deltaTime) =>
        {
            List<Units> recordKeys = new List<Units>();

            foreach (KeyValuePair<Units, UnitsData> dict in DataManager.instant.currentUnitsData)
            {
                recordKeys.Add(dict.Key);
            }

            for (int i = 0; i < recordKeys.Count; i++)
            {
                isAllGardsGoFinish = recordKeys[i].CheckMode_GardGoUpdate() && isAllGardsGoFinish;
            }

            // The failReload check keeps a failure already set in targetState, such as one raised
            // by a unit's update hook, from being overwritten with gardSkill.
            if (isAllGardsGoFinish && targetState != CheckModeState.failReload)
            {
                targetState = CheckModeState.gardSkill;
            }
            isAllGardsGoFinish = true;
        };
        gardGo.OnExit += (IState state) =>
        {
            // Danger points are redrawn after the guards have moved, whichever state follows.
            ShowDangerPoints();
        };
		#endregion
        #region gardSkill状态
        gardSkill = new LTState();
        gardSkill.OnEnter += (IState state) =>
        {
            DebugManager.Log("进入守卫技能状态", DebugManager.DEBUG_TYPE.LOG);
			
        };
        gardSkill.OnUpdate += (float deltaTime) =>
        {
			// Local, so unlike the other flags it needs no reset; every unit must return true
			// before the turn moves on.
			bool isAllSkillRed = true;
            
			foreach(KeyValuePair<Units, UnitsData> dict in DataManager.instant.currentUnitsData)
			{
				isAllSkillRed = dict.Key.CheckMode_GardDoSkill() && isAllSkillRed;
			}
            if (isAllSkillRed)
            {
                targetState = CheckModeState.slowItem;
                // Danger points are drawn again once every guard has used its skill.
                ShowDangerPoints();
            }
        };
        #endregion
		#region slowItem状态
        slowItem = new LTState();
        slowItem.OnEnter += (IState state) =>
        {
            DebugManager.Log("进入慢道具状态", DebugManager.DEBUG_TYPE.LOG);
            // slowItem does no work of its own and returns straight to waitOrder, closing the
            // turn.
            targetState = CheckModeState.waitOrder;
        };
		#endregion
		#region failReload状态
        failReload = new LTState();
        failReload.OnEnter += (IState state) =>
        {
            DebugManager.Log("进入失败重载状态", DebugManager.DEBUG_TYPE.LOG);

            // ResetParam sets targetState to none, so the waitOrder assignment below must come
            // after it or the machine would have no transition to take.
            ResetParam();

            DeleteAllEntity();
            CreatAllEntity();
            // The step counter is reset to zero through the view's cat step value.
            DataManager.instant.ToZeroStep(NewCheckView.Instance.Cat_step);

            targetState = CheckModeState.waitOrder;

            BeginCheckCSM();

            ShowDangerPoints();

            
        };
		#endregion
		#region success状态
        success = new LTState();
        success.OnEnter += (IState state) =>
        {
			// Queued orders are cleared first so none run while the result is handled.
			commad.ClearCommand();

            DebugManager.Log("进入检验成功状态", DebugManager.DEBUG_TYPE.LOG);

            DebugManager.Log("新的布局已经上传到服务器！！！！", DebugManager.DEBUG_TYPE.LOG);
			// In guide mode the OnAttackSuccess handler takes the place of saving and leaving the
			// level.
			if(Singleton<GuideModel>.Instance.showGuide){
                if (OnAttackSuccess != null)
                {
                    OnAttackSuccess();
                }
                else
                {
                    Debug.LogWarning("[引导][Warn] 在引导模式下，但是 OnAttackSuccess 为空！", this);
                }

                EditMode.alreadyDrag = false;
            }
            else{
                if (NewMapEdittView.editmapreturn)
                {
                    if (NewMapEdittView.subMode == NewMapEditMode.Map)
                    {
                        // Map edits save this turn's action record into the level-up layout and
                        // send it with id 1; the mode change home and clearing editmapreturn wait
                        // for the server's reply callback.
                        Singleton<MapModel>.Instance.SaveLevelUp(instant.thisTurnActionRecord);
                        Singleton<MapModel>.Instance.LevelUpLayout.id = 1;
                        Singleton<NetMsgControl>.Instance.RequestSaveMap(Singleton<MapModel>.Instance.LevelUpLayout, () =>
                        {
                            DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
                            NewMapEdittView.editmapreturn = false;
                            Singleton<UserModel>.Instance.OnRetEnableLayout(1);
                        });
                    }
                    else if (NewMapEdittView.subMode == NewMapEditMode.LevelUp)
                    {
                        // The save is handed to the reward panel as its callback, so it runs only
                        // when that panel invokes it, after it is shown.
                        NewGetLevelUpReward.Instance.Rg(() =>
                        {
                            Singleton<MapModel>.Instance.SaveLevelUp(instant.thisTurnActionRecord);
                            Singleton<NetMsgControl>.Instance.RequestFinishAdvanceMap(Singleton<MapModel>.Instance.LevelUpLayout, () =>
                            {
                                DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
                                NewMapEdittView.editmapreturn = false;
                                Singleton<UserModel>.Instance.OnRetEnableLayout(1);
                            });
                        });
                        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LevelUpReward);

                    }
                }
                else
                    NewCheckView.Instance.ReturnHome(DataManager.instant.homeLocalData.LocalEnabledEditNum == 0 ? 1 :
                      DataManager.instant.homeLocalData.LocalEnabledEditNum, true);
                EditMode.alreadyDrag = false;
            }
        };
		#endregion

		// 关键字：CSM
		#region Transitions

		none_load = new LTTransition(none, load);
        // Every transition follows the same rule: it fires when targetState equals the state it
        // leads to.
        none_load.OnCheck += () =>
        {
            return targetState == CheckModeState.load;
        };
        none.AddTransition(none_load);

        waitDecision_waitOrder = new LTTransition(waitDecision, waitOrder);
        waitDecision_waitOrder.OnCheck += () =>
        {
            return targetState == CheckModeState.waitOrder;
        };
        // Places the cat and the door at the x and y held in their data, with overlap offsets
        // taken from the cat. Units whose type is strictly between 100 and 200 are cast to Cat and
        // type 301 to Door. It returns false if no cat is found; otherwise && makes the door move
        // only when the cat's Move returned true.
        waitDecision_waitOrder.OnTransition += () =>
        {
			Cat cat = null;
            Door door = null;
			foreach(KeyValuePair<Units, UnitsData> dict in DataManager.instant.currentUnitsData)
			{
				// The single & evaluates both comparisons; for bools the result matches &&.
				if(dict.Value.type>100 & dict.Value.type < 200)
				{
					cat = (Cat)dict.Key;
                }else if(dict.Value.type == 301)
                {
                    door = (Door)dict.Key;
                }
			}
			if(cat == null)
			{
				return false;
			}
			return cat.Move(DataManager.instant.currentUnitsData[cat].x,DataManager.instant.currentUnitsData[cat].y,cat.OverlapOffset(2,2)) 
            && door.Move(DataManager.instant.currentUnitsData[door].x, DataManager.instant.currentUnitsData[door].y, cat.OverlapOffset(2,1)); 
        };//至此，所有的实体都会按照数据data创建好，并且排布好

        waitDecision.AddTransition(waitDecision_waitOrder);

        load_waitDecision = new LTTransition(load, waitDecision);
        load_waitDecision.OnCheck += () =>
        {
            return targetState == CheckModeState.waitDecision;
        };
        load.AddTransition(load_waitDecision);

        waitOrder_catGo = new LTTransition(waitOrder, catGo);
        waitOrder_catGo.OnCheck += () =>
        {
            return targetState == CheckModeState.catGo;
        };
        waitOrder.AddTransition(waitOrder_catGo);

        catGo_fastItem = new LTTransition(catGo, fastItem);
        catGo_fastItem.OnCheck += () =>
        {
            return targetState == CheckModeState.fastItem;
        };
        catGo.AddTransition(catGo_fastItem);

        catGo_waitOrder = new LTTransition(catGo, waitOrder);
        catGo_waitOrder.OnCheck += () =>
        {
            return targetState == CheckModeState.waitOrder;
        };
        catGo.AddTransition(catGo_waitOrder);

        // Only catGo leads to success, so a win is recognised when CatGoFinishTargetState is
        // success at the end of the cat's move.
        catGo_success = new LTTransition(catGo, success);
        catGo_success.OnCheck += () =>
        {
            return targetState == CheckModeState.success;
        };
        catGo.AddTransition(catGo_success);

        fastItem_gardAttack = new LTTransition(fastItem, gardAttack);
        fastItem_gardAttack.OnCheck += () =>
        {
            return targetState == CheckModeState.gardAttack;
        };
        fastItem.AddTransition(fastItem_gardAttack);

        gardAttack_gardGo = new LTTransition(gardAttack, gardGo);
        gardAttack_gardGo.OnCheck += () =>
        {
            return targetState == CheckModeState.gardGo;
        };
        gardAttack.AddTransition(gardAttack_gardGo);

        gardAttack_failReload = new LTTransition(gardAttack, failReload);
        gardAttack_failReload.OnCheck += () =>
        {
            return targetState == CheckModeState.failReload;
        };
        gardAttack.AddTransition(gardAttack_failReload);

        gardGo_gardSkill = new LTTransition(gardGo, gardSkill);
        gardGo_gardSkill.OnCheck += () =>
        {
            return targetState == CheckModeState.gardSkill;
        };
        gardGo.AddTransition(gardGo_gardSkill);

        gardGo_failReload = new LTTransition(gardGo, failReload);
        gardGo_failReload.OnCheck += () =>
        {
            return targetState == CheckModeState.failReload;
        };
        gardGo.AddTransition(gardGo_failReload);

        gardSkill_slowItem = new LTTransition(gardSkill, slowItem);
        gardSkill_slowItem.OnCheck += () =>
        {
            return targetState == CheckModeState.slowItem;
        };
        gardSkill.AddTransition(gardSkill_slowItem);

        slowItem_waitOrder = new LTTransition(slowItem, waitOrder);
        slowItem_waitOrder.OnCheck += () =>
        {
            return targetState == CheckModeState.waitOrder;
        };
        slowItem.AddTransition(slowItem_waitOrder);

        failReload_waitOrder = new LTTransition(failReload, waitOrder);
        failReload_waitOrder.OnCheck += () =>
        {
            return targetState == CheckModeState.waitOrder;
        };
        failReload.AddTransition(failReload_waitOrder);

		// 为运行添加更多状态
        fsm = new LTStateMachine(none);
        fsm.AddState(load);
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
	/// Puts every turn flag back to true and both target states back to none, on top of the base
	/// reset.
	/// </summary>
	public override void ResetParam () 
	{
		base.ResetParam();

        targetState = CheckModeState.none;
		isAllGardsNoAttack = true;
		isAllGardsAttackFinish = true;
        isAllGardsGoFinish = true;
		isAllCatGoFinish = true;
		
        CatGoFinishTargetState = CheckModeState.none;
	}
	
    public override void Load()//在装载关卡之前最好重置一系列的参数
    {
        base.Load();
    }

	/// <summary>
	/// Picks the layout source in order: opened from Cultivate, then returning from map edit, else
	/// the saved layout. Then it rebuilds the units and sets waitDecision, which moves the machine
	/// from load to waitDecision.
	/// </summary>
	public override void GetData () 
	{
        if (Singleton<CultivateModel>.Instance.openFrom == CheckViewOpenFrom.Cultivate)
            Singleton<MapModel>.Instance.InitChangeLayout();
        else if (NewMapEdittView.editmapreturn)
            Singleton<MapModel>.Instance.InitLevelUpLayout();
        else
            Singleton<MapModel>.Instance.InitSavedLayout();

        DataManager.instant.InitBattleCatInfo();

		DeleteAllEntity();
		CreatAllEntity();

		targetState = CheckModeState.waitDecision;
	}

	public override void DeleteAllEntity () 
	{
		base.DeleteAllEntity();
	}

	public override void CreatAllEntity () 
	{
		// Units are created in a fixed order and overlap offsets are applied last, once every unit
		// exists; the cat is not created here.
		base.CreatAllEntity();
        if (Singleton<CultivateModel>.Instance.openFrom == CheckViewOpenFrom.Cultivate)
        {
            // When opened from Cultivate, the guard change runs before the guards are created
            // below.
            Singleton<CultivateModel>.Instance.changeGards();
        }

		CreatRail(DataManager.instant.loadedRail);
        CreatRestPoint(DataManager.instant.loadedRestPoint);
		CreatDoor(DataManager.instant.loadedDoor,0);
		CreatBox(DataManager.instant.loadedBox);
		CreatGards(DataManager.instant.loadedGards,0);
		CreatItem(DataManager.instant.loadedItem);
        AllOverlapOffset();
	}

    /// <summary>
    /// 下面的方法取决于外面使用这样的方法调用：UnityHelper.AddCheckModeClickListener(newCheckView.m_restartCommentBtn, OnRestartCommentClick);
    /// 看到哪里绑定的事件就可以了
    /// 不足之处可能就在于，如果在编辑界面添加了物体，这个方法里会将数据重置。但是编辑界面一般不会过来，所以没事的
    /// </summary>
    public void OnRestartBtnReload()
    {
        // A restart is ignored unless the machine is in waitOrder or failReload, so one cannot
        // interrupt a turn that is already moving.
        if (fsm.CurrentState != waitOrder && fsm.CurrentState != failReload)
        {
            return;
        }
		
		// Repeats the failReload rebuild but spawns the cat at once, so offsets are applied after
		// it exists.
		ResetParam();

        DeleteAllEntity();

        CreatAllEntity();

        CreatCat(DataManager.instant.loadedCat, CatSkinOffSet.DEFAULT_CAT);
        BeginCheckCSM();

        AllOverlapOffset();

        DataManager.instant.ToZeroStep(NewCheckView.Instance.Cat_step);

        targetState = CheckModeState.waitOrder;
        ShowDangerPoints();
    }


    /// <summary>
    /// When any unit of type 407 is present, hides the first three child objects and disables the
    /// BoxCollider of the units of type 403. The first type-403 unit goes to door1 and each later
    /// one overwrites door2, so at most two of them are changed. It is called after load and after
    /// failReload, once units exist.
    /// </summary>
    private void BeginCheckCSM()
    {
        bool existFlag = false;
        Units door1 = null;
        Units door2 = null;

        foreach (KeyValuePair<Units, UnitsData> dict in DataManager.instant.currentUnitsData)
        {
            if (dict.Value.type == 407)
            {
                existFlag = true;
            }
        }

        foreach (KeyValuePair<Units, UnitsData> dict in DataManager.instant.currentUnitsData)
        {
            if (dict.Value.type == 403)
            {
                if (door1 == null)
                {
                    door1 = dict.Key;
                }
                else
                {
                    door2 = dict.Key;
                }
            }
        }

        if (existFlag)
        {
            if (door1 != null)
            {
                // GetChild throws if the unit has fewer than three children.
                TransformUtilty.SetActive(door1.transform.GetChild(0), false);
                TransformUtilty.SetActive(door1.transform.GetChild(1), false);
                TransformUtilty.SetActive(door1.transform.GetChild(2), false);
                door1.GetComponent<BoxCollider>().enabled = false;
            }
            if (door2 != null)
            {
                TransformUtilty.SetActive(door2.transform.GetChild(0), false);
                TransformUtilty.SetActive(door2.transform.GetChild(1), false);
                TransformUtilty.SetActive(door2.transform.GetChild(2), false);
                door2.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }
}
