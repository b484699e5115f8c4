// The PvE levels part of the stand-in: each player's stars per level and the star boxes taken, the level's layout,
// its cost (TPve need / againNeed, stone) and its gold (TPve drop, the stars' share of it: TCommonConstantHoriz 76), the box
// rewards (TCommonNumberSetting types 34/35).
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public class PveRecord
	{
		public List<int> stars = new List<int>();
		public List<int> boxes = new List<int>();
		public List<int> won = new List<int>();
		public ShowItemInfo gold;
		public List<byte> steps;
	}

	public Dictionary<Role, PveRecord> pve = new Dictionary<Role, PveRecord>();

	// Every level is fought on the PvE map (Config/Map.json id 101: map 1's rail with an aid kit at (11,12)), from the door at
	// its left end (5,12) to the box at its right end (19,12), by a guard standing off that row at (10,16) looking up
	public const int PveMap = 101;

	public static List<BattleLayoutInfo> PveLayout()
	{
		return new List<BattleLayoutInfo>
		{
			new BattleLayoutInfo { code = 301, lv = 1, skin = 201, x = 5, y = 12, orientation = 2 },
			new BattleLayoutInfo { code = 302, lv = 1, skin = 101, x = 19, y = 12, orientation = 2 },
			new BattleLayoutInfo { code = 1, lv = 1, skin = 801, x = 10, y = 16, orientation = 0 },
		};
	}

	// The solution of that layout: seven steps right (PlayerOrder values)
	public static readonly int[] PveSolution = { 1, 1, 1, 1, 1, 1, 1 };

	partial void PveReplies()
	{
		handlers[NetMessageType.CG_Pve_Info] = PveInfo;
		handlers[NetMessageType.CG_Pve_Begin] = (request, replies) => PveLevel(request, replies, NetMessageType.GC_Pve_Begin, false);
		handlers[NetMessageType.CG_Pve_Plan] = (request, replies) => PveLevel(request, replies, NetMessageType.GC_Pve_Plan, true);
		handlers[NetMessageType.CG_Pve_Again] = PveAgain;
		handlers[NetMessageType.CG_Pve_Win] = PveWin;
		handlers[NetMessageType.CG_Pve_StarReward] = PveStarReward;
		handlers[NetMessageType.CG_Pve_DoubleCar] = PveDouble;
		handlers[NetMessageType.CG_Pve_SeeSolution] = PveSolutionReply;
	}

	private PveRecord Pve()
	{
		PveRecord record;
		if (!pve.TryGetValue(current.role, out record))
		{
			record = pve[current.role] = new PveRecord();
		}
		return record;
	}

	private static int TotalStars(PveRecord record)
	{
		int total = 0;
		record.stars.ForEach(s => total += s);
		return total;
	}

	// "type_id_num" of a table cell
	private static ShowItemInfo Item(string cell)
	{
		return GameConst.getShowItemInfoByStr(cell)[0];
	}

	// Takes a stone cost, the lack bought with diamonds as the door offers it (NewUnlockView); -1 (TCommonError FAILED, as
	// every refusal here) when the diamonds lack too
	private int PayStone(string cell)
	{
		return PayLack(current.role, 4, Item(cell).itemNum) ? 0 : -1;
	}

	private void PveInfo(MsgReader request, List<MsgWriter> replies)
	{
		CG_Pve_Info_Msg asked = new CG_Pve_Info_Msg();
		asked.Read(request);
		PveRecord record = Pve();
		GC_Pve_Info_Msg msg = new GC_Pve_Info_Msg { type = asked.type, totalStar = TotalStars(record) };
		msg.starList.AddRange(record.stars);
		msg.rewardList.AddRange(record.boxes);
		replies.Add(Reply(NetMessageType.GC_Pve_Info, msg.Write));
	}

	// Begin shows the level, Plan enters it and takes its cost; a level past the first one not yet won is refused
	private void PveLevel(MsgReader request, List<MsgWriter> replies, int id, bool pay)
	{
		CG_Pve_Begin_Msg asked = new CG_Pve_Begin_Msg();
		asked.Read(request);
		TPve level = Singleton<TPveManager>.Instance.GetItem(asked.id);
		GC_Pve_Begin_Msg msg = new GC_Pve_Begin_Msg { mapId = PveMap };
		if (level == null || asked.id > Pve().stars.Count + 1)
		{
			msg.feedback = -1;
		}
		else
		{
			msg.feedback = pay ? PayStone(level.need) : 0;
			msg.battleLayoutInfoList = PveLayout();
			msg.reward.Add(Item(level.drop));
		}
		replies.Add(Reply(id, msg.Write));
		if (pay)
		{
			PushResources(replies);
		}
	}

	private void PveAgain(MsgReader request, List<MsgWriter> replies)
	{
		CG_Pve_Again_Msg asked = new CG_Pve_Again_Msg();
		asked.Read(request);
		TPve level = Singleton<TPveManager>.Instance.GetItem(asked.id);
		GC_Pve_Again_Msg msg = new GC_Pve_Again_Msg { feedback = level == null ? -1 : PayStone(level.againNeed) };
		replies.Add(Reply(NetMessageType.GC_Pve_Again, msg.Write));
		PushResources(replies);
	}

	// A win keeps the level's best stars and gives the stars' share of its gold; a give-up (no star) keeps and gives nothing
	private void PveWin(MsgReader request, List<MsgWriter> replies)
	{
		CG_Pve_Win_Msg asked = new CG_Pve_Win_Msg();
		asked.Read(request);
		PveRecord record = Pve();
		TPve level = Singleton<TPveManager>.Instance.GetItem(asked.id);
		GC_Pve_Win_Msg msg = new GC_Pve_Win_Msg { star = asked.star };
		if (level == null || asked.id > record.stars.Count + 1)
		{
			msg.feedback = -1;
		}
		else if (asked.star > 0)
		{
			if (asked.id > record.stars.Count)
			{
				record.stars.Add(0);
			}
			record.stars[asked.id - 1] = Math.Max(record.stars[asked.id - 1], asked.star);
			record.won.Add(asked.id);
			record.steps = asked.steps;
			ShowItemInfo gold = Item(level.drop);
			string[] shares = TCommonConstantHorizManager.Instance.GetItem(76, true).value.Split('|');
			gold.itemNum = gold.itemNum * int.Parse(shares[Math.Min(asked.star, 3)]) / 100;
			Give(current.role, gold.itemType, gold.itemNum);
			record.gold = gold;
			msg.reward.Add(gold);
		}
		replies.Add(Reply(NetMessageType.GC_Pve_Win, msg.Write));
		PushResources(replies);
	}

	// The next box (count = boxes taken + 1) opens once the stars reach its consume (type 34); its reward is type 35
	private void PveStarReward(MsgReader request, List<MsgWriter> replies)
	{
		CG_Pve_StarReward_Msg asked = new CG_Pve_StarReward_Msg();
		asked.Read(request);
		PveRecord record = Pve();
		TCommonNumberSetting box = Singleton<TCommonNumberSettingManager>.Instance.GetItem(34, asked.boxId);
		TCommonNumberSetting reward = Singleton<TCommonNumberSettingManager>.Instance.GetItem(35, asked.boxId);
		GC_Pve_StarReward_Msg msg = new GC_Pve_StarReward_Msg();
		if (box == null || asked.boxId != record.boxes.Count + 1 || TotalStars(record) < int.Parse(box.consume))
		{
			msg.feedback = -1;
		}
		else
		{
			record.boxes.Add(asked.boxId);
			if (reward != null)
			{
				msg.reward.AddRange(GameConst.getShowItemInfoByStr(reward.consume));
			}
		}
		msg.rewardList.AddRange(record.boxes);
		replies.Add(Reply(NetMessageType.GC_Pve_StarReward, msg.Write));
		Grant(msg.reward, replies);
	}

	// Doubling the gold of the level just won, once, with a double card (or one bought)
	private void PveDouble(MsgReader request, List<MsgWriter> replies)
	{
		CG_Pve_DoubleCar_Msg asked = new CG_Pve_DoubleCar_Msg();
		asked.Read(request);
		PveRecord record = Pve();
		TPve level = Singleton<TPveManager>.Instance.GetItem(asked.id);
		GC_Pve_DoubleCar_Msg msg = new GC_Pve_DoubleCar_Msg();
		if (level == null || !record.won.Contains(asked.id) || !UseDoubleCard())
		{
			msg.feedback = -1;
		}
		else
		{
			record.won.Remove(asked.id);
			msg.mul = 2;
			msg.addGold = record.gold.itemNum;
			Give(current.role, record.gold.itemType, msg.addGold);
		}
		replies.Add(Reply(NetMessageType.GC_Pve_DoubleCar, msg.Write));
		PushAttributes(replies);
		PushResources(replies);
	}

	private void PveSolutionReply(MsgReader request, List<MsgWriter> replies)
	{
		CG_Pve_SeeSolution_Msg asked = new CG_Pve_SeeSolution_Msg();
		asked.Read(request);
		GC_Pve_SeeSolution_Msg msg = new GC_Pve_SeeSolution_Msg();
		msg.stepList.AddRange(PveSolution);
		replies.Add(Reply(NetMessageType.GC_Pve_SeeSolution, msg.Write));
	}
}
