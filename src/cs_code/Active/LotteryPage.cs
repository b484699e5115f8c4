/*
 * Lottery page with single-draw and ten-draw buttons, a ticket counter, a row of LotteryItem slots
 * handed to LotteryCtr, and reward boxes unlocked by total draw count. setObj builds the widgets
 * and the sorted box list once. RefreshContent must follow it, because it loads the draw costs
 * that DoLottery parses and registers the account-update listener that CloseUI removes. A draw
 * checks the ticket balance and offers a diamond purchase when it is short; otherwise it asks the
 * server and calls LotteryCtr.StartLottery on success.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LotteryPage : AItemBase
{
    private GameObject lot1Btn;
    private GameObject lot10Btn;

    private UILabel lot1Need;
    private UILabel lot10Need;
    private UILabel lottery_have;

    private GameObject lotItem;
    private LotteryCtr lotteryCtr;

    private GameObject boxitem;
    private UIActionGridGroup<LotteryBoxItem> boxGroup;
    private List<LotteryItem> itemGroup;
    private TSelfNumberSetting onceTs;
    private TSelfNumberSetting tenTs;
    private List<TSelfNumberSetting> boxDataList;

    private LotteryType curChooseType;

    private UILabel once_title;
    private UILabel ten_title;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        lot1Btn = UIUtility.Control("lottery_1", m_gameobj);
        lot10Btn = UIUtility.Control("lottery_10", m_gameobj);

        lotItem = UIUtility.Control("list_item", m_gameobj);
        boxitem = UIUtility.Control("boxitem", m_gameobj);

        lot1Need = UIUtility.GetComponent<UILabel>(lot1Btn.transform, "lottery1_need");
        lot10Need = UIUtility.GetComponent<UILabel>(lot10Btn.transform, "lottery10_need");
        lottery_have = UIUtility.GetComponent<UILabel>(Trans, "lottery_have");
        once_title = UIUtility.GetComponent<UILabel>(lot1Btn.transform, "Label_title");
        ten_title = UIUtility.GetComponent<UILabel>(lot10Btn.transform, "Label_title");

        // Reuses a LotteryCtr already on list_item or adds one, and initialises it in either case.
        lotteryCtr = lotItem.GetComponent<LotteryCtr>();
        if (lotteryCtr == null)
            lotteryCtr = lotItem.AddComponent<LotteryCtr>();

        if (lotteryCtr != null)
            lotteryCtr.Init();

        itemGroup = new List<LotteryItem>();

        // Each direct child of list_item becomes one LotteryItem, in hierarchy order. That order
        // is what showGetTimes indexes and what RefreshContent numbers from 1.
        foreach (var child in lotItem.transform)
        {
            var trans = child as Transform;
            var item = UIUtility.CreateItemNoClone<LotteryItem>(trans.gameObject);
            itemGroup.Add(item);
        }

        UIUtility.BindClickEvent(lot1Btn, OnClick);
        UIUtility.BindClickEvent(lot10Btn, OnClick);

        boxDataList = new List<TSelfNumberSetting>();
        // Box entries come from setting group 32 and are sorted by ascending count. The count is
        // both the draw threshold and the box id used in DoOpenBox.
        boxDataList.AddRange(Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(32));
        boxDataList.Sort(sortNsList);

        boxGroup = new UIActionGridGroup<LotteryBoxItem>();
        boxGroup.setObj(UIUtility.Control("right_box", m_gameobj), SortUtility.SortByNameUp);
    }

    public void RefreshContent(Action callback = null)
    {
        EventDispatcher.Instance.AddEventListener(GameEvent.Game_Account_Update, OnHandle);

        for (int i = 0; i < itemGroup.Count; i++)
        {
            itemGroup[i].SetIndex(i + 1);
        }

        // Group 33 entries 1 and 2 hold the single and ten-draw costs. Their consume strings are
        // shown as-is here and parsed as integers in DoLottery.
        onceTs = Singleton<TSelfNumberSettingMgr>.Instance.GetItem(33, 1);
        tenTs = Singleton<TSelfNumberSettingMgr>.Instance.GetItem(33, 2);
        UIUtility.Safe_NGUI(ref lot1Need, onceTs.consume);
        UIUtility.Safe_NGUI(ref lot10Need, tenTs.consume);

        RefreshMoney();
        RefreshBox();

        if (callback != null)
        {
            callback();
            callback = null;
        }
        RefPrefabLabel();
    }

    /// <summary>
    /// Sorts ascending by count, so counts 10, 5, 20 become 5, 10, 20. Equal counts return 0, and
    /// List.Sort may leave those in any order.
    /// </summary>
    private int sortNsList(TSelfNumberSetting t1, TSelfNumberSetting t2)
    {
        if (t1.count < t2.count)
            return -1;

        if (t1.count > t2.count)
            return 1;

        return 0;
    }

    private void OnHandle(BaseEvent obj)
    {
        RefreshMoney();
        RefreshBox();
    }

    private void RefreshMoney()
    {
        if (lot1Need == null)
            return;

        UIUtility.Safe_NGUI(ref lottery_have, Singleton<UserModel>.Instance.GetResourceNum(GoodsType.LOTTERY));
    }

    private void RefreshBox()
    {
        boxGroup.Refresh(boxDataList, (item, value) =>
        {
            item.OnClickEvent = BoxOnClick;
        });
    }

    private void BoxOnClick(LotteryBoxItem item)
    {
        DoOpenBox(item.info);
    }

    /// <summary>
    /// 执行抽奖
    /// </summary>
    public void DoLottery(LotteryType type)
    {
        // The chosen type is stored so that GotoBuy can retry the same kind of draw after a
        // purchase.
        curChooseType = type;

        // Example: if tenTs.consume is "10" and the player holds 7 tickets, 7 < 10 sends them to
        // the purchase prompt with num 10 instead of requesting the draw.
        int costNum = type == LotteryType.Once ? int.Parse(onceTs.consume) : int.Parse(tenTs.consume);

        if (Singleton<UserModel>.Instance.GetResourceNum(GoodsType.LOTTERY) < costNum)
        {
            showBuyTips(costNum);
            return;
        }

        RequestLottery(type);
    }

    private void RequestLottery(LotteryType type)
    {
        Singleton<NetMsgControl>.Instance.RequestActiveDoLottery((int)type, () =>
        {
            // LotteryCtr is started with this page only after the server accepts the draw, and the
            // ticket count is then redrawn.
            lotteryCtr.StartLottery(this);
            RefreshMoney();
        });
    }

    private void showBuyTips(int num)
    {
        TMiaoElf tMiao = Singleton<MiaoElfDataMgr>.Instance.getTMiaoElfByType(8);
        // The displayed price is tMiao.need times num, which is the full draw cost: with need 20
        // and num 10 it shows 200.
        NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("抽奖券不足"), StrUtil.GetText("是否消耗钻石兑换抽奖券？"), GotoBuy, null, 3, tMiao.need * num);
    }

    private void GotoBuy()
    {
        // Resource id 8 is bought for a single draw and 9 for a ten-draw, quantity 1. On success
        // the draw is requested directly, without checking the ticket balance again.
        int id = curChooseType == LotteryType.Once ? 8 : 9;

        Singleton<NetMsgControl>.Instance.RequestBuyResource(id, 1, () => RequestLottery(curChooseType));
    }

    public void showGetTimes(int idx)
    {
        // Indices at or beyond the slot count are ignored.
        if (itemGroup == null || itemGroup.Count <= 0 || itemGroup.Count <= idx)
            return;

        itemGroup[idx].AddGetTimes();
    }

    public void InitGetTimes()
    {
        for (int i = 0; i < itemGroup.Count; i++)
        {
            itemGroup[i].InitGetTimes();
        }
    }

    /// <summary>
    /// 执行开箱
    /// </summary>
    public void DoOpenBox(TSelfNumberSetting item)
    {
        if (item == null)
            return;

        // The box's count is both its id and the number of draws needed to claim it.
        int boxId = item.count;

        // 完成需要的抽奖次数, 并且没有领取过
        if ((Singleton<LotteryMgr>.Instance.LotteryCount >= boxId) && !Singleton<LotteryMgr>.Instance.BoxIsDone(boxId))
        {
            Singleton<NetMsgControl>.Instance.RequestActiveLotteryRewardCount(boxId, () =>
            {
                // The box is marked done locally only after the server confirms the claim.
                Singleton<LotteryMgr>.Instance.UpdateBoxDoneList(boxId);
            });
        }
        else
        {
            // Below the threshold, or once the box is claimed, its consume string is parsed as a
            // reward list and shown as a preview. For example, a box with count 30 at 25 draws
            // lands here.
            var itemlist = GameConst.getShowItemInfoByStr(item.consume);
            Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Show, itemlist, -3300f);
        }
    }

    #region 点击事件

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!CanClick())
            return;

        if (obj.Equals(lot1Btn))
        {
            DoLottery(LotteryType.Once);
        }
        else if (obj.Equals(lot10Btn))
        {
            DoLottery(LotteryType.Ten);
        }
    }

    public override void CloseUI()
    {
        base.CloseUI();
        // Removes the account-update listener added in RefreshContent, so ticket and box refreshes
        // stop once the page is closed.
        EventDispatcher.Instance.RemoveEventListener(GameEvent.Game_Account_Update, OnHandle);
    }

    #endregion

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        RefPrefabLabel();
        if (boxGroup != null)
        {
            boxGroup.RefreshLabel();
        }

        // itemGroup is not null-checked, so RefreshLabel needs setObj to have run first.
        for (int i = 0; i < itemGroup.Count; i++)
        {
            itemGroup[i].RefreshLabel();
        }
    }

    private void RefPrefabLabel()
    {
        UIUtility.Safe_NGUI(ref once_title, StrUtil.GetText("抽一次"));
        UIUtility.Safe_NGUI(ref ten_title, StrUtil.GetText("抽十次"));
    }
}
