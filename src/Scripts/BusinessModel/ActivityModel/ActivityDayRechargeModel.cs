/*
 * Tracks the daily recharge activity. The server supplies the state of each tier and of the box,
 * and the last tier bought is recorded locally. InitDRData replaces that state and syncs the red
 * point and the activity button through CheckActiveIsOpen and SetBtnState from the main
 * ActivityModel part. sendGetDrRechargeBox changes the state after a box claim, and updateDr
 * changes it after a purchase.
 */
using System.Collections.Generic;

public partial class ActivityModel
{
	/// <summary>
	/// Init allocates this list, and the constructor runs Init; each InitDRData call then replaces
	/// the contents in full.
	/// </summary>
	private List<ActivityStateBean> dayRechageList;
	
	/// <summary>
	/// 当日宝箱领取状态
	/// </summary>
	private int boxstate;

	/// <summary>
	/// 展示获得的奖励
	/// </summary>
	/// <param name="list">奖励列表</param>
	public void ShowGetReward(List<ShowItemInfo> list)
	{
		Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, list, 0.0f);
	}
	
	/// <summary>
	/// True only for ReadyReceived; HaveReceived and any other state give false.
	/// </summary>
	public bool CanGetDrBox
	{
		get { return boxstate == (int)RewardState.ReadyReceived; }
	}


    /// <summary>
    /// 记录最近购买的档次
    /// </summary>
    public int CurDrBuyID
    {
        get { return _curBuyID; }
        set { _curBuyID = value; }
    }
    /// <summary>
    /// Stays -1 until a purchase sets it; updateDr uses it to find the tier to mark.
    /// </summary>
    private int _curBuyID = -1;

	/// <summary>
	/// 获取服务器每日充值信息
	/// </summary>
	/// <param name="msg"></param>
	public void InitDRData(GC_DayRechargeActivity_Msg msg)
	{
		dayRechageList.Clear();
		// Clear followed by AddRange makes the list mirror the message, so tiers missing from
		// msg.stateList are dropped.
		dayRechageList.AddRange(msg.stateList);
		boxstate = msg.state;
        // A claimable box in a closed activity clears the red point and the button flag, just as a
        // claimed box does.
        if (CanGetDrBox && CheckActiveIsOpen((int)ActivityType.DAYRECHARGE))
        {
            Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.DayRecharge);
            SetBtnState((int)ActivityType.DAYRECHARGE, true);
        }
        else
        {
            Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.DayRecharge);
            SetBtnState((int)ActivityType.DAYRECHARGE, false);
        }
	}
	
	/// <summary>
	/// 获取服务器充值信息
	/// </summary>
	/// <param name="drID">充值ID</param>
	/// <returns></returns>
	public ActivityStateBean getDrCharge(int drID)
	{
		// Returns null when no tier has that id.
		return dayRechageList.Find(t => t.id == drID);
	}
	
	/// <summary>
	/// 统一展示展示奖励
	/// </summary>
	/// <param name="list">奖励列表</param>
	public void showDrReward(List<ShowItemInfo> list)
	{
		Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, list, 0.0f);
	}

    /// <summary>
    /// 向服务器请求领取每日充值宝箱
    /// </summary>
    /// <param name="callBack"> 领取成功回调 </param>
	public void sendGetDrRechargeBox(System.Action callBack = null, System.Action deful = null)
	{
		// When the box is not ready, no request is sent and neither callback runs.
		if (boxstate == (int)RewardState.ReadyReceived)
		{
			Singleton<NetMsgControl>.Instance.RequestDayRechargeGetBoxReward(() =>
			{
				// The state changes only on success, so a failed request leaves the box claimable.
				boxstate = (int)RewardState.HaveReceived;
				if (callBack != null)
				{
					callBack.Invoke();
				}
                Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.DayRecharge);
                SetBtnState((int)ActivityType.DAYRECHARGE, false);
			},
            () => {
                if (null != deful)
                {
                    deful();
                }
            }, true);
		}
	}
	
	/// <summary>
	/// 每日充值成功后刷新
	/// </summary>
	public void updateDr()
	{
		// If no tier matches CurDrBuyID the list is left as is, but an open activity view is still
		// refreshed.
		int index = dayRechageList.FindIndex(t => t.id == CurDrBuyID);
		if (index >= 0)
		{
			dayRechageList[index].state = (int)RewardState.HaveReceived;
		}
		
		if (ActiveCenterView.Instance.IsOpen)
		{
			ActivePageType page = ActiveCenterView.Instance.CurShowPage;
			ActiveCenterView.Instance.RefreshContent(page, false);
		}
	}
}
