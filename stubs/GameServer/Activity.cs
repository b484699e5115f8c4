// The activity centre's part of the stand-in (10005-10041): which activities are open, the seven-day gift and the daily
// sign-in (one a day, from the tables TActivitySevenDays / TActivityDaySignIn), the month and lifetime cards (bought
// through pay, then one gift a day), the fish shop, the lottery, the daily recharge and the share gift.
// The lottery's tickets (GoodsType 16) and the fish (13, 14) that it drops and the fish shop takes are kept here.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public Dictionary<Role, ActivityRecord> activities = new Dictionary<Role, ActivityRecord>();
	private Random random = new Random();

	partial void ActivityReplies()
	{
		handlers[NetMessageType.CG_Show_Activity] = ShowActivities;
		handlers[NetMessageType.CG_Show_SevenDaysActivity] = (request, replies) => replies.Add(Reply(NetMessageType.GC_Show_SevenDaysActivity, new GC_Show_SevenDaysActivity_Msg { day = Active().Day, state = Active().sevenTaken == Active().Day ? 2 : 1 }.Write));
		handlers[NetMessageType.CG_Reward_SevenDaysActivity] = SevenDaysReward;
		handlers[NetMessageType.CG_Show_DaySignInActivity] = ShowSignIn;
		handlers[NetMessageType.CG_Reward_DaySignInActivity] = SignInReward;
		handlers[NetMessageType.CG_Show_Card] = ShowCard;
		handlers[NetMessageType.CG_Reward_Card] = CardReward;
		handlers[NetMessageType.CG_Show_LuckShopInfo] = (request, replies) => replies.Add(Reply(NetMessageType.GC_Show_LuckShopInfo, new GC_Show_LuckShopInfo_Msg { ids = new List<int>(Array.ConvertAll(TActivityLuckDrawShopManager.Instance.GetAllItem(), t => t.ID)) }.Write));
		handlers[NetMessageType.CG_Buy_LuckShop] = BuyLuckShop;
		handlers[NetMessageType.CG_Get_EvaluationSharing_ActivityInfo] = (request, replies) => replies.Add(Reply(NetMessageType.GC_Get_EvaluationSharing_ActivityInfo, new GC_Get_EvaluationSharing_ActivityInfo_Msg { activityId = (int)ActivePageType.SharePage, pushState = 1 }.Write));
		handlers[NetMessageType.CG_Get_EvaluationSharing_ActivitySaveState] = (request, replies) => replies.Add(Reply(NetMessageType.GC_Get_EvaluationSharing_ActivitySaveState, new GC_Get_EvaluationSharing_ActivitySaveState_Msg().Write));
		handlers[NetMessageType.CG_DayRechargeActivity] = ShowDayRecharge;
		handlers[NetMessageType.CG_GetBoxReward] = DayRechargeBox;
		handlers[NetMessageType.CG_Show_LuckDrawInfo] = (request, replies) => replies.Add(Reply(NetMessageType.GC_Show_LuckDrawInfo, new GC_Show_LuckDrawInfo_Msg { count = Active().Draws, ids = Active().BoxesTaken }.Write));
		handlers[NetMessageType.CG_Use_LuckDraw] = LuckDraw;
		handlers[NetMessageType.CG_Reward_LuckDraw] = LuckDrawReward;
		handlers[NetMessageType.CG_Reward_LuckDrawCount] = LuckDrawBox;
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
		replies.Add(Reply(NetMessageType.GC_Show_Activity, msg.Write));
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
			replies.Add(Reply(NetMessageType.GC_Reward_SevenDaysActivity, msg.Write));
			return;
		}
		record.sevenTaken = record.Day;
		msg.rewardList = GameConst.getShowItemInfoByStr(day.prop);
		replies.Add(Reply(NetMessageType.GC_Reward_SevenDaysActivity, msg.Write));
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
		replies.Add(Reply(NetMessageType.GC_Show_DaySignInActivity, msg.Write));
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
			replies.Add(Reply(NetMessageType.GC_Reward_DaySignInActivity, msg.Write));
			return;
		}
		record.signed++;
		record.lastSigned = DateTime.UtcNow.Date;
		msg.rewardList = GameConst.getShowItemInfoByStr(row.prop);
		replies.Add(Reply(NetMessageType.GC_Reward_DaySignInActivity, msg.Write));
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
		replies.Add(Reply(NetMessageType.GC_Show_Card, msg.Write));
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
			replies.Add(Reply(NetMessageType.GC_Reward_Card, msg.Write));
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
		replies.Add(Reply(NetMessageType.GC_Reward_Card, msg.Write));
		Grant(msg.rewardList, replies);
	}

	// Gives the activity's own items (fish, tickets) to the record and the others to the role, then pushes both
	private void GrantItems(List<ShowItemInfo> items, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		foreach (ShowItemInfo item in items)
		{
			if (record.items.ContainsKey(item.itemType))
			{
				record.items[item.itemType] += item.itemNum;
			}
		}
		Grant(items, replies);
		PushActivityItems(replies);
	}

	// The push of the fish and the tickets (13003)
	private void PushActivityItems(List<MsgWriter> replies)
	{
		GC_UpdateItemInfoList_Msg msg = new GC_UpdateItemInfoList_Msg { maxCup = current.role.MaxCup };
		foreach (KeyValuePair<int, int> item in Active().items)
		{
			msg.UpdateItemInfoList.Add(new UpdateItemInfo { itemType = item.Key, itemNum = item.Value });
		}
		replies.Add(Reply(NetMessageType.GC_UpdateItemInfoList, msg.Write));
	}

	// A fish-shop exchange takes its buyTypePar of fish (buytype 13 small, 14 big) and gives its drop
	private void BuyLuckShop(MsgReader request, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		TActivityLuckDrawShop row = TActivityLuckDrawShopManager.Instance.GetItem(request.readInt(), true);
		GC_Buy_LuckShop_Msg msg = new GC_Buy_LuckShop_Msg();
		if (row == null || !record.items.ContainsKey(row.buytype) || record.items[row.buytype] < row.buyTypePar)
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_Buy_LuckShop, msg.Write));
			return;
		}
		record.items[row.buytype] -= row.buyTypePar;
		msg.rewardList = GameConst.getShowItemInfoByStr(row.drop);
		replies.Add(Reply(NetMessageType.GC_Buy_LuckShop, msg.Write));
		GrantItems(msg.rewardList, replies);
	}

	// A draw (type 1 once, 2 ten times) costs the tickets of TCommonNumberSetting 33; each drop is picked by the weights
	// of TActivityLuckDrawDrop and given when the client asks for them (10034)
	private void LuckDraw(MsgReader request, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		int type = request.readInt();
		TCommonNumberSetting cost = TCommonNumberSettingManager.Instance.GetItem(33, type);
		GC_Use_LuckDraw_Msg msg = new GC_Use_LuckDraw_Msg();
		if (cost == null || record.items[16] < int.Parse(cost.consume))
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_Use_LuckDraw, msg.Write));
			return;
		}
		record.items[16] -= int.Parse(cost.consume);
		TActivityLuckDrawDrop[] drops = TActivityLuckDrawDropManager.Instance.GetAllItem();
		int total = 0;
		foreach (TActivityLuckDrawDrop drop in drops)
		{
			total += drop.weight;
		}
		for (int i = 0; i < (type == 1 ? 1 : 10); i++)
		{
			int pick = random.Next(total);
			TActivityLuckDrawDrop won = Array.Find(drops, d => (pick -= d.weight) < 0);
			record.drawn.Add(won.ID);
			msg.rewardList.Add(new ActivityStateBean { id = won.ID });
		}
		record.Draws += msg.rewardList.Count;
		replies.Add(Reply(NetMessageType.GC_Use_LuckDraw, msg.Write));
		PushActivityItems(replies);
	}

	private void LuckDrawReward(MsgReader request, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		List<ShowItemInfo> items = new List<ShowItemInfo>();
		foreach (int id in record.drawn)
		{
			items.AddRange(GameConst.getShowItemInfoByStr(TActivityLuckDrawDropManager.Instance.GetItem(id).drop));
		}
		record.drawn.Clear();
		replies.Add(Reply(NetMessageType.GC_Reward_LuckDraw, new GC_Reward_LuckDraw_Msg().Write));
		GrantItems(items, replies);
	}

	// The box of so many draws today (TCommonNumberSetting 32), once a day
	private void LuckDrawBox(MsgReader request, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		int count = request.readInt();
		TCommonNumberSetting box = TCommonNumberSettingManager.Instance.GetItem(32, count);
		GC_Reward_LuckDrawCount_Msg msg = new GC_Reward_LuckDrawCount_Msg();
		if (box == null || record.Draws < count || record.BoxesTaken.Contains(count))
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_Reward_LuckDrawCount, msg.Write));
			return;
		}
		record.BoxesTaken.Add(count);
		msg.rewardList = GameConst.getShowItemInfoByStr(box.consume);
		replies.Add(Reply(NetMessageType.GC_Reward_LuckDrawCount, msg.Write));
		GrantItems(msg.rewardList, replies);
	}

	// The daily recharge packs (TTailyRecharge): 2 once paid today, else 1; the day's box is ready (1) once a pack was
	// paid today, taken 2, else 0. Pay answers unpaid, so nothing is paid here.
	private void ShowDayRecharge(MsgReader request, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		GC_DayRechargeActivity_Msg msg = new GC_DayRechargeActivity_Msg();
		foreach (TTailyRecharge pack in TTailyRechargeManager.Instance.GetAllItem())
		{
			msg.stateList.Add(new ActivityStateBean { id = pack.ID, state = record.PaidToday.Contains(pack.ID) ? 2 : 1 });
		}
		msg.state = record.PaidToday.Count == 0 ? 0 : record.boxTaken == DateTime.UtcNow.Date ? 2 : 1;
		replies.Add(Reply(NetMessageType.GC_DayRechargeActivity, msg.Write));
	}

	// The day's box gives the meow stone of the packs paid today
	private void DayRechargeBox(MsgReader request, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		GC_GetBoxReward_Msg msg = new GC_GetBoxReward_Msg();
		if (record.PaidToday.Count == 0 || record.boxTaken == DateTime.UtcNow.Date)
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_GetBoxReward, msg.Write));
			return;
		}
		record.boxTaken = DateTime.UtcNow.Date;
		foreach (int id in record.PaidToday)
		{
			string stone = TTailyRechargeManager.Instance.GetItem(id).meowStone;
			if (!string.IsNullOrEmpty(stone))
			{
				msg.rewardList.AddRange(GameConst.getShowItemInfoByStr(stone));
			}
		}
		replies.Add(Reply(NetMessageType.GC_GetBoxReward, msg.Write));
		GrantItems(msg.rewardList, replies);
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
	// small fish, big fish, lottery tickets
	public Dictionary<int, int> items = new Dictionary<int, int> { { 13, 0 }, { 14, 0 }, { 16, 0 } };
	// the lottery's drops not yet given, the draws and boxes of the day
	public List<int> drawn = new List<int>();
	private DateTime drawDay;
	private int draws;
	private List<int> boxesTaken = new List<int>();
	// the daily recharge packs paid on payDay, the day the box was taken
	public DateTime payDay;
	public List<int> paid = new List<int>();
	public DateTime boxTaken;
	// the first-recharge gift: 0 before a paid recharge, 1 to claim, 2 claimed
	public int firstCharge;

	public int Day
	{
		get { return (DateTime.UtcNow.Date - start).Days + 1; }
	}

	public bool SignedToday
	{
		get { return lastSigned == DateTime.UtcNow.Date; }
	}

	public int Draws
	{
		get { return drawDay == DateTime.UtcNow.Date ? draws : 0; }
		set { NewDrawDay(); draws = value; }
	}

	public List<int> BoxesTaken
	{
		get { NewDrawDay(); return boxesTaken; }
	}

	private void NewDrawDay()
	{
		if (drawDay != DateTime.UtcNow.Date)
		{
			drawDay = DateTime.UtcNow.Date;
			draws = 0;
			boxesTaken.Clear();
		}
	}

	public List<int> PaidToday
	{
		get { return payDay == DateTime.UtcNow.Date ? paid : new List<int>(); }
	}

	public long EndTime
	{
		get { return new DateTimeOffset(start.AddDays(7)).ToUnixTimeMilliseconds(); }
	}
}
