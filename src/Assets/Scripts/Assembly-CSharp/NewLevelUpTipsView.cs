/*
 * Shows what a map level-up would bring and starts it. Refresh finds the highest level the
 * player's cups reach and sums the gold, diamond and stone rewards of every level between the
 * current map level and that one. It also lists the guards those levels unlock in a grid of
 * LvUpGaurdItem and shows the configured diamond cost for the target level. The confirm button
 * sends an advance-map request whose callback enters map edit mode and closes this panel and the
 * home view. LvUpGaurdItem draws one guard icon from an element id, using that element's default
 * skin.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewLevelUpTipsView : APanelBase
{
    private GameObject closeBtn;
    private GameObject awardPrefab;

    private UITable Row1table;
    private UILabel AwardGoldLabel;
    private UILabel AwardStoneLabel;
    private UILabel AwardDiamondLabel;

    private UITable Row2Table;
    private UIScrollView Row2ScrollView;
    private UISprite box1;
    private UILabel box1Label;
    private UISprite box2;
    private UILabel box2Label;
    private GameObject confirmBtn;
    private UILabel diamondLabel;

    private UILabel Label_Title;
    private UILabel Label_left;
    private UILabel Label_right;
    private UILabel label_tips;
    private UILabel label_confirm;
    private UIScrollView GuardScroll;
    private UIGridGroup<LvUpGaurdItem> Grid_Guard;

    public NewLevelUpTipsView() { this.isFilm = true; }
    public static NewLevelUpTipsView Instance { get { return Singleton<NewLevelUpTipsView>.Instance; } }

    public override void Init()
    {
        base.Init();
        AwardGoldLabel = UIUtility.GetComponent<UILabel>(Trans, "GoldLabel");
        AwardStoneLabel = UIUtility.GetComponent<UILabel>(Trans, "StoneLabel");
        AwardDiamondLabel = UIUtility.GetComponent<UILabel>(Trans, "DiamondLabel");
        Row1table = UIUtility.GetComponent<UITable>(Trans, "Row1");
        Row2Table = UIUtility.GetComponent<UITable>(Trans, "Table");
        Row2ScrollView = UIUtility.GetComponent<UIScrollView>(Trans, "Row2");
        box1Label = UIUtility.GetComponent<UILabel>(Trans, "Box1Label");
        box2Label = UIUtility.GetComponent<UILabel>(Trans, "Box2Label");
        diamondLabel = UIUtility.GetComponent<UILabel>(Trans, "DimandLabel");
        closeBtn = Control("Button_Close");
        confirmBtn = Control("ConfirmBtn");
        GuardScroll = UIUtility.GetComponent<UIScrollView>(Trans, "Row2");
        Grid_Guard = new UIGridGroup<LvUpGaurdItem>();
        Grid_Guard.setObj(UIUtility.Control("Grid_Gurad", m_gameobj));
        Label_Title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
        Label_left = UIUtility.GetComponent<UILabel>(Trans, "Label_left");
        Label_right = UIUtility.GetComponent<UILabel>(Trans, "Label_right");
        label_tips = UIUtility.GetComponent<UILabel>(Trans, "Label1");
        label_confirm = UIUtility.GetComponent<UILabel>(confirmBtn.transform, "Label");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(closeBtn, OnClick, true);
        UIUtility.BindClickEvent(confirmBtn, OnClick, true);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(closeBtn);
        UIUtility.RemoveClickEvent(confirmBtn);
    }

    public override void Refresh()
    {
        int unlockedCount = Singleton<UserModel>.Instance.Cup / int.Parse(Singleton<TCommonNumberSettingManager>.Instance.GetItem(20, true).consume) + 1;
        int awardGold = 0, awardStone = 0, awardDiamond = 0;
        int currentMaxLvl = Singleton<UserModel>.Instance.MapLevel + 1;
        // Type-20 entries pair a cup threshold (consume) with a level (count). After Reverse they
        // are scanned from the last entry to the first, and the first threshold the cups meet sets
        // maxLvl. For example, with reversed thresholds 3000, 2000 and 1000 for levels 5, 4 and 3
        // and a cup total of 2500, maxLvl is 4; if no threshold is met it stays 0.
        List<TSelfNumberSetting> goldAwardList = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(20);
        goldAwardList.Reverse();
        int maxLvl = 0;
        for (int i = 0; i < goldAwardList.Count; i++)
            if (Singleton<UserModel>.Instance.Cup >= int.Parse(goldAwardList[i].consume))
            {
                maxLvl = goldAwardList[i].count;
                break;
            }
        // Levels from one above the current map level up to maxLvl inclusive are summed. With map
        // level 2 and maxLvl 4 that is levels 3 and 4; when maxLvl is not above the current level,
        // nothing is added.
        for (; currentMaxLvl <= maxLvl; currentMaxLvl++)
        {
            string rewardstr = CityInterface.GetNumberSettingStringValue(NumsettingType.MapLevelUpReward, currentMaxLvl);
            // Each reward string is a '|'-separated list of '_'-separated fields. The first field
            // picks the resource (2 gold, 3 diamond, 4 stone) and the third is the amount, so
            // "2_x_500" adds 500 gold; any other type is skipped.
            string[] keyValues = rewardstr.Split('|');
            string icon = string.Empty, boxIcon = string.Empty, text = string.Empty;
            foreach (string kv in keyValues)
            {
                string[] keyValue = kv.Split('_');
                switch (keyValue[0])
                {
                    case "2":
                        awardGold += int.Parse(keyValue[2]);
                        break;
                    case "3":
                        awardDiamond += int.Parse(keyValue[2]);
                        break;
                    case "4":
                        awardStone += int.Parse(keyValue[2]);
                        break;
                }
            }
        }
        box1Label.text = Singleton<UserModel>.Instance.MapLevel + "";
        box2Label.text = maxLvl + "";
        TCommonNumberSetting[] tcns = Singleton<TCommonNumberSettingManager>.Instance.GetAllItem();
        // The diamond cost is the consume text of type-21 entries whose count equals maxLvl. If
        // several entries match, the last one wins; if none match, the label keeps its previous
        // text.
        foreach (TCommonNumberSetting t in tcns)
            if ((t.type == 21) && (System.Convert.ToInt32(t.count) == maxLvl))
                diamondLabel.text = t.consume;

        // Each label is made pixel-perfect after its text changes, and Row1table is repositioned
        // at the end to lay out the resized labels.
        UIUtility.Safe_NGUI(ref AwardGoldLabel, "+" + awardGold);
        AwardGoldLabel.MakePixelPerfect();
        UIUtility.Safe_NGUI(ref AwardStoneLabel, "+" + awardStone);
        AwardStoneLabel.MakePixelPerfect();
        UIUtility.Safe_NGUI(ref AwardDiamondLabel, "+" + awardDiamond);
        AwardDiamondLabel.MakePixelPerfect();
        // Guards come from the same level span as the rewards: above the current map level and up
        // to maxLvl.
        List<int> a = GetLevelUpGuards(Singleton<UserModel>.Instance.MapLevel, maxLvl);

        if (Grid_Guard != null)
            Grid_Guard.DefaultRefresh(a, 0);
        GuardScroll.ResetPosition();
        UIUtility.Safe_NGUI(ref box1, "box_bg_" + Singleton<UserModel>.Instance.MapLevel);
        UIUtility.Safe_NGUI(ref box2, "box_bg_" + Singleton<UserModel>.Instance.MapLevel);
        Row1table.Reposition();
        RefreshLabel();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Only the close and confirm buttons are bound, so every click that is not on close is
        // treated as confirm.
        if (obj.Equals(closeBtn))
            CloseUI();
        else
        {
            // The level-up edit flags are set before the request, so they are already in place
            // when the callback switches to map edit mode.
            DataManager.instant.isLevelUpEdit = true;
            Singleton<MapModel>.Instance.EditType = EditType.LevelUp;
            NewMapEdittView.subMode = NewMapEditMode.LevelUp;
            // 这里是请求发送给服务器，服务器返回后再进入地图编辑模式
            Singleton<NetMsgControl>.Instance.RequestAdvanceMap(delegate
            {
                DataManager.instant.TransformMode(TransformModeType.ToMapEditMode);
                CloseUI();
                Singleton<UIMgr>.Instance.CloseUI(UIPanelName.NewHomeView);
            }, null, true);
        }
    }

    /// <summary>
    /// Collects the actionType of every element whose nonzero openArenaLv lies above curLv and at
    /// most targetLv, in table order. For curLv 2 and targetLv 4, elements opening at 3 or 4 are
    /// kept, and those at 2 or 0 are not.
    /// </summary>
    private List<int> GetLevelUpGuards(int curLv, int targetLv)
    {
        List<int> l = new List<int>();
        TElement[] list = Singleton<TElementManager>.Instance.GetAllItem();
        for (int i = 0; i < list.Length; i++)
        {
            if (list[i].openArenaLv != 0 && list[i].openArenaLv <= targetLv && list[i].openArenaLv > curLv)
            {
                l.Add(list[i].actionType);
            }
        }
        return l;
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        UIUtility.Safe_NGUI(ref Label_Title, StrUtil.GetText("晋级奖励"));
        UIUtility.Safe_NGUI(ref Label_left, StrUtil.GetText("解锁守卫"));
        UIUtility.Safe_NGUI(ref Label_right, StrUtil.GetText("任务宝箱"));
        UIUtility.Safe_NGUI(ref label_tips, StrUtil.GetText("晋级后，对方观看你的解法需要消耗"));
        UIUtility.Safe_NGUI(ref label_confirm, StrUtil.GetText("开始晋级"));
    }
}

public class LvUpGaurdItem : AItemBase
{

    /// <summary>
    /// 守卫的icon
    /// </summary>
    private UISprite Icon;

    public LvUpGaurdItem() { }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        Icon = UIUtility.GetComponent<UISprite>(Trans, "Head");
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh(data);
        // The data is converted to an element id, and the sprite name joins it with the id of that
        // element's default skin, so element 5 with skin 12 gives "upgrade_5_12". The sprite is
        // then snapped with a 1.2 factor.
        int el = System.Convert.ToInt32(data);
        TSkin t = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(el);
        UIUtility.Safe_NGUI(ref Icon, string.Format("upgrade_{0}_{1}", el, t.ID));
        UIUtility.Snap_Sprite(Icon, 1.2f, false);
    }
}
