/*
 * Base for UI views managed by ViewManager. It plays show and hide tweens, binds input only after
 * the show tweens finish, and on hide calls back into ViewManager so the next view is shown. A
 * view opened as a child gets its panel depths raised above its parent's, and it can carry one
 * attached view that is hidden with it. It also fills the shared top bar from the user and element
 * models: gold, stone, diamonds, cups, and the player's name and id. Gold and stone animate from
 * values stored in DataManager, so each view continues where the last one stopped.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public abstract class ViewBase : MonoBehaviour {
    /***用到的控件s***/
    public GameObject GoldBarBtn;                           //金币部分点击按钮
    public TweenProgressBarValue GoldScrollBarTween;        //金币滚动条Tween
    public TweenNum GoldLabelTween;                         //金币数字Tween
    public UILabel GoldMaxValue;                            //金币最大存储量
    public UILabel GoldSpeedValue;                          //金币产出速度
    public GameObject GoldBarTips;                          //金币部分Tips

    public GameObject KeyBarBtn;                            //钥匙部分点击按钮
    public TweenProgressBarValue StoneScrollBarTween;       //钥匙滚动条Tween
    public TweenNum StoneLabelTween;                        //钥匙数字Tween
    public UILabel KeyMaxValue;                             //钥匙最大存储量
    public UILabel KeySpeedValue;                           //钥匙产出速度
    public GameObject KeyBarTips;                           //钥匙部分Tip

    public UILabel UnameLabel;                              //玩家名称
    public UILabel UidLabel;                                //玩家ID
    public UILabel DiamondLabel;                            //玩家钻石数

    public GameObject CupBarBtn;                            //奖杯部分点击按钮
    public UILabel CupLabel;                                //奖杯数量  
    public GameObject CupBarTips;                           //奖杯部分Tip

    public GameObject ShieldBarBtn;                         //盾牌部分点击按钮
    public GameObject ShieldBarTips;                        //盾牌部分Tip


    public UIProgressBar LifeScrollBar;                      //生命部分滚动条
    public UILabel LifeLabel;                                //生命数字


    /***用到的控件e***/

    public Action OnLoaded;
    /// <summary>
    /// Set when the view is shown as a child; ViewManager.HideView follows it to hide the ancestors
    /// too.
    /// </summary>
    ViewBase m_parentView;
    /// <summary>
    /// All UIPanels under the view, inactive ones included, cached in Awake or on first access to
    /// panel.
    /// </summary>
    UIPanel[] m_panels;
    public ViewType attachViewType;  // 附加的view
    /// <summary>
    /// Assigned by ViewManager.ShowAttachView and hidden and cleared by HideAttachView.
    /// </summary>
    ViewBase m_attachView;           // 记录附加的view

    /// <summary>
    /// Played forward to show and in reverse to hide; an empty list makes both happen at once.
    /// </summary>
    public List<UITweener> tweenList;
    // 显示/隐藏动作等待的数量
    protected int tweenFinishCount = 0;
    // 当前是否隐藏
    protected bool mIsHided = false;

    /// <summary>
    /// Each concrete view reports its type, which ViewManager uses for the view stack and the guide
    /// OpenView event.
    /// </summary>
    public abstract ViewType viewType { get; }

    protected ViewBase()
    {
    }

    protected virtual void Update()
    {

    }

    //进入当前的View以后，根据当前的信息刷新顶部条的数量
    public virtual void GetAllUiData() {
        //内部临时变量
        int goldLevel        = 1;    //金矿等级
        int stoneLevel       = 1;    //宝石矿等级
        int eliteLevel       = 1;    //城堡等级
        int stoneSaverLevel  = 1;    //存储器等级
        int goldSaverLevel   = 1;    //存储器等级
        int barrackX         = 0;    //兵营位置X
        int barrackY         = 0;    //兵营位置Y
        
        //从背包里定位所有建筑等级
        List<UnitsData> homeSUD = new List<UnitsData>();
        // Reads the level of each building type from the home units; a later unit of the same type
        // overwrites an earlier one.
        DataManager.instant.TryUnitsDataList(DataManager.instant.homeLocalData.units, out homeSUD);
        foreach(UnitsData itm in homeSUD){
            //City: 101，Gold: 302，Eli: 304，Key: 305，Store: 306
            if (itm.type == 101) {
                goldSaverLevel = itm.level;
            }
            else if (itm.type == 302) {
                goldLevel = itm.level;
            }
            else if (itm.type == 304) {
                stoneLevel  = itm.level;
                barrackX = itm.x;
                barrackY = itm.y;
            }
            else if (itm.type == 305) {
                stoneSaverLevel = itm.level;
            }
            else if (itm.type == 306) {
                eliteLevel = itm.level;
            }
        }
        
        //获取金矿 最大存储量和产出速度
        GoldMaxValue.text = string.Format("{0:N0}", Singleton<ElementModel>.Instance.GoldCapacity);
        // {0:N0} prints a whole number with group separators, for example 12345 as "12,345" in an
        // English culture, and the rate gets "/h" appended.
        GoldSpeedValue.text = string.Format("{0:N0}", Singleton<ElementModel>.Instance.GoldSpeed) + "/h";

        //获取宝石矿 最大存储量和产出速度
        KeyMaxValue.text = string.Format("{0:N0}", Singleton<ElementModel>.Instance.StoneCapacity);
        KeySpeedValue.text = string.Format("{0:N0}", Singleton<ElementModel>.Instance.StoneSpeed)+ "/h";

        // The name, id and cup labels are optional per view; the gold, key and diamond labels are
        // used without a null check.
        if (UnameLabel != null)
            UnameLabel.text = Singleton<UserModel>.Instance.UserInfo.name;
        if (UidLabel != null)
            UidLabel.text = Singleton<UserModel>.Instance.UserInfo.uid + "";

        DiamondLabel.text = string.Format("{0:N0}", Singleton<UserModel>.Instance.UserInfo.diamond);

        if (CupLabel != null)
            CupLabel.text = string.Format("{0:N0}", Singleton<UserModel>.Instance.Cup);

        // Starts the gold and stone bar animations from the stored values toward the current
        // totals.
        OnShowViewRefreshGoldAndStone();
    }

    public ViewBase parentView
    {
        get
        {
            return m_parentView;
        }
        set
        {
            m_parentView = value;
        }
    }

    public UIPanel panel
    {
        get
        {
            // Returns the highest-depth UIPanel under the view, or null if there is none; on equal
            // depth the first one found is kept.
            UIPanel maxPanel = null;

            if (m_panels == null)
            {
                // Fills the cache if panel is read before Awake has run.
                m_panels = GetComponentsInChildren<UIPanel>(true);
            }
            foreach (var panel in m_panels)
            {
                if (maxPanel == null)
                {
                    maxPanel = panel;
                }
                else
                {
                    if (maxPanel.depth < panel.depth)
                    {
                        maxPanel = panel;
                    }
                }
            }

            return maxPanel;
        }
    }

    public ViewBase attachView
    {
        get
        {
            return m_attachView;
        }
        set
        {
            m_attachView = value;
        }
    }

    public void AddAllPanelDepth(int offset)
    {
        // Uses the array cached in Awake or by panel; shifting every panel by the same amount
        // keeps their relative order.
        foreach (var panel in m_panels)
        {
            panel.depth += offset;
        }
    }

    public bool isHided
    {
        get
        {
            return mIsHided;
        }
        set
        {
            mIsHided = value;
        }
    }

    /// <summary>
    /// Caching the panels early lets AddAllPanelDepth and panel work on a view that has never been
    /// shown.
    /// </summary>
    protected virtual void Awake()
    {
        m_panels = GetComponentsInChildren<UIPanel>(true);
    }

    protected virtual void Start()
    {
    }

    protected virtual void OnDestroy()
    {
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
        // StopAllCoroutines 必须要放到后面 LoadingView 才能正常工作
        StopAllCoroutines();
    }

    /// <summary>
    /// OnLoaded runs once and is cleared even when binding is then refused. Returning false while
    /// the guide runs in GuideAttackMode tells overriding views to skip binding their own
    /// listeners.
    /// </summary>
    public virtual bool BindUIEventListeners()
    {
        if (OnLoaded != null)
        {
            OnLoaded();
            OnLoaded = null;
        }
        if (Singleton<GuideModel>.Instance.showGuide && ModeManager.instant.currentMode as GuideAttackMode)
        {
            return false;
        }
        return true;
    }

    public virtual void UnbindUIEventListeners()
    {
    }

    // 作为自己返回的方法
    public virtual void BeginShowView(object[] args)
    {
        // The view is marked visible and activated before the show animation, so the tweens run on
        // an active object.
        mIsHided = false;
        gameObject.SetActive(true);

        PlayShowAnim(args);
    }

    // 作为子 view
    public virtual void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true)
    {
        m_parentView = parentView;
        if (isAddDepth)
        {
            // Raises every panel by 10 until this view's top panel is above the parent's. Example:
            // parent top 20 and own top 5 goes 5, 15, 25, which is two passes.
            while (parentView.panel.depth >= panel.depth)
            {
                AddAllPanelDepth(10);
            }
        }

        mIsHided = false;
        gameObject.SetActive(true);

        PlayShowAnim(null);
    }

    public virtual void HideView(ViewBase newView = null, object[] args = null)
    {
        // Listeners are removed before the early return, so an already hidden view still loses
        // them.
        UnbindUIEventListeners();
        if (mIsHided == true)
        {
            return;
        }
        PlayHideAnim(newView, args);
    }

    public void PlayBtnClickSound()
    {
        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "clickBtn");
    }

    protected virtual void PlayShowAnim(object[] args)
    {
        // With no tweens the view becomes usable at once.
        if (tweenList.Count == 0)
        {
            BindUIEventListeners();
            return;
        }

        // The counter restarts for this run. SetOnFinished replaces each tween's earlier callback,
        // including one left by a hide.
        tweenFinishCount = 0;
        tweenList.ForEach(t =>
        {
            t.PlayForward();
            t.SetOnFinished(OnPlayShowAnimEnd);
        });

        // A first argument of "NoShowMusic", as sent by ShowLastView, skips the pop-up sound. A
        // first argument must be a string, since it is cast.
        if (args != null && args.Length != 0 && (string)args[0] == "NoShowMusic")
        {
            return;
        }
        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "standard_pop_up_swoosh");
    }

    protected virtual bool PlayHideAnim(ViewBase newView, object[] args)
    {
        // Without tweens everything happens now: the next view is shown through ViewManager before
        // this one is deactivated, and the false return means nothing is left pending.
        if (tweenList.Count == 0)
        {
            HideAttachView();
            ViewManager.instance.OldViewHideFinish(newView, args);

            // args[0] is typed object, so != compares references; the literal "0" sent by
            // closeAllUI matches because identical literals are interned. With "0" the view stays
            // active and is not marked hidden.
            if (args == null || args.Length == 0 || args[0] != "0")
            {
                gameObject.SetActive(false);
                mIsHided = true;
            }
            // Sets LoadingView's oldViewHideFinih flag once this view's hide has completed.
            LoadingView.instance.oldViewHideFinih = true;
            return false;
        }

        tweenFinishCount = 0;
        tweenList.ForEach(t =>
        {
            t.PlayReverse();
            t.SetOnFinished(() =>
            {
                OnPlayHideAnimEnd(newView, args);
            });
        });

        // A first argument of "1" hides silently; any other value, or none, plays the out sound.
        if (args == null || args.Length == 0 || args[0] != "1")
        {
            Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "standard_pop_up_swoosh_out");
        }

        // True means the hide finishes later, in OnPlayHideAnimEnd.
        return true;
    }

    protected virtual void OnPlayShowAnimEnd()
    {
        // Binding waits for the last show tween; with three tweens, for example, it runs on the
        // third finish.
        tweenFinishCount++;

        if (tweenFinishCount == tweenList.Count)
        {
            tweenFinishCount = 0;
            BindUIEventListeners();
        }
    }

    protected virtual void OnPlayHideAnimEnd(ViewBase newView, object[] args)
    {
        tweenFinishCount++;

        // Only the final hide tween completes the hide. Here the object is deactivated first, then
        // the attached view is hidden and the next view shown, which is the reverse of the
        // no-tween order.
        if (tweenFinishCount == tweenList.Count)
        {
            tweenFinishCount = 0;
            if (args == null || args.Length == 0 || args[0] != "0")
            {
                gameObject.SetActive(false);
                mIsHided = true;
            }
            HideAttachView();
            ViewManager.instance.OldViewHideFinish(newView, args);
            LoadingView.instance.oldViewHideFinih = true;
        }
    }

    protected void HideAttachView()
    {
        // The attached view is hidden with no new view and no args, so it deactivates and never
        // changes the current view.
        if (m_attachView != null)
        {
            m_attachView.HideView(null, null);
            m_attachView = null;
        }
    }

    protected void PushGuideTrigger(GameObject go)
    {
        // Raises the guide click event with the button's path, which runs up to and includes this
        // view's name.
        Notification.Push<string>(NotificationType.GuideEvent, GuideEvent.ClickViewBtn, GetBtnPath(go));
    }

    private string GetBtnPath(GameObject go)
    {
        // Builds a slash-separated path upward; for example, button Btn under Panel under view
        // Shop gives "Shop/Panel/Btn". go must lie below this view, or the climb runs past the
        // scene root.
        string path = go.name;
        Transform parent = go.transform.parent;
        path = string.Format("{0}/{1}", parent.name, path);
        while (parent != transform)
        {
            parent = parent.parent;
            path = string.Format("{0}/{1}", parent.name, path);
        }

        return path;
    }

    public void GoAddGoldTween()
    {
        // The bar target is the fraction of capacity, for example 500 gold of 2000 gives 0.25. The
        // division is done in float, so a capacity of 0 gives Infinity, or NaN when gold is also
        // 0.
        int maxGold = Singleton<ElementModel>.Instance.GoldCapacity;
        int gold = Singleton<UserModel>.Instance.GrowGold;

        GoldScrollBarTween.to = gold * 1.0f / maxGold;
        GoldScrollBarTween.PlayForward();
        // After the tween reaches its target, from is set equal to to so the reverse play holds
        // the value. The reached value is then stored in DataManager as the start point for the
        // next view.
        GoldScrollBarTween.SetOnFinished(() =>
        {
            GoldScrollBarTween.from = GoldScrollBarTween.to;
            GoldScrollBarTween.PlayReverse();
            DataManager.instant.uiGoldBarValue = GoldScrollBarTween.to;
        });

        // The number tween runs alongside the bar, from its current from value to the grown gold
        // total.
        GoldLabelTween.to = gold;
        GoldLabelTween.PlayForward();
        GoldLabelTween.SetOnFinished(() =>
        {
            GoldLabelTween.from = GoldLabelTween.to;
            GoldLabelTween.PlayReverse();
            DataManager.instant.uiGoldValue = GoldLabelTween.to;
        });
    }

    public void GoAddStoneTween()
    {
        // Same steps as GoAddGoldTween, using the stone capacity and the grown stone.
        int maxStone = Singleton<ElementModel>.Instance.StoneCapacity;
        int stone = Singleton<UserModel>.Instance.GrowStone;

        StoneScrollBarTween.to = stone * 1.0f / maxStone;
        StoneScrollBarTween.PlayForward();
        StoneScrollBarTween.SetOnFinished(() =>
        {
            StoneScrollBarTween.from = StoneScrollBarTween.to;
            StoneScrollBarTween.PlayReverse();
            DataManager.instant.uiStoneBarValue = StoneScrollBarTween.to;
        });

        StoneLabelTween.to = stone;
        StoneLabelTween.PlayForward();
        StoneLabelTween.SetOnFinished(() =>
        {
            StoneLabelTween.from = StoneLabelTween.to;
            StoneLabelTween.PlayReverse();
            DataManager.instant.uiStoneValue = StoneLabelTween.to;
        });
    }
    
    public void OnShowViewRefreshGoldAndStone() {
        // Starting from the stored values means the bars animate only the change since they were
        // last shown.
        GoldLabelTween.from    = DataManager.instant.uiGoldValue;
        GoldScrollBarTween.from = DataManager.instant.uiGoldBarValue;
        StoneLabelTween.from    = DataManager.instant.uiStoneValue;
        StoneScrollBarTween.from = DataManager.instant.uiStoneBarValue;
        GoAddGoldTween();
        GoAddStoneTween();
    }

    //不含动画的直接操作 ，主要用于从关卡中回来刷新数值
    public void RefreshGoldAndStone() {
        // Sets the values directly without tweens: the total is truncated to an int for the label
        // and floored for the bar. Capacity comes from the game value entry at 30200 plus
        // homeBoxLevel, so level 3 reads 30203. The stored ui values in DataManager are not
        // updated here.
        GoldLabelTween.GetComponent<UILabel>().text        = ((int)DataManager.instant.homeLocalData.gold).ToString();
        GoldScrollBarTween.GetComponent<UIProgressBar>().value   = (float)Math.Floor(DataManager.instant.homeLocalData.gold) / ConfigDataGameValue.id_gameValueDic[30200 + DataManager.instant.homeBoxLevel].maxSaveGold;
        StoneLabelTween.GetComponent<UILabel>().text        = ((int)DataManager.instant.homeLocalData.stone).ToString();
        // Stone capacity is read at 30600 plus homeStoneSaverLevel instead.
        StoneScrollBarTween.GetComponent<UIProgressBar>().value  = (float)Math.Floor(DataManager.instant.homeLocalData.stone) / ConfigDataGameValue.id_gameValueDic[30600 + DataManager.instant.homeStoneSaverLevel].maxSaveStone;
    }

    /// <summary>
    /// 刷新界面数据
    /// </summary>
    public virtual void Refresh<T>(T data)
    {
    }
}
