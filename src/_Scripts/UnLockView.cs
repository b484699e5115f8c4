/*
 * Runs the door-unlock screen that spends stone to begin an attack. Each show path calls
 * GetAllUiData, which resets doorClosed and writes the door's stone cost into costStoneLabel.
 * OnClickConfirmBtn later parses that number back out of the label and compares it with
 * UserModel's GrowStone. If the stone is short it opens a tip; otherwise it unbinds input,
 * switches the door animator and requests a battle. doorClosed, set by the return button, gates
 * both hide handlers, which count finished tweens and append centerTween as a second tween so the
 * door-closing motion plays.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

//开锁界面
public class UnLockView : ViewBase
{
    #region 属性

    /// <summary>
    /// The hide-animation handlers act only when this is true.
    /// </summary>
    public bool doorClosed = false;//是否已经锁上大门

    /// <summary>
    /// Set to AttackingView once the battle request succeeds. The parameterless OnPlayHideAnimEnd
    /// passes it to ViewManager.
    /// </summary>
    public ViewBase newView = null;//点击放大镜后要显示的界面

    public GameObject ReturnBtn;
    public GameObject ConfirmBtn;
    public Animation MainAnimation;
    public TweenPosition centerTween;
    public GameObject unlockEffect;
    public UILabel costStoneLabel;
    public UILabel HasShieldLabel;
    public GameObject HasShieldInfoBtn;
    #endregion

    #region 成员变量

    public override ViewType viewType { get { return ViewType.UnLockView; } }
    static UnLockView m_instance;
    public static UnLockView instance { get { return m_instance; } }

    #endregion

    #region 基方法

    protected override void OnEnable()
    {
        base.OnEnable();
    }
    protected override void Awake()
    {
        base.Awake();

        m_instance = this;

    }
    // Use this for initialization
    protected override void Start()
    {
        base.Start();

    }

    public override void BeginShowView(object[] args)
    {
        base.BeginShowView(args);
        GetAllUiData();
    }

    public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true)
    {
        base.BeginShowViewAsChildView(parentView, isAddDepth);
        GetAllUiData();
    }
    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners()) return false;
        // If MainAnimation is still playing when binding happens, the confirm button stays unbound
        // until the next bind.
        if (!MainAnimation.isPlaying)
        {
            UIEventListener.Get(ConfirmBtn).onClick = OnClickConfirmBtn;
        }

        UIEventListener.Get(ReturnBtn).onClick = OnClickReturnBtn;
        UIEventListener.Get(HasShieldInfoBtn).onClick = OnClickHasShieldInfoBtn;
        return true;
    }
    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(ConfirmBtn).onClick = null;
        UIEventListener.Get(ReturnBtn).onClick = null;
        UIEventListener.Get(HasShieldInfoBtn).onClick = null;
    }

    #endregion

    #region 按钮处理事件

    /// <summary>
    /// 点击返回按钮
    /// </summary>
    /// <param name="go"></param>
    void OnClickReturnBtn(GameObject go)
    {
        //播放按钮点击音效
        PlayBtnClickSound();
        // Must be set before returning so that the hide handlers finish the hide.
        doorClosed = true;

        ViewManager.instance.ShowLastView();
    }

    void OnClickConfirmBtn(GameObject go)
    {
        //播放按钮点击音效
        PlayBtnClickSound();
        string text = costStoneLabel.text;
        string reg = "[0-9]+";
        // Takes the first run of digits in the label, so "消耗120个" gives a cost of 120.
        int cost = int.Parse(Regex.Matches(text, reg)[0].Value);
        double stone = Singleton<UserModel>.Instance.GrowStone;
        // For example, with cost 120 and stone 80.6, 120 > 80.6, so the shortage is 120 − 80 = 40,
        // because stone is truncated to an int.
        if (cost > stone)
        {
            DataManager.instant.tipState = (int)TipType.UnLock;
            DataManager.instant.tipTitle = "进攻";
            DataManager.instant.tipWord = "购买所缺少的资源：\n炼金机（喵石生产机）等级越高，购买越便宜！";
            DataManager.instant.tipGoldLack = 0;
            DataManager.instant.tipStoneLack = cost - (int)stone;
            ViewManager.instance.ShowChildView(ViewType.TipView, false, 1000f);
        }
        else
        {
            // Unbinding first makes further taps do nothing while the battle request is pending.
            UnbindUIEventListeners();
            Singleton<PlayerModel>.Instance.SpawnBloodBag();
            Entity e=null;
            // Uses the first unit whose data type is Door.
            foreach (KeyValuePair<Units, UnitsData> item in DataManager.instant.currentUnitsData)
            {
                if (item.Value.type == (int)EntityType.Door)
                {
                    e = item.Key;
                    break;
                }
            }
            e.MainModelAnimator.SetInteger("targetState", 1);
            // Only after the server accepts does the callback play the open-door animation, show
            // AttackingView and refresh the cost.
            Singleton<NetMsgControl>.Instance.RequestBeginBattle(Singleton<PlayerModel>.Instance.Id, string.Empty, () =>
            {
                MainAnimation.Play("UnlockView-OpenDoor");
                newView = ViewManager.instance.ShowView(ViewType.AttackingView);
                GetAllUiData();
            });
            // Removes the centerTween that a hide handler appended, returning the list to a single
            // tween.
            if (tweenList.Count > 1)
            { tweenList.RemoveAt(1); }
        }
    }
    public void OnClickHasShieldInfoBtn(GameObject go)
    {
        DataManager.instant.tipState = (int)TipType.HasShieldInfo;
        DataManager.instant.tipTitle = "护盾时进攻";
        DataManager.instant.tipWord = "护盾期间发动进攻，将扣除6小时的护盾。"
            + "无护盾时发动进攻，会在一定时间内降低护盾生成的概率。";
        DataManager.instant.tipCommonText = "确定";
        ViewManager.instance.ShowChildView(ViewType.TipView, false, 1000f);
    }
    #endregion

    #region 一般方法

    public override void GetAllUiData()
    {
        doorClosed = false;
        // The cost comes from the settings table, keyed by the level of the loaded door.
        costStoneLabel.text = string.Format("消耗{0}个", CityInterface.GetNumberSettingValue(NumsettingType.DoorCostAndLevel, DataManager.instant.loadedDoor.level));
    }

    protected override void OnPlayShowAnimEnd()
    {
        // Each tween end increments the counter. Only when all tweens have finished does it reset
        // and either open the guide (guideState 8) or bind the listeners.
        tweenFinishCount++;
        if (tweenFinishCount == tweenList.Count)
        {
            tweenFinishCount = 0;
            if (DataManager.instant.homeLocalData.guideState == 8)
            {
                ViewManager.instance.ShowChildView(ViewType.GuideView, true, 1000f);
            }
            else
            {
                BindUIEventListeners();
            }
        }

    }

    protected override void OnPlayHideAnimEnd(ViewBase newView, object[] args)
    {
        tweenFinishCount++;
        print("隐藏动画完成数:" + tweenFinishCount);
        // Needs both all tweens finished and doorClosed set.
        if (tweenFinishCount == tweenList.Count && doorClosed)
        {
            tweenFinishCount = 0;
            // Passing "0" as the first argument keeps the view active.
            if (args == null || args.Length == 0 || args[0] != "0")
            {
                gameObject.SetActive(false);
                mIsHided = true;
            }
            //为了显示关门效果
            if (tweenList.Count < 2)
            {
                tweenList.Add(centerTween);
                tweenList[1].PlayForward();
                tweenList[1].ResetToBeginning();
            }
            HideAttachView();
            ViewManager.instance.OldViewHideFinish(newView, args);
        }
    }

    /// <summary>
    /// Unlike the override, this does not increment the counter, always deactivates the view, and
    /// reports the stored newView.
    /// </summary>
    public void OnPlayHideAnimEnd()
    {
        if (tweenFinishCount == tweenList.Count && doorClosed)
        {
            tweenFinishCount = 0;
            gameObject.SetActive(false);
            mIsHided = true;
            if (tweenList.Count < 2)
            {
                tweenList.Add(centerTween);
                tweenList[1].PlayForward();
                tweenList[1].ResetToBeginning();
            }
            HideAttachView();
            ViewManager.instance.OldViewHideFinish(newView);
        }

    }
    void OnGUI() 
	{
		// Draws a "Play" button every GUI pass that replays the open-door animation.
		if (GUILayout.Button ("Play")) {
            MainAnimation.Play("UnlockView-OpenDoor");
		}
	}
    #endregion  
}
