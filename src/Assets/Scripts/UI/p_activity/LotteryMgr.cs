/*
 * Keeps the client's lottery state: a queue of the latest draw results, which the wheel animation
 * consumes one by one, the total draw count, and the claimed milestone boxes, identified by their
 * draw count threshold. SetLotteryReward, InitBoxDoneList (when the count is above zero), new box
 * claims and the reward request callback all recalculate red points. The drop and box tables are
 * loaded lazily by initTableList. When the animation ends, showGetReward sends the claim request
 * and shows the drop rewards, then shows the conversion rewards in a second panel after a short
 * delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class LotteryMgr : Singleton<LotteryMgr>
{

    /// <summary>
    /// 奖励队列
    /// </summary>
    private Queue<ActivityStateBean> rewardQue;

    /// <summary>
    /// Holds the result list last given to SetLotteryReward itself, not a copy; showGetReward reads
    /// it.
    /// </summary>
    private List<ActivityStateBean> rewardList;

    /// <summary>
    /// 表格配置列表
    /// </summary>
    private List<TActivityLuckDrawDrop> tableList;

    /// <summary>
    /// Results with state 1, which are shown a second time with their conversion rewards.
    /// </summary>
    private List<ActivityStateBean> conversionList;
    /// <summary>
    /// Draw count thresholds of the boxes already claimed.
    /// </summary>
    private List<int> boxDoneList;

    private List<TSelfNumberSetting> boxItemData;

    /// <summary>
    /// Total draws: set from the login message and raised by one for each result received.
    /// </summary>
    private int _lotteryCount = 0;

    public int LotteryCount { get { return _lotteryCount; } }

    public bool HavePrize { get { return rewardQue.Count > 0; } }

    public LotteryMgr()
    {
        initQueue();
        boxDoneList = new List<int>();
        conversionList = new List<ActivityStateBean>();        
    }

    //初始化 奖励队列
    private void initQueue()
    {
        // Clearing rewardList also clears the list object kept from the last SetLotteryReward
        // call, which is the caller's own list.
        if (rewardQue == null) { rewardQue = new Queue<ActivityStateBean>(); rewardList = new List<ActivityStateBean>(); }
        rewardQue.Clear();
        rewardList.Clear();
    }

    private void initTableList()
    {
        // Each table loads only when it is missing or empty, so after Init has cleared it, the
        // table is reloaded on its next use.
        if (tableList == null || tableList.Count <= 0)
        {
            tableList = new List<TActivityLuckDrawDrop>();
            tableList.AddRange(Singleton<TActivityLuckDrawDropManager>.Instance.GetAllItem());
        }

        if (boxItemData == null || boxItemData.Count <= 0)
        {
            boxItemData = new List<TSelfNumberSetting>();
            boxItemData.AddRange(Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(32));
        }
    }

    public void Init()
    {
        if (rewardQue != null) { rewardQue.Clear(); }
        // Init leaves boxDoneList and the draw count unchanged.
        if (tableList != null) { tableList.Clear(); }
        if (boxItemData != null) { boxItemData.Clear(); }
    }

    public void SetLotteryReward(List<ActivityStateBean> list)
    {
        initQueue();

        for (int i = 0; i < list.Count; i++)
        {
            rewardQue.Enqueue(list[i]);
            _lotteryCount++;
        }
        rewardList = list;

        checkBoxRedPt();
    }

    //登录时返回
    public void InitBoxDoneList(GC_Show_LuckDrawInfo_Msg msg)
    {
        boxDoneList.Clear();
        boxDoneList.AddRange(msg.ids);

        _lotteryCount = msg.count;
        if (_lotteryCount > 0) { checkBoxRedPt(); }
    }

    //客户端的红点逻辑需要根据服务端同步的数据来取判断是否设置
    //首次上线，服务端推送抽奖次数
    //当达到某个宝箱对应的抽奖次数时，记录该宝箱可领取
    //当领取之后，从队列中移除该宝箱
    public void checkBoxRedPt()
    {        
        initTableList();
        // When activity 1 is not open, no red point is added or removed.
        if (!Singleton<ActivityModel>.Instance.CheckActiveIsOpen(1)) { return; }
        for (int i = 0; i < boxItemData.Count; i++)
        {
            int num = boxItemData[i].count;

            // A box gets a red point keyed by its threshold when it is reached and not yet
            // claimed. With 12 draws and boxes at 10 and 20, box 10 is marked unless it was
            // claimed, and box 20 is cleared.
            if (_lotteryCount >= num && !BoxIsDone(num))
            {
                Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.Lottery, num);
            }
            else
            {
                Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Lottery, num);
            }
        }

        //有抽奖道具

        if (Singleton<UserModel>.Instance.GetResourceNum(GoodsType.LOTTERY) > 0)
        {
            // Key 1000 is kept apart from the box thresholds and marks that the player holds
            // lottery items.
            Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.Lottery, 1000);
        }
        else
        {
            Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Lottery, 1000);
        }
    }

    
    public void UpdateBoxDoneList(int boxId)
    {
        // Duplicate ids are ignored and trigger no red point update.
        if (!boxDoneList.Contains(boxId)) { boxDoneList.Add(boxId); checkBoxRedPt(); }
    }

    public bool BoxIsDone(int boxId) { return boxDoneList.Contains(boxId); }

    public int getBoxIndex(int count)
    {
        // This yields 0 when no box has that count, and it needs boxItemData to have been loaded
        // by initTableList.
        return boxItemData.FindIndex(t=>t.count==count) + 1;
    }

    private ActivityStateBean GetItemByQueue()
    {
        if (rewardQue.Count > 0)
        {
            return rewardQue.Dequeue();
        }
        return null;
    }

    public TActivityLuckDrawDrop GetQueueFirstItem()
    {
        initTableList();

        // This dequeues, so each call consumes one result. It returns null when the queue is empty
        // or no drop row has the result's id.
        ActivityStateBean item = GetItemByQueue();
        if (item == null)
        {
            return null;
        }

        TActivityLuckDrawDrop GetItem = tableList.Find(t => t.ID == item.id);
        return GetItem;
    }

    public List<ShowItemInfo> GetDrawDropList(int slot)
    {
        initTableList();

        List<ShowItemInfo> infoList = new List<ShowItemInfo>();

        for (int i = 0; i < tableList.Count; i++)
        {
            if (tableList[i].slot == slot)
            {
                List<TypeAndValue> data = GameConst.getTypeAndValueByStr(tableList[i].drop);
                // Rows whose drop string parses to nothing are skipped.
                if (data == null || data.Count <= 0) { continue; }
                TypeAndValue tmpFirst = data[0];

                ShowItemInfo info = new ShowItemInfo();

                info.itemType = tmpFirst.type;
                info.itemId = tmpFirst.id;
                info.itemNum = tmpFirst.value;

                infoList.Add(info);
            }
        }

        return infoList;
    }

    public void showGetReward()
    {
        conversionList.Clear();
        for (int i = 0; i < rewardList.Count; i++)
        {
            if (rewardList[i].state == 1)
            {
                conversionList.Add(rewardList[i]);
            }
        }

        // With no results, nothing is requested or shown.
        if (rewardList.Count > 0)
        {            
            SendServerToGet();

            // Closing the drop panel triggers showConver, which waits 0.3 s before showing the
            // conversions.
            showReward(RewardFrom.RewardList, GetShowItemInfoList(rewardList, false),10, showConver);

        }

    }

    private void showConver()
    {
        DataManager.instant.DelayFuncHandle(waitShow, 300/1000f, showConversionList);
    }

    private IEnumerator waitShow(float time,Action Call)
    {
        yield return new WaitForSeconds(time);
        Call();
    }

   
    private void showConversionList()
    {
        if (conversionList.Count > 0)
        {
            showReward(RewardFrom.Convert, GetShowItemInfoList(conversionList, true), 11);
        }
    }

    private List<RewardData> GetShowItemInfoList(List<ActivityStateBean> list, bool isConve)
    {
        List<RewardData> infoList = new List<RewardData>();

        for (int i = 0; i < list.Count; i++)
        {
            TActivityLuckDrawDrop data = null;
            if (isConve)
            {
                data = Singleton<TActivityLuckDrawDropManager>.Instance.GetItem(list[i].id);
            }
            else
            {
                data = Singleton<TActivityLuckDrawDropManager>.Instance.GetItem(list[i].id);
            }
            if (data == null) { continue; }
            // Drop rewards read the drop column and also carry the valuable flag; conversion
            // rewards read the conversion column.
            string content = !isConve ? data.drop : data.conversion;
            List<TypeAndValue> tmpList = GameConst.getTypeAndValueByStr(content);
            if (tmpList == null || tmpList.Count <= 0) { continue; }

            // Each parsed entry becomes one reward, so a row with three entries adds three.
            for (int j = 0; j < tmpList.Count; j++)
            {
                TypeAndValue tmp = tmpList[j];
                RewardData info = new RewardData();
                info.itemType = tmp.type;
                info.itemId = tmp.id;
                info.itemNum = tmp.value;
                if (!isConve) info.IsValuable = data.valuables == 1;
                infoList.Add(info);
            }

        }

        return infoList;
    }

    private void showReward(RewardFrom from, List<RewardData> list,int idx, Action CloseCall = null)
    {
        Singleton<UIMgr>.Instance.ShowRewardPanel(
          from, list, -330 * 10, CloseCall);
    }

    private void SendServerToGet()
    {
        Singleton<NetMsgControl>.Instance.RequestActiveLotteryReward(
        delegate()
        {
            // After the server answers, the red points are recomputed.
            checkBoxRedPt();
        },
        null, true); 
    }
}
