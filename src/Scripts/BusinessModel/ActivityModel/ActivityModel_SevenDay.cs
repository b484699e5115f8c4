/*
 * Seven-day activity. InitSevenDayData stores the current day and today's claim state, then syncs
 * the red point and the button. GetSevenDayReward claims that day and marks it as received on
 * success. GetLeftTime formats the remaining time from the activity's end time in the shared
 * activity list.
 */
using System;

public partial class ActivityModel
{
    private int _sevenCurDay;            //当天
    private int _todaySeverDayState;     //当天的活动状态

    /// <summary>
    /// 获取显示当天
    /// </summary>
    public int SevenCurDay
    {
        get { return _sevenCurDay; }
    }

    /// <summary>
    /// 是否领取当天的领取奖励
    /// </summary>
    public bool IsGetCurSeverDayReward
    {
        get
        {
            return _todaySeverDayState == (int)RewardState.HaveReceived;
        }
    }

    /// <summary>
    /// 初始化七天活动数据
    /// </summary>
    /// <param name="msg"></param>
    public void InitSevenDayData(GC_Show_SevenDaysActivity_Msg msg)
    {
        _sevenCurDay = msg.day;
        _todaySeverDayState = msg.state;
        // The red point shows only while today is unclaimed and the activity is open.
        if (!IsGetCurSeverDayReward && CheckActiveIsOpen((int)ActivityType.SEVENDAYACTIVITY))
        {
            Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.SevenDay, 0);
            SetBtnState((int)ActivityType.SEVENDAYACTIVITY, true);
        }
        else
        {
            Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.SevenDay);
            SetBtnState((int)ActivityType.SEVENDAYACTIVITY, false);
        }
    }

    /// <summary>
    /// 领取七天活动奖励
    /// </summary>
    /// <param name="callBack"></param>
    public void GetSevenDayReward(Action callBack)
    {
        // Claims the stored day, so InitSevenDayData must run first; the state and the red point
        // change only in the success callback.
        Singleton<NetMsgControl>.Instance.RequestActiveSevenDaysReward(_sevenCurDay, () => {
            _todaySeverDayState = (int)RewardState.HaveReceived;
            Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.SevenDay);
            SetBtnState((int)ActivityType.SEVENDAYACTIVITY, false);
            if (null != callBack)
            {
                callBack();
                // Stops a repeated success call from invoking the callback twice.
                callBack = null;
            }
        });
    }

    public string GetLeftTime()
    {
        string time = string.Empty;
        Activity activitySevenDay = _activityList.Find(t => t.id == (int)ActivityType.SEVENDAYACTIVITY);
        if (null == activitySevenDay)
        {
            // Returns an empty string when the activity is not in the list.
            return time;
        }
        // The difference is divided by 1000 into seconds, so 3,600,000 left gives 3600; zero or
        // less shows the expired text instead.
        int leftTime = (int)((activitySevenDay.endTime - TimeUtility.LastSrvTimeNow()) / 1000);
        time = leftTime > 0 ? TimeUtility.SecondIntToDateStr(leftTime) : StrUtil.GetText("活动已过期");
        return time;
    }
}
