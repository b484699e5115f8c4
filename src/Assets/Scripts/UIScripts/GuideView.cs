/*
 * Overlay that shows the guide's top tip and arrows for the current guide state and mode, and
 * takes over buttons on other views. GetAllUiData matches guideState 5 to 8 against the current
 * mode or an open UnLockView, sets the tip text and arrows, and for some states replaces the click
 * handler of a HomeView, UnLockView or AttackView button with its own. After the show tweens
 * finish, state 5 checks whether gold and stone were collected, and other states bind normally.
 * The handlers load the next mode and view through LoadingView or start an attack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuideView : ViewBase {
	
    public GameObject TopTip;
    public UILabel TopTipLabel;
    public GameObject BottomLeftArrow;
    public GameObject BottomRightArrow;
    public GameObject BottomArrow;
	
	
	/// <summary>
    /// 主动画
    /// </summary>
    public Animation MainAnimation;

    /// <summary>
    /// 实例
    /// </summary>
    private static GuideView m_instance;
	
	
	public override ViewType viewType
    {
        get { return ViewType.GuideView; }
    }
	public static GuideView instance
    {
        get { return m_instance; }
    }
	
	protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }
	
	protected override void Start () {
        base.Start();
	}
	
	
	/***显示当前视图做为子视图  isAddDepth:是否增加当前视图的深度,在当前深度基础上+1，因为有的打开的子视图要显示在当前视图上面*/
	public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth=true)
	{
		base.BeginShowViewAsChildView(parentView,isAddDepth);
		GetAllUiData();
	} 
	#region 绑定UI事件
    /// <summary>
    /// 绑定UI事件
    /// </summary>
    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners()) return false;

     
        return true;
    }

    /// <summary>
    /// 移除UI事件绑定
    /// </summary>
    public override void UnbindUIEventListeners () 
	{
        base.UnbindUIEventListeners();

      
	}	
	
    #endregion
    #region UI数据填充

    /// <summary>
    /// 获得所有UI数据
    /// </summary>
    public override void GetAllUiData()
    {
        // Branches are tested in order and the first match wins; any other state or mode leaves
        // the tip and arrows as they were.
        if (DataManager.instant.homeLocalData.guideState == 5)
        {
            TopTip.SetActive(true);
            TopTipLabel.text = "这是你的家园，赶快收取金币和喵石吧！";
            BottomRightArrow.SetActive(false);
            BottomLeftArrow.SetActive(false);
            BottomArrow.SetActive(false);
        }
        else if (DataManager.instant.homeLocalData.guideState == 6)
        {
            TopTip.SetActive(true);
            TopTipLabel.text = "糟糕，有其他喵喵来偷金币了！";
            BottomRightArrow.SetActive(false);
            BottomLeftArrow.SetActive(false);
            BottomArrow.SetActive(false);
	   }
        else if (DataManager.instant.homeLocalData.guideState == 7 && ModeManager.instant.currentMode.modeType == ModeType.homeMode)
        {
            TopTip.SetActive(true);
            TopTipLabel.text = "看来需要布局守卫来保护家园了。";
            // Overwrites HomeView's edit button handler so the click loads guide edit mode through
            // OnClickEditBtn.
            UIEventListener.Get(HomeView.instance.EditBtn).onClick = OnClickEditBtn;
            BottomRightArrow.SetActive(true);
            BottomLeftArrow.SetActive(false);
            BottomArrow.SetActive(false);
        }
        else if (DataManager.instant.homeLocalData.guideState == 7 && ModeManager.instant.currentMode.modeType == ModeType.guideEditMode)
        {
            TopTip.SetActive(true);
            TopTipLabel.text = "把暴走龙来放到线路中可以加强防守";
            BottomRightArrow.SetActive(false);
            BottomLeftArrow.SetActive(false);
            // Lets guide edit mode accept control once this tip is shown.
            GuideEditMode.instant.canControl = true;
            BottomArrow.SetActive(false);
        }
        else if (DataManager.instant.homeLocalData.guideState == 8 && ModeManager.instant.currentMode.modeType == ModeType.homeMode)
        {
            TopTip.SetActive(true);
            TopTipLabel.text = "家里安全了，我们出去浪。";
            // Overwrites HomeView's attack button handler so the click goes to OnClickAttackBtn.
            UIEventListener.Get(HomeView.instance.AttackBtn).onClick = OnClickAttackBtn;
            BottomRightArrow.SetActive(false);
            BottomLeftArrow.SetActive(true);
            BottomArrow.SetActive(false);
        }
        else if (DataManager.instant.homeLocalData.guideState == 8 && UnLockView.instance != null)
        {
            // Reached for state 8 only when the mode is not home and an UnLockView exists; the
            // unlock confirm button then starts the attack through OnClickConfirmBtn.
            TopTip.SetActive(true);
            TopTipLabel.text = "点击锁孔打开大门！";
            UIEventListener.Get(UnLockView.instance.ConfirmBtn).onClick = OnClickConfirmBtn;
            BottomRightArrow.SetActive(false);
            BottomLeftArrow.SetActive(false);
            BottomArrow.SetActive(true);
            
        }
        else if (DataManager.instant.homeLocalData.guideState == 8 && ModeManager.instant.currentMode.modeType == ModeType.attackMode)
        {
            TopTip.SetActive(true);
                TopTipLabel.text = "这是场真正的战斗，还等什么，开偷！";
                // Overwrites AttackView's disable button handler so the click opens the unlock
                // view.
                UIEventListener.Get(AttackView.instance.DisableBtn).onClick = OnClickDisableBtn;
            BottomRightArrow.SetActive(false);
            BottomLeftArrow.SetActive(false);
            BottomArrow.SetActive(false);
        }
       
        

    }

    #endregion
	protected override void OnPlayShowAnimEnd()
    {
        tweenFinishCount++;
        if (tweenFinishCount == tweenList.Count)
        {
            tweenFinishCount = 0;

            // At state 5, checking completion replaces binding, so this view binds no buttons in
            // that state.
            if (DataManager.instant.homeLocalData.guideState == 5)
            {
                FinishGuideGetGoldAndStone();
            }
            else
            {
                this.BindUIEventListeners();
            }
        }
    }

    public void FinishGuideGetGoldAndStone()
    {
        // Both PlayerPrefs flags, keyed by player id, must equal 1; otherwise the method does
        // nothing.
        if (PlayerPrefs.GetInt("inGuideGetGold_" + DataManager.instant.id) == 1 && PlayerPrefs.GetInt("inGuideGetStone_" + DataManager.instant.id) == 1)
        {
            TopTipLabel.text = "你已经成为富翁了！咦，什么声音？";
            // After a 2-second wait, finishes the current guide state through DataManager, and its
            // callback loads guide replay mode with its view.
            StartCoroutine(
                WaitSecondGo(2, () =>
                {
                    StartCoroutine(DataManager.instant.FinishGuideState(DataManager.instant.homeLocalData.guideState, () =>
                    {
                        StartCoroutine(LoadingView.instance.AsynLoadModeAndView(ModeType.guideReplayMode, ViewType.GuideReplayView));
                    }));
                })
            );
            
        }

    }

    public void FinishGuideReplay()
    {
        
    }
    public void FinishGuideEdit()
    {
        
            // Once DataManager finishes the edit step, loads home mode and HomeView.
            StartCoroutine(DataManager.instant.FinishGuideEdit(() =>
            {
                StartCoroutine(LoadingView.instance.AsynLoadModeAndView(ModeType.homeMode, ViewType.HomeView));
            }));
        
    }
    /// <summary>
    /// Waits the given number of seconds, then invokes cb; cb must not be null.
    /// </summary>
    public IEnumerator WaitSecondGo(int time,System.Action cb)
    {
        yield return new WaitForSeconds(time);
        cb();
    }

    #region UI点击回调
    private void OnClickEditBtn(GameObject go)
    {
        PlayBtnClickSound();

        // Clears isLevelUpEdit before guide edit mode loads.
        DataManager.instant.isLevelUpEdit = false;
        StartCoroutine(LoadingView.instance.AsynLoadModeAndView(ModeType.guideEditMode, ViewType.GuideEditView));
    }
    private void OnClickAttackBtn(GameObject go)
    {
        PlayBtnClickSound();

       

        // Clears isBackAttack before attack mode loads.
        DataManager.instant.isBackAttack = false;
        StartCoroutine(LoadingView.instance.AsynLoadModeAndView(ModeType.attackMode, ViewType.AttackView));
    }
    private void OnClickDisableBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Opens the unlock view with the argument NoShowMusic.
        ViewManager.instance.ShowView(ViewType.UnLockView, new object[] { "NoShowMusic" });
    }

    private void OnClickConfirmBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Defaults to level 1 when the opponent's units include no type 301; when several match,
        // the last match's level is used.
        int carlevel = 1;
        List<UnitsData> itemList = new List<UnitsData>();
        DataManager.instant.TryUnitsDataList(DataManager.instant.matcherLocalData.units, out itemList);
        foreach (var d in itemList)
        {
            if (d.type == 301)
            {
                carlevel = d.level;
            }
        }

        // The table key is 30100 plus the level, so level 2 reads entry 30102, and that entry's
        // openCostStone is passed to StartAttack.
        int stone = ConfigDataGameValue.id_gameValueDic[30100 + carlevel].openCostStone;
        StartCoroutine(DataManager.instant.StartAttack(stone, 0, () =>
        {
            // On success it shows the attacking view and refreshes AttackView's data; the other
            // four callbacks are empty.
            ViewManager.instance.ShowView(ViewType.AttackingView);
            AttackView.instance.GetAllUiData();
        }, () => { }, () => { }, () => { }, () => { }));

    }

    #endregion
}
