/*
 * Daily sign-in state. InitEveryDayData stores the server's day, month and today's claim state,
 * then syncs the red point and the activity button. GetEveryDayReward claims with that stored
 * month and day. GetEveryDayList filters the sign-in table to the stored month and sorts it by
 * day.
 */
using System;
using System.Collections.Generic;

public partial class ActivityModel
{
    public int EveryCurDay
    {
        get
        {
            return _everyCurDay;
        }
    }

    public bool IsGetCurEveryDayReward
    {
        get
        {
            return _todayEveryDayState == (int)RewardState.HaveReceived;
        }
    }

    // 每日签到数据
    private int _everyCurDay;
    /// <summary>
    /// Comes only from the server message; both the claim request and the list filter use it.
    /// </summary>
    private int _month;
    private int _todayEveryDayState;

    public void InitEveryDayData(GC_Show_DaySignInActivity_Msg msg)
    {
        _everyCurDay = msg.day;
        _month = msg.month;
        _todayEveryDayState = msg.state;
        // The red point shows only while today is unclaimed and the activity is open.
        if (!IsGetCurEveryDayReward && CheckActiveIsOpen((int)ActivityType.DayLogin))
        {
            Singleton<RedPointModel>.Instance.AddOrUpDateRedPt(RedPointType.EveryDay, 0);
            SetBtnState((int)ActivityType.DayLogin, true);
        }
        else
        {
            Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.EveryDay);
            SetBtnState((int)ActivityType.DayLogin, false);
        }
    }

    public void GetEveryDayReward(Action callBack)
    {
        // Sends the stored month and day, so InitEveryDayData must have run first; the state
        // changes only in the success callback.
        Singleton<NetMsgControl>.Instance.RequestActiveDaySignInReward(_month, _everyCurDay, () =>{
            _todayEveryDayState = (int)RewardState.HaveReceived;
            Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.EveryDay);
            SetBtnState((int)ActivityType.DayLogin, false);
            if (null != callBack)
            {
                callBack();
                // Clearing the captured callback keeps a repeated success call from invoking it
                // twice.
                callBack = null;
            }
        });
    }

	public List<TActivityDaySignIn> GetEveryDayList()
	{
		// Refills the shared _everyActive list, so an earlier result changes on the next call.
		_everyActive.Clear();
		TActivityDaySignIn[] every = Singleton<TActivityDaySignInManager>.Instance.GetAllItem();
		for (int i = 0; i < every.Length; i++)
		{
			if(every[i].month == _month)
			{
				_everyActive.Add(every[i]);
			}
		}
		_everyActive.Sort(sortList);
		return _everyActive;
	}
	
	private int sortList(TActivityDaySignIn a1 , TActivityDaySignIn a2)
	{
		if(a1.day > a2.day)
		{
			return 1;
		}
		else if(a1.day < a2.day)
		{
			return -1;
		}
		return 1;
	}
}
