/*
 * Drives the home screen: when shown it refreshes labels and buttons from the user, map and task
 * data, and once every show tween has finished it either opens a pending popup or wires up its
 * button handlers. Handlers are attached in BindUIEventListeners and cleared in
 * UnbindUIEventListeners, so the screen ignores clicks until the intro animation completes and
 * while a view opened over it is active. Most buttons play the click sound and then open a child
 * view, toggle a tip panel, send a network request, or start an asynchronous mode load through
 * LoadingView. The static instance is set in Awake, and the static noMatcherFlag is consumed after
 * the show animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeView : ViewBase
{
    public override ViewType viewType
    {
        get { return ViewType.HomeView; }
    }

    public static HomeView instance
    {
        get
        {
            return m_instance;
        }
    }

    public UILabel homeCostLifePerStep;
    public GameObject CostLifePerStepBtn;
    public GameObject CostLifePerStepTips;

    public GameObject addShieldBtn;
    public GameObject addDiamondBtn;

    public GameObject AttackBtn;
    public GameObject EditBtn;
    public GameObject ShopBtn;
    public GameObject LevelUpBtn;
    public GameObject DefendLogBtn;
    public GameObject DefenseNewTip;
    public GameObject Button_Test;
    public GameObject LadderBtn;
    public GameObject LevelUpTipBtn;
    public UILabel LevelUpLabel;
    public GameObject ShopNewTip;
    public UILabel ShopNewLabel;

    public GameObject AdminEditMapBtn;

    public Animation MainAnimation;
    /// <summary>
    /// When false, the next BindUIEventListeners call binds nothing, returns false and sets this
    /// back to true, so clearing it skips exactly one binding.
    /// </summary>
    public bool CanControlFlag = true;

    /// <summary>
    /// Read and reset in OnPlayShowAnimEnd: while true, the next finished show animation opens a
    /// no-opponent TipView instead of binding the home handlers.
    /// </summary>
    public static bool noMatcherFlag = false;

    public GameObject ShieldIcon;
    public GameObject NoShieldIcon;
    public UILabel ShieldLabel;
    public UILabel MapIdLabel;
    public UILabel TitleLabel;

    public GameObject TaskBtn; //任务
    /// <summary>
    /// GetAllUiData toggles index 0 and index 1, so the array needs at least two entries, and at
    /// most one of them ends up active.
    /// </summary>
    public GameObject[] TaskTips; //任务完成或新手任务获得tips
    public bool quitFlag = false;


    protected override void OnEnable()
    {
        base.OnEnable();
        TitleLabel.text =Singleton<UserModel>.Instance.Name + " 的 家园";
        // Every tweener on the title restarts from its beginning on each enable, so the title
        // animation replays whenever the view becomes active again.
        UITweener[] tweens = TitleLabel.GetComponents<UITweener>();
        foreach (UITweener t in tweens)
        {
            t.ResetToBeginning();
            t.PlayForward();
        }
    }
    private static HomeView m_instance;

    protected override void Awake()
    {
        base.Awake();
        // The last HomeView to run Awake becomes the static instance, and instance stays null
        // until then.
        m_instance = this;
    }

    protected override void Start()
    {
        base.Start();
        // The admin map editing button starts hidden, though BindUIEventListeners still attaches
        // its click handler.
        AdminEditMapBtn.SetActive(false);

    }

    public override void BeginShowView(object[] args)
    {

        base.BeginShowView(args);
        // Returning home resets the level-up edit flag that LevelUpTipView's confirm button sets
        // to true, and fixes the star level at 3.
        GetAllUiData();
        DataManager.instant.isLevelUpEdit = false;
        Notification.Push<string>(NotificationType.Sounds, 1, "scene music01");
        DataManager.instant.currentStarLevel = 3;
    }

    //当前在的界面绑定事件,有的话返回tue,没有返回false
    public override bool BindUIEventListeners()
    {
        if (!CanControlFlag)
        {
            CanControlFlag = true;
            return false;
        }

        // Returns false without binding when the base class refuses, so callers can tell that
        // nothing was attached.
        if (!base.BindUIEventListeners()){
            return false;
        }
        UIEventListener.Get(AttackBtn).onClick = OnClickAttackBtn;
        UIEventListener.Get(EditBtn).onClick = OnClickEditBtn;

        // GoldBarBtn, KeyBarBtn, CupBarBtn and ShieldBarBtn, together with their tip panels,
        // aren't declared in this class, so they come from ViewBase.
        UIEventListener.Get(GoldBarBtn).onClick = OnClickGoldBarBtn;
        UIEventListener.Get(KeyBarBtn).onClick = OnClickKeyBarBtn;
        UIEventListener.Get(ShopBtn).onClick = OnClickShopBtn;
        UIEventListener.Get(LevelUpBtn).onClick = OnClickLevelUpBtn;
        UIEventListener.Get(DefendLogBtn).onClick = OnClickDefendLogBtn;
        UIEventListener.Get(LadderBtn).onClick = OnClickLadderBtn;
        UIEventListener.Get(LevelUpTipBtn).onClick = OnClickLevelUpTipBtn;
        UIEventListener.Get(CupBarBtn).onClick = OnClickCupBarBtn;

        UIEventListener.Get(ShieldBarBtn).onClick = OnClickShieldBarBtn;
        UIEventListener.Get(addShieldBtn).onClick = OnClickAddShieldBtn;

        UIEventListener.Get(addDiamondBtn).onClick = OnClickAddDiamondBtn;
        UIEventListener.Get(CostLifePerStepBtn).onClick = OnClickCostLifePerStepBtn;
        UIEventListener.Get(Button_Test).onClick = OnClickTest;

        UIEventListener.Get(AdminEditMapBtn).onClick = OnClickAdminEditMapBtn;

        UIEventListener.Get(TaskBtn).onClick = OnClickTaskBtn;

        return true;
    }
    //当前在的界面解绑事件
    public override void UnbindUIEventListeners()
    {
        // Clears the handlers set in BindUIEventListeners so that clicks do nothing while another
        // view covers the home screen.
        base.UnbindUIEventListeners();
        UIEventListener.Get(AttackBtn).onClick = null;
        UIEventListener.Get(EditBtn).onClick = null;

        UIEventListener.Get(GoldBarBtn).onClick = null;
        UIEventListener.Get(KeyBarBtn).onClick = null;
        UIEventListener.Get(ShopBtn).onClick = null;
        UIEventListener.Get(LevelUpBtn).onClick = null;
        UIEventListener.Get(DefendLogBtn).onClick = null;
        UIEventListener.Get(LadderBtn).onClick = null;
        UIEventListener.Get(LevelUpTipBtn).onClick = null;
        UIEventListener.Get(CupBarBtn).onClick = null;

        UIEventListener.Get(ShieldBarBtn).onClick = null;
        UIEventListener.Get(addShieldBtn).onClick = null;
        UIEventListener.Get(addDiamondBtn).onClick = null;

        UIEventListener.Get(AdminEditMapBtn).onClick = null;
        UIEventListener.Get(TaskBtn).onClick = null;
        UIEventListener.Get(CostLifePerStepBtn).onClick = null;
    }


    private void OnClickCostLifePerStepBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Toggles the step-cost tip panel; the gold, key, cup and shield bar buttons toggle their
        // own tips the same way.
        if (CostLifePerStepTips.activeSelf)
        {
            CostLifePerStepTips.SetActive(false);
        }
        else
        {
            CostLifePerStepTips.SetActive(true);
        }
    }

    private void OnClickTaskBtn(GameObject go)
    {
        PlayBtnClickSound();
    }



    public void OnClickAttackBtn(GameObject go)
    {
        PlayBtnClickSound();
        ViewManager.instance.ShowChildView(ViewType.SearchView);
    }

    public void OnClickEditBtn(GameObject go)
    {
        PlayBtnClickSound();
        // A normal edit sets EditType.Edit and isLevelUpEdit to false, the opposite of
        // LevelUpTipView's confirm path, and the mode load runs as a coroutine on this view.
        Singleton<MapModel>.Instance.EditType = EditType.Edit;
        DataManager.instant.isLevelUpEdit = false;
        StartCoroutine(LoadingView.instance.AsynLoadModeAndView(ModeType.editMode, ViewType.EditView));

    }

    void OnClickAdminEditMapBtn(GameObject go)
    {
        PlayBtnClickSound();
        StartCoroutine(LoadingView.instance.AsynLoadModeAndView(ModeType.admiEditMapMode, ViewType.AdminEditMapView));

    }


    private void OnClickGoldBarBtn(GameObject go)
    {
        PlayBtnClickSound();
        if (GoldBarTips.activeSelf)
        {
            GoldBarTips.SetActive(false);
        }
        else
        {
            GoldBarTips.SetActive(true);
        }
    }

    private void OnClickKeyBarBtn(GameObject go)
    {
        PlayBtnClickSound();
        if (KeyBarTips.activeSelf)
        {
            KeyBarTips.SetActive(false);
        }
        else
        {
            KeyBarTips.SetActive(true);
        }
    }

    private void OnClickCupBarBtn(GameObject go)
    {
        PlayBtnClickSound();
        if (CupBarTips.activeSelf)
        {
            CupBarTips.SetActive(false);
        }
        else
        {
            CupBarTips.SetActive(true);
        }
    }

    private void OnClickShieldBarBtn(GameObject go)
    {
        PlayBtnClickSound();
        ShieldBarTips.SetActive(ShieldBarTips.activeSelf ? false : true); 
    }

    private void OnClickAddShieldBtn(GameObject go)
    {
        PlayBtnClickSound();
        ViewManager.instance.ShowChildView(ViewType.Shop_ShieldView);
    }

    private void OnClickAddDiamondBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Adding diamonds only logs a warning and opens no view.
        DebugManager.Log("敬请期待！",DebugManager.DEBUG_TYPE.WARNING);
    }

    public void OnClickShopBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Here and for TipView, false is passed as ShowChildView's second argument; the other
        // child views use its default.
        ViewManager.instance.ShowChildView(ViewType.ShopView, false);
    }

    void OnClickLevelUpBtn(GameObject go)
    {
        PlayBtnClickSound();
        ViewManager.instance.ShowChildView(ViewType.LevelUpTipView);
    }

    public void OnClickDefendLogBtn(GameObject go)
    {
        PlayBtnClickSound();
        //获取防御战报
        Singleton<NetMsgControl>.Instance.RequestGetDefenseRecordList(1, () =>
        {
            // Home handlers are cleared before LogView opens so clicks don't reach the home screen
            // underneath, and they are bound again in the callback that ShowUI receives.
            UnbindUIEventListeners();
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LogView, lastView =>
            {
                BindUIEventListeners();
            });
        });
    }

    private void OnClickLadderBtn(GameObject go)
    {
        PlayBtnClickSound();
        // The ranking request is sent first, and LadderView opens only when the request's callback
        // runs.
        Singleton<NetMsgControl>.Instance.RequestGetRanking(1, 1, () =>
        {
            ViewManager.instance.ShowChildView(ViewType.LadderView);
            return;
        });
    }

    private void OnClickLevelUpTipBtn(GameObject go)
    {
        PlayBtnClickSound();
        ViewManager.instance.ShowChildView(ViewType.LevelUpTipView);
    }
    /// <summary>
    /// Building component that GetGold selects; GetStone keeps its own in sc.
    /// </summary>
    private GoldCreater gc = null;
    private int beforGold ;
    private int afterGold ;
    private int addGold ;

    private StoneCreater sc = null;
    private int beforStone ;
    private int afterStoned ;
    private int addStone ;

    public void GetGold(Action cb = null)
    {
        PlayBtnClickSound();
        ElementDataInfo targetInfo = null;
        // Scans every current building, and the last entry with type 304 wins: its key is cast to
        // GoldCreater, and its element info is looked up by onlyId.
        foreach (var vCb in DataManager.instant.currentBuildsData)
        {
            if (vCb.Value.type == 304)
            {
                gc = (GoldCreater)vCb.Key;
                targetInfo = Singleton<ElementModel>.Instance.GetElementInfoById(vCb.Value.onlyId);

            }
        }

        // Sets the animator's targetState to 1, then sends the collect request with 1 as the first
        // argument and the building's OnlyId.
        gc.MainModelAnimator.SetInteger("targetState", 1);

        Singleton<NetMsgControl>.Instance.RequestCollectResources(1, targetInfo.OnlyId);

    }

    public void GetStone(Action cb = null)
    {
        ElementDataInfo targetInfo = null;
        PlayBtnClickSound();
        foreach (var vCb in DataManager.instant.currentBuildsData)
        {
            if (vCb.Value.type == 305)
            {
                sc = (StoneCreater)vCb.Key;
                targetInfo = Singleton<ElementModel>.Instance.GetElementInfoById(vCb.Value.onlyId);

            }
        }

        // Mirrors GetGold for the type 305 building cast to StoneCreater, passing 2 as the first
        // request argument.
        sc.MainModelAnimator.SetInteger("TagetState", 1);


        Singleton<NetMsgControl>.Instance.RequestCollectResources(2, targetInfo.OnlyId);
    }



    public override void GetAllUiData()
    {
        base.GetAllUiData();
        // Guide tips are cleared only when the guide isn't being shown.
        if (!Singleton<GuideModel>.Instance.showGuide)
        {
            GameManager.instance.ClearGuideTips();
        }


        int cupInt = Singleton<UserModel>.Instance.Cup;
        int _MapLevel = Singleton<UserModel>.Instance.MapLevel;
        // Each 300 cups reach one more map level, so _temp is the highest level the cup count
        // reaches; for example, 950 cups gives 1 + 3 = 4.
        int _temp = 1 + cupInt / 300;
        int nowShowMapLevel = (Singleton<UserModel>.Instance.MapLevel);
        // Walks up from the next level to _temp and advances nowShowMapLevel for each level that
        // has at least one map in ConfigDataMap, stopping at the first level with none. With
        // MapLevel 2 and _temp 4, the result is 4 if levels 3 and 4 both have maps, and stays 2 if
        // level 3 has none.
        for (int i = Singleton<UserModel>.Instance.MapLevel+1; i <= _temp; i++)
        {
            int count =0;
            foreach (var item in ConfigDataMap.id_mapDic)
            {
                if (item.Value.mapLevel ==i)
                {
                    count++;
                }
            }
            if (count>0)
            {
                nowShowMapLevel++;
            }else
            {
                break;
            }
        }

        // Level-up is offered once cups reach MapLevel * 300, for example 600 cups at level 2; the
        // label names nowShowMapLevel, and the tip button is hidden in both branches.
        if (cupInt >= _MapLevel * 300)
        {
            //可以进阶
            LevelUpBtn.SetActive(true);
            LevelUpTipBtn.SetActive(false);
            LevelUpLabel.text = "晋级到" + nowShowMapLevel.ToString() + "阶";
        }
        else
        {
            LevelUpBtn.SetActive(false);
            LevelUpTipBtn.SetActive(false);
        }
        MapIdLabel.text = DataManager.instant.homeLocalData.umapId.ToString();

        int _tipNumber = 0;
        // Counts the indexes of the current map level's GardList whose per-user PlayerPrefs key
        // GoodNew{i}_{id} is 1; a key that was never written reads as 1, so it counts until a
        // different value is stored.
        for (int i = 0; i < ConfigLevelUpInfo.id_taskDic[Singleton<UserModel>.Instance.MapLevel].GardList.Count; i++)
        {
            if (PlayerPrefs.GetInt("GoodNew" + i + "_" + DataManager.instant.id, 1) == 1)
            {
                _tipNumber++;
            }
        }

        if (_tipNumber > 0)
        {
            ShopNewTip.SetActive(true);
            ShopNewLabel.text = "！";
        }
        else
        {
            ShopNewTip.SetActive(false);
        }

        //任务显示

        bool canOpenNewTask = false;
        List<int> taskList = new List<int>();
        // An entry of 0 at index i, with haveActive at least the Active of task 20000 + i + 1,
        // means a box can be opened; for example, index 0 checks task 20001.
        DataManager.instant.TryParseIntList(DataManager.instant.homeLocalData.haveOpenBox, out taskList);
        int haveActive = DataManager.instant.homeLocalData.active;
        // A null or empty list leaves canOpenNewTask false.
        if (taskList != null&&taskList.Count!=0)
        {
            for (int i = 0; i < taskList.Count; i++)
            {

                if (taskList[i] == 0 && haveActive >= ConfigDataTask.id_taskDic[20000 + i + 1].Active)
                {
                    canOpenNewTask = true;
                    break;
                }
            }
        }
        // TaskTips[0] wins when an award is waiting or a box can be opened; otherwise TaskTips[1]
        // shows while taskFinish is 0, and if neither holds both are hidden.
        if (DataManager.instant.homeLocalData.haveTaskAward == 1 || canOpenNewTask)
        {
            TaskTips[0].SetActive(true);
            TaskTips[1].SetActive(false);
        }
        else if (DataManager.instant.homeLocalData.taskFinish == 0)
        {
            TaskTips[0].SetActive(false);
            TaskTips[1].SetActive(true);
        }
        else
        {
            TaskTips[0].SetActive(false);
            TaskTips[1].SetActive(false);
        }

        // Appending string.Empty turns the number into label text.
        homeCostLifePerStep.text = Singleton<ElementModel>.Instance.CostLifePerStep + string.Empty;
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void OnPlayShowAnimEnd()
    {
        // Runs once per finished show tween; only the call that brings the count to
        // tweenList.Count acts, and it resets the count for the next show.
        tweenFinishCount += 1;
        if (tweenFinishCount == tweenList.Count)
        {
            tweenFinishCount = 0;

            // A pending no-opponent flag takes priority: the tip fields are filled in DataManager
            // before TipView opens, the flag is cleared, and the method returns without binding
            // the home handlers.
            if (HomeView.noMatcherFlag)
            {
                DataManager.instant.tipState = 12;
                DataManager.instant.tipTitle = "没有对手";
                DataManager.instant.tipWord = "暂时没有合适的对手，请稍候重试";
                DataManager.instant.tipCommonText = "确定";
                ViewManager.instance.ShowChildView(ViewType.TipView, false);
                HomeView.noMatcherFlag = false;
                return;
            }
            // Otherwise, pending new replays open NewLogView instead, and the home handlers are
            // bound only when there are none.
            if (DataManager.instant.newReplayLocalDataList != null && DataManager.instant.newReplayLocalDataList.Count > 0)
            {
                Debug.Log("打开最近防守日志界面");
                ViewManager.instance.ShowChildView(ViewType.NewLogView);
            }
            else
            {
                BindUIEventListeners();
            }
        }
    }
   
    public void OnClickTest(GameObject go)
    {
        // The test button opens its panel through UIMgr rather than ViewManager.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.TestLevelUpView);
    }
}
