/*
 * Drives the pre-attack screen showing the matched opponent, the search cost and the cup and gold
 * on offer. The next button looks up the search cost in the config for the player's map level. If
 * the player cannot pay, it opens a tip view. Otherwise it reloads attack mode behind the loading
 * screen, waits for the mode to reach its decision state and refreshes the labels. Button handlers
 * are attached only once every show tween has finished, and are detached again while a reload
 * runs.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
[AddComponentMenu("Scripts/Views/AttackView")]

public class AttackView : ViewBase {
    public UILabel matcherCostLifePerStep;
    public GameObject ReturnBtn;
    public GameObject NextBtn;
    public GameObject DisableBtn;
    public Animation MainAnimation;

    public UILabel matcherCupLabel;
    public UILabel matcherIdLabel;
    public UILabel matcherNameLabel;
    public UILabel matchCostGoldLabel;
    public UILabel TitleLabel;

    public UITable canGetCupTable;
    public UITable canGetGoldTable;
    public UILabel canGetCupLabel;
    public UILabel canGetGoldLabel;

    private static AttackView m_instance;


    protected override void OnEnable()
    {
        base.OnEnable();
        // The title is refreshed and its tweens replayed every time the object is activated, not
        // only when the view is shown.
        showTitleLabel();

    }

    public override ViewType viewType
    {
        get { return ViewType.AttackView; }
    }

    public static AttackView instance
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
        this.GetAllUiData();
        Notification.Push<string>(NotificationType.Sounds, (int)SoundsEvent.PlayMusic, "scene music02");
    }

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
        {
            return false;
        }
        UIEventListener.Get(ReturnBtn).onClick = OnClickReturnBtn;
        UIEventListener.Get(DisableBtn).onClick = OnClickDisableBtn;
        UIEventListener.Get(NextBtn).onClick = OnClickNextBtn;
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(ReturnBtn).onClick = null;
        UIEventListener.Get(DisableBtn).onClick = null;
        UIEventListener.Get(NextBtn).onClick = null;
    }

    void OnClickReturnBtn(GameObject go)
    {
        PlayBtnClickSound();
        StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(ModeType.homeMode, UIPanelName.NewHomeView));
    }
    public void OnClickDisableBtn(GameObject go)
    {
        PlayBtnClickSound();
        ViewManager.instance.ShowChildView(ViewType.UnLockView, false, 1000);
    }
    void OnClickNextBtn(GameObject go)
    {
        PlayBtnClickSound();

        // The config key is 60000 plus the map level, so map level 3 reads entry 60003.
        int cost = ConfigDataGameValue.id_gameValueDic[60000+Singleton<UserModel>.Instance.MapLevel].matchCostGold;
        if (cost > Singleton<UserModel>.Instance.GrowGold)
        {
            // Tip state 3 sets up the missing-gold tip.
            DataManager.instant.tipState = 3;
            DataManager.instant.tipTitle = "寻找对手";
            DataManager.instant.tipWord = "购买所缺少的资源：\n炼金机（喵石生产机）等级越高，购买越便宜！";
            // The shortfall is measured against the local home gold. For example, a cost of 500
            // with 320 gold gives 180.
            DataManager.instant.tipGoldLack = cost - (int)DataManager.instant.homeLocalData.gold;
            DataManager.instant.tipStoneLack = 0;
            ViewManager.instance.ShowChildView(ViewType.TipView, false, 1000);
            return;
        }

        StartCoroutine(AsynReLoadAttackMode());
       

    }

    IEnumerator AsynReLoadAttackMode()
    {
        // Input stays off for the whole reload so the buttons cannot start a second reload.
        UnbindUIEventListeners();

        bool loadingShowFinished = false;
        yield return StartCoroutine(LoadingView.instance.AsyncShowLoading(() =>
        {
            loadingShowFinished = true;
        }));

        // Waits again in case the loading callback has not yet set the flag when the coroutine
        // returns.
        while (!loadingShowFinished)
        {
            yield return 0;
        }
        // Setting the target state to load makes attack mode fetch a new opponent, and the loop
        // below polls once per frame until the mode reports waitDecision.
        AttackMode.instant.targetState = AttackModeState.load;

        while (AttackMode.instant.targetState != AttackModeState.waitDecision)
        {
            yield return 0;
        }

        StartCoroutine(LoadingView.instance.AsyncHideLoading(() =>
        {
            Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlayMusic, "scene music02");
        }));

        // Handlers are attached again only after the new opponent's data is ready, and then the
        // labels and title are refreshed from it.
        BindUIEventListeners();
        this.GetAllUiData();
        this.showTitleLabel();
       
    }


    public override void GetAllUiData()
    {
        base.GetAllUiData();

        matcherCupLabel.text = Singleton<PlayerModel>.Instance.Cup+string.Empty;
        matcherNameLabel.text = Singleton<PlayerModel>.Instance.Name + string.Empty;
        matcherIdLabel.text = Singleton<PlayerModel>.Instance.Id+ string.Empty;
        matchCostGoldLabel.text = CityInterface.GetNumberSettingValue(NumsettingType.MapCostAndLevel, Singleton<UserModel>.Instance.MapLevel) + string.Empty;

        // The next button is hidden during a back-attack, so the opponent cannot be changed then.
        NextBtn.SetActive(!DataManager.instant.isBackAttack);

        //获得可获得的金币和奖杯数
        List<int> g_c = Singleton<PlayerModel>.Instance.AttackModeGetGoldAndCup;
        // In the reward list, index 2 holds the gold and index 0 holds the cups.
        int goldCount = g_c[2];
        int cup = g_c[0];


        canGetGoldLabel.text = goldCount + string.Empty;
        // Each label is resized to its new text before its table is repositioned, so the items
        // stay aligned.
        canGetGoldLabel.MakePixelPerfect();
        canGetGoldTable.Reposition();
        canGetCupLabel.text = cup + string.Empty;
        canGetCupLabel.MakePixelPerfect();
        canGetCupTable.Reposition();
    }

    protected override void OnPlayShowAnimEnd()
    {
        tweenFinishCount++;
        // Handlers are attached only when the last show tween finishes, which keeps the buttons
        // inert during the show animation.
        if (tweenFinishCount == tweenList.Count)
        {
            tweenFinishCount = 0;
            BindUIEventListeners();
        }
    }

    public void showTitleLabel()
    {
        // Without an opponent name, the title keeps its previous text and only the tweens replay.
        if (DataManager.instant.matcherLocalData != null && DataManager.instant.matcherLocalData.uname != null)
        {
            TitleLabel.text = DataManager.instant.matcherLocalData.uname.ToString()+" 的 家园";
        }
        UITweener[] tweener = TitleLabel.GetComponents<UITweener>();
        foreach (UITweener tween in tweener)
        {
            // Each tween is rewound before playing, so the title animates from the start every
            // time.
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }

}
