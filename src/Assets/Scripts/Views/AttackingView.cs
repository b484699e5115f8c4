/*
 * Drives the in-attack screen: life, opponent info, star level and the rewards still available.
 * Opening the view resets the step counter unless a life was just bought. When the show animation
 * ends, a pending battle id is cleared and the player is either shown the cat animation from the
 * guide or asked whether to continue the last attack. If there is no pending battle id, the button
 * handlers are attached there instead.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
[AddComponentMenu("Scripts/Views/AttackingView")]
public class AttackingView : ViewBase {
    public UILabel matcherGardNum;
    public UILabel matcherCostLifePerStep;
    public GameObject GiveUpBtn;
    public GameObject ReStartBtn;
    public Animation MainAnimation;

    public UILabel StepLabel;
    public UILabel matcherIdLabel;
    public UILabel matcherNameLabel;
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;

    /// <summary>
    /// Set before the view is reopened after a life purchase. The next BeginShowView reads it once,
    /// clears it and keeps the current step count.
    /// </summary>
    public bool buyLifeFlag = false;

    public UITable canGetCupTable;
    public UITable canGetGoldTable;
    public UILabel canGetCupLabel;
    public UILabel canGetGoldLabel;

    private static AttackingView m_instance;

    public override ViewType viewType
    {
        get { return ViewType.AttackingView; }
    }

    public static AttackingView instance
    {
        get
        {
            return m_instance;
        }
    }

    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }



    protected override void Start()
    {
        base.Start();
    }

    public override void BeginShowView(object[] args)
    {
        
        base.BeginShowView(args);
        Notification.Push<string>(NotificationType.Sounds, (int)SoundsEvent.PlayMusic, "scene music02");

        if (buyLifeFlag)
        {
            buyLifeFlag = false;
        }
        else
        {
            DataManager.instant.ToZeroStep(StepLabel);
        }

        this.GetAllUiData();
        
    }

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
        {
            return false;
        }
        UIEventListener.Get(GiveUpBtn).onClick = OnClickGiveUpBtn;
        UIEventListener.Get(ReStartBtn).onClick = OnClickReStartBtn;
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(GiveUpBtn).onClick = null;
        UIEventListener.Get(ReStartBtn).onClick = null;
    }

    public void OnClickGiveUpBtn(GameObject go)
    {
        PlayBtnClickSound();
        ViewManager.instance.ShowChildView(ViewType.GiveUpTipView, true, 1000);
    }
    void OnClickReStartBtn(GameObject go)
    {
        PlayBtnClickSound();
        AttackMode.instant.OnRestartBtnReload();
    }

    public override void GetAllUiData()
    {
        base.GetAllUiData();
        // The labels are null-checked because a view's layout may leave some of them unassigned.
        if (LifeLabel != null)
            LifeLabel.text =  DataManager.instant.currentLife + string.Empty;
        if (LifeScrollBar != null)
            LifeScrollBar.value = (float)Singleton<PlayerModel>.Instance.AttackModeCatCurHpProcess;

        //匹配到的猎物名字信息编号
        if (matcherNameLabel != null)
            matcherNameLabel.text = Singleton<PlayerModel>.Instance.Name;
        if (matcherIdLabel != null)
            matcherIdLabel.text = Singleton<PlayerModel>.Instance.Id+ string.Empty;
        if (matcherGardNum != null)
            matcherGardNum.text = DataManager.instant.MatcherGardNum+ string.Empty;
        if (matcherCostLifePerStep != null)
            matcherCostLifePerStep.text = Singleton<PlayerModel>.Instance.CostLifePerStep + string.Empty;

        //刷新星级

        DataManager.instant.currentStarLevel = (int)Singleton<PlayerModel>.Instance.AttackModeCurStarNum; 
        Star2.SetActive(DataManager.instant.currentStarLevel>=2);
        Star3.SetActive(DataManager.instant.currentStarLevel >= 3);

        //获得可获得的金币和奖杯数
        List<int> g_c = Singleton<PlayerModel>.Instance.AttackModeGetGoldAndCup;

        // In the reward list, index 2 holds the gold and index 0 holds the cups.
        int goldCount = g_c[2];
        int cup = g_c[0];


        canGetGoldLabel.text = goldCount + string.Empty;
        canGetGoldLabel.MakePixelPerfect();
        canGetGoldTable.Reposition();
        canGetCupLabel.text = cup + string.Empty;
        canGetCupLabel.MakePixelPerfect();
        canGetCupTable.Reposition();
    }

 

    protected override void OnPlayShowAnimEnd()
    {
        tweenFinishCount++;
        if (tweenFinishCount == tweenList.Count)
        {
            tweenFinishCount = 0;

            // A nonzero battle id means an earlier attack is still pending. It is cleared before
            // either prompt below appears.
            if (Singleton<UserModel>.Instance.BattleId != 0)
            {
                //清除

                Singleton<UserModel>.Instance.OnClearBattleId();
                // The cat animation plays only once during the guide, because the flag is cleared
                // right after it plays.
                if (Singleton<GuideModel>.Instance.showGuide && Singleton<GuideModel>.Instance.neddShowCat == true)
                {
                    //喵喵飞出来
                    DataManager.instant.PlayCatOutAnim();
                    Singleton<GuideModel>.Instance.neddShowCat = false;
                    
                }
                else
                {
                    // Tip state 6 sets up the continue-attack prompt.
                    DataManager.instant.tipState = 6;

                    DataManager.instant.tipTitle = "继续进攻";
                    DataManager.instant.tipWord = "是否继续进攻上次的对手，如果放弃会损失一定的奖杯。";
                    ViewManager.instance.ShowChildView(ViewType.TipView, true, 1000);
                   
                }
            }
            else
            {
                // Button handlers are attached only on this path, when no earlier battle was
                // pending.
                BindUIEventListeners();
            }
        }
    }

    public void GiveUp()
    {
        
    }


}
