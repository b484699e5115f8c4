// The activity centre's part of the stand-in (10005-10041): which activities are open, the seven-day gift and the daily
// sign-in (one a day, from the tables TActivitySevenDays / TActivityDaySignIn), the month and lifetime cards (bought
// through pay, then one gift a day), the fish shop, the lottery, the daily recharge and the share gift.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public Dictionary<Role, ActivityRecord> activities = new Dictionary<Role, ActivityRecord>();

	partial void ActivityReplies()
	{
		handlers[10017] = ShowActivities;
		handlers[10018] = (request, replies) => replies.Add(Reply(10019, new GC_Show_SevenDaysActivity_Msg { day = Active().Day, state = Active().sevenTaken == Active().Day ? 2 : 1 }.Write));
		handlers[10020] = SevenDaysReward;
		handlers[10022] = ShowSignIn;
		handlers[10025] = SignInReward;
		handlers[10038] = ShowCard;
		handlers[10040] = CardReward;
		handlers[10026] = (request, replies) => replies.Add(Reply(10027, new GC_Show_LuckShopInfo_Msg { ids = new List<int>(Array.ConvertAll(TActivityLuckDrawShopManager.Instance.GetAllItem(), t => t.ID)) }.Write));
		handlers[10028] = (request, replies) => replies.Add(Reply(10029, new GC_Buy_LuckShop_Msg { feedback = -1 }.Write));
		handlers[10007] = (request, replies) => replies.Add(Reply(10008, new GC_Get_EvaluationSharing_ActivityInfo_Msg { activityId = (int)ActivePageType.SharePage, pushState = 1 }.Write));
		handlers[10009] = (request, replies) => replies.Add(Reply(10010, new GC_Get_EvaluationSharing_ActivitySaveState_Msg().Write));
		handlers[10011] = (request, replies) => replies.Add(Reply(10012, new GC_DayRechargeActivity_Msg().Write));
		handlers[10030] = (request, replies) => replies.Add(Reply(10031, new GC_Show_LuckDrawInfo_Msg().Write));
	}

	public ActivityRecord Active()
	{
		ActivityRecord record;
		if (!activities.TryGetValue(current.role, out record))
		{
			activities[current.role] = record = new ActivityRecord();
		}
		return record;
	}

	// Every activity of TActivitySummary that is open; a red point where today's gift is still to take
	private void ShowActivities(MsgReader request, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		GC_Show_Activity_Msg msg = new GC_Show_Activity_Msg();
		foreach (TActivitySummary summary in TActivitySummaryManager.Instance.GetAllItem())
		{
			bool red = summary.ID == (int)ActivityType.SEVENDAYACTIVITY ? record.sevenTaken != record.Day : summary.ID == (int)ActivityType.DayLogin && !record.SignedToday;
			msg.activityList.Add(new Activity { id = summary.ID, isOpen = summary.openClose, red = red ? 1 : 0, endTime = record.EndTime });
		}
		replies.Add(Reply(10000, msg.Write));
	}

	// Today's gift of the seven days, once
	private void SevenDaysReward(MsgReader request, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		GC_Reward_SevenDaysActivity_Msg msg = new GC_Reward_SevenDaysActivity_Msg();
		TActivitySevenDays day = TActivitySevenDaysManager.Instance.GetItem(request.readInt(), true);
		if (day == null || day.ID != record.Day || record.sevenTaken == record.Day)
		{
			msg.feedback = -1;
			replies.Add(Reply(10021, msg.Write));
			return;
		}
		record.sevenTaken = record.Day;
		msg.rewardList = GameConst.getShowItemInfoByStr(day.prop);
		replies.Add(Reply(10021, msg.Write));
		Grant(msg.rewardList, replies);
	}

	// The sign-in counts the days signed: today is the next one, or the last one once signed
	private void ShowSignIn(MsgReader request, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		GC_Show_DaySignInActivity_Msg msg = new GC_Show_DaySignInActivity_Msg();
		msg.month = 1;
		msg.day = record.SignedToday ? record.signed : record.signed + 1;
		msg.state = record.SignedToday ? 2 : 1;
		replies.Add(Reply(10023, msg.Write));
	}

	private void SignInReward(MsgReader request, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		int month = request.readInt();
		int day = request.readInt();
		TActivityDaySignIn row = Array.Find(TActivityDaySignInManager.Instance.GetAllItem(), t => t.month == month && t.day == day);
		GC_Reward_DaySignInActivity_Msg msg = new GC_Reward_DaySignInActivity_Msg();
		if (row == null || record.SignedToday || day != record.signed + 1)
		{
			msg.feedback = -1;
			replies.Add(Reply(10024, msg.Write));
			return;
		}
		record.signed++;
		record.lastSigned = DateTime.UtcNow.Date;
		msg.rewardList = GameConst.getShowItemInfoByStr(row.prop);
		replies.Add(Reply(10024, msg.Write));
		Grant(msg.rewardList, replies);
	}

	// The cards: 0 none, 1 today's gift to take, 2 taken (month card first, then the lifetime card)
	private void ShowCard(MsgReader request, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		GC_Show_Card_Msg msg = new GC_Show_Card_Msg();
		msg.endTime = record.monthCardEnd;
		bool month = record.monthCardEnd > Now();
		msg.beans.Add(new ActivityStateBean { id = 1, state = !month ? 0 : record.monthTaken == DateTime.UtcNow.Date ? 2 : 1 });
		msg.beans.Add(new ActivityStateBean { id = 2, state = !record.lifetimeCard ? 0 : record.yearTaken == DateTime.UtcNow.Date ? 2 : 1 });
		replies.Add(Reply(10039, msg.Write));
	}

	// A card holder's gift of the day (TCommonConstantHoriz 103 month, 106 lifetime)
	private void CardReward(MsgReader request, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		int type = request.readInt();
		bool month = type == 1;
		GC_Reward_Card_Msg msg = new GC_Reward_Card_Msg();
		bool holder = month ? record.monthCardEnd > Now() : record.lifetimeCard;
		if (!holder || (month ? record.monthTaken : record.yearTaken) == DateTime.UtcNow.Date)
		{
			msg.feedback = -1;
			replies.Add(Reply(10041, msg.Write));
			return;
		}
		if (month)
		{
			record.monthTaken = DateTime.UtcNow.Date;
		}
		else
		{
			record.yearTaken = DateTime.UtcNow.Date;
		}
		msg.rewardList = GameConst.getShowItemInfoByStr(TCommonConstantHorizManager.Instance.GetItem(month ? 103 : 106).value);
		replies.Add(Reply(10041, msg.Write));
		Grant(msg.rewardList, replies);
	}
}

// One player's activities: the first day is the day of the first look
public class ActivityRecord
{
	public DateTime start = DateTime.UtcNow.Date;
	public int sevenTaken;
	public int signed;
	public DateTime lastSigned;
	public long monthCardEnd;
	public bool lifetimeCard;
	public DateTime monthTaken;
	public DateTime yearTaken;

	public int Day
	{
		get { return (DateTime.UtcNow.Date - start).Days + 1; }
	}

	public bool SignedToday
	{
		get { return lastSigned == DateTime.UtcNow.Date; }
	}

	public long EndTime
	{
		get { return new DateTimeOffset(start.AddDays(7)).ToUnixTimeMilliseconds(); }
	}
}
