/*
 * Drives the child view shown when the cat dies during an attack. It offers to buy a life for
 * stones or to give up. The price is half the door's numeric setting at the loaded door's level,
 * and it is written into StoneLackLabel. The buy button reads the price back from that label and,
 * if the player is short, opens the stone tip with the amount missing. Hiding waits for every hide
 * tween before deactivating.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
[AddComponentMenu("Scripts/Views/CatDiedView")]
public class CatDiedView : ViewBase
{
    private static CatDiedView m_instance;
    public UILabel StoneLackLabel;
    public GameObject BuyLifeBtn;
    public GameObject GiveUpBtn;

    public override ViewType viewType
    {
        get { return ViewType.CatDiedView; }
    }

    public static CatDiedView instance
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

    public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true)
    {
        base.BeginShowViewAsChildView(parentView, isAddDepth);
        this.GetAllUiData();
        Notification.Push<string>(NotificationType.Sounds, (int)SoundsEvent.PlayMusic, "scene music02");
    }

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
        {
            return false;
        }
        UIEventListener.Get(BuyLifeBtn).onClick = OnClickBuyLifeBtn;
        UIEventListener.Get(GiveUpBtn).onClick = OnClickGiveUpBtn;
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(BuyLifeBtn).onClick = null;
        UIEventListener.Get(GiveUpBtn).onClick = null;
    }

    void OnClickBuyLifeBtn(GameObject go)
    {
        PlayBtnClickSound();
        // The price is parsed back from the label text that GetAllUiData wrote, so that label must
        // hold a whole number.
        int stonePrice = int.Parse(StoneLackLabel.text);
        int haveStone = Singleton<UserModel>.Instance.GrowStone;
        if (int.Parse(this.StoneLackLabel.text) > haveStone)
        {
            // Tip state 10 sets up the missing-stone tip. For example, a price of 37 with 20
            // stones gives a lack of 17 and no gold lack.
            DataManager.instant.tipState = 10;
            DataManager.instant.tipTitle = "喵石不足";
            DataManager.instant.tipWord = "购买所缺少的资源：\n金矿（喵石生产器）等级越高，购买越便宜！";
            DataManager.instant.tipGoldLack = 0;
            DataManager.instant.tipStoneLack = stonePrice - haveStone;
            ViewManager.instance.ShowChildView(ViewType.TipView, false, 1000);
            return;
        }
    }

    void OnClickGiveUpBtn(GameObject go)
    {
        PlayBtnClickSound();
        ViewManager.instance.ShowChildView(ViewType.GiveUpTipView, true, 1000);
    }


    public override void GetAllUiData()
    {
        int doorLevel = 1;
        List<UnitsData> wallUnitsList = new List<UnitsData>();
        DataManager.instant.TryUnitsDataList(DataManager.instant.matcherLocalData.units, out wallUnitsList);
        foreach (UnitsData data in wallUnitsList)
        {
            if (data.type == 301)
            {
                doorLevel = data.level;
            }
        }

        // The division is integer division, so a setting of 75 gives a price of 37.
        this.StoneLackLabel.text = CityInterface.GetNumberSettingValue(NumsettingType.DoorCostAndLevel, DataManager.instant.loadedDoor.level) /2+ string.Empty;
    }


    protected override void OnPlayHideAnimEnd(ViewBase newView, object[] args)
    {
        // Each finished hide tween calls this method, and the teardown below runs only on the last
        // one.
        tweenFinishCount++;

        Debug.Log("隐藏动画完成数:" + tweenFinishCount);

        if (tweenFinishCount == tweenList.Count)
        {
            tweenFinishCount = 0;

            // Passing "0" as the first argument keeps the view active. The object cast makes this
            // a reference comparison, so only the same interned "0" instance, such as a string
            // literal, matches.
            if (args == null || args.Length == 0 || args[0] != (object)"0")
            {
                gameObject.SetActive(false);
                mIsHided = true;
            }

            HideAttachView();

            // ViewManager is told the old view has finished hiding only after the attached views
            // are hidden.
            ViewManager.instance.OldViewHideFinish(newView, args);
        }
    }

}
