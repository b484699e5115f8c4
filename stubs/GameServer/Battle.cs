// The attack part of the stand-in: the opponent a search finds (another player's record; a first search on a server
// with no other player opens one), the battle fought on the opponent's base, and the battles kept as the players'
// attack and defense logs and replays, and the defender's solution a give-up may watch.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public class Battle
	{
		public long id;
		public Account attacker;
		public Account defender;
		public int type;
		// the log id of the attack a back attack (type 2) answers
		public long revenges;
		// fought on a base whose shield ran: it took nothing from it
		public bool shielded;
		public int stars;
		public int gold;
		public int cup;
		public bool doubled;
		public long time;
		public string aidkitPos = "";
		// the attacker's message on it (a TExpression id, 0 none)
		public int message;
		public List<int> steps = new List<int>();
		public List<RewardBean> rewards = new List<RewardBean>();

		// The record's mark: 2 a friend's spar (a direct match), 1 the shield's zero loss, 0 what was lost
		public int Status
		{
			get { return type == 3 ? 2 : shielded ? 1 : 0; }
		}
	}

	// The battles fought, in order (a battle's id is its place + 1)
	public List<Battle> battles = new List<Battle>();

	// Each attacker's battle under way, from its search to its result
	public Dictionary<Account, Battle> fighting = new Dictionary<Account, Battle>();

	// The spots of the home map's buildings (Config/Map.json id 1, defaultUnits: code -> x, y)
	static readonly Dictionary<int, int[]> Spots = new Dictionary<int, int[]>
	{
		{ 301, new[] { 5, 12 } }, { 302, new[] { 21, 10 } }, { 303, new[] { 2, 4 } },
		{ 304, new[] { 2, 8 } }, { 305, new[] { 2, 16 } }, { 306, new[] { 2, 20 } },
	};

	partial void BattleReplies()
	{
		handlers[NetMessageType.CG_SearchOpponent] = SearchOpponent;
		handlers[NetMessageType.CG_BeginBattle] = (request, replies) =>
		{
			replies.Add(Reply(NetMessageType.GC_BeginBattle, new GC_BeginBattle_Msg { feedback = GoesOn(request, true) }.Write));
			PushResources(replies);
			PushAttributes(replies);
		};
		handlers[NetMessageType.CG_AgainBeginBattle] = (request, replies) => replies.Add(Reply(NetMessageType.GC_AgainBeginBattle, new GC_AgainBeginBattle_Msg { feedback = GoesOn(request, false) }.Write));
		handlers[NetMessageType.CG_SaveArchives] = SaveArchives;
		handlers[NetMessageType.CG_WinBattle] = WinBattle;
		handlers[NetMessageType.CG_UserDoubleCard] = DoubleGold;
		handlers[NetMessageType.CG_GetDefenseRecordList] = RecordList;
		handlers[NetMessageType.CG_GetDefenseRecordSolution] = RecordSolution;
		handlers[NetMessageType.CG_SeeSolution] = SeeSolution;
	}

	// A player's base as the attacker meets it: the buildings on their spots, the guards where the layout puts them
	public static List<BattleLayoutInfo> BaseOf(Role role)
	{
		List<BattleLayoutInfo> units = new List<BattleLayoutInfo>();
		foreach (ElementInfo element in role.elements)
		{
			LayoutInfo placed = role.layout.layoutInfoList.Find(l => l.layoutid == element.id);
			int[] spot = placed != null ? new[] { placed.x, placed.y, placed.orientation } : Spots.ContainsKey(element.code) ? new[] { Spots[element.code][0], Spots[element.code][1], 2 } : null;
			if (spot != null)
			{
				units.Add(new BattleLayoutInfo { code = element.code, lv = element.lv, skin = element.useSkin, x = spot[0], y = spot[1], orientation = spot[2] });
			}
		}
		return units;
	}

	// 1 a match (the first other player; one is opened if there is none), 2 a back attack on the log's battle id,
	// 3 a direct match on a player's uid. A search costs the map's cost in gold (TCommonNumberSetting 15; the lack bought
	// with diamonds, as the game offers it)
	private void SearchOpponent(MsgReader request, List<MsgWriter> replies)
	{
		int type = request.readInt();
		long id = request.readLong();
		Account opponent;
		if (type == 1)
		{
			opponent = accounts.Find(a => a != current && a.role != null);
			if (opponent == null)
			{
				opponent = Open("opponent", "");
				opponent.role = new Role("喵喵" + opponent.uid, "");
			}
		}
		else if (type == 2)
		{
			opponent = id > 0 && id <= battles.Count && battles[(int)id - 1].defender == current && !Revenged(id) ? battles[(int)id - 1].attacker : null;
		}
		else
		{
			opponent = accounts.Find(a => a != current && a.role != null && a.uid == id);
		}
		GC_SearchOpponent_Msg msg = new GC_SearchOpponent_Msg { stype = type, name = "", image = "", aidkitPos = "" };
		int cost = type == 1 ? CityInterface.GetNumberSettingValue(NumsettingType.MapCostAndLevel, current.role.lv) : 0;
		if (opponent == null || !PayLack(current.role, 1, cost))
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_SearchOpponent, msg.Write));
			return;
		}
		Role role = opponent.role;
		Battle battle = fighting[current] = new Battle { attacker = current, defender = opponent, type = type, revenges = type == 2 ? id : 0, shielded = role.shieldTime > Now() };
		msg.uid = opponent.uid;
		msg.name = role.name;
		msg.image = role.image;
		msg.tmpcup = msg.cup = role.cup;
		msg.tmpgold = msg.gold = msg.growupgold = role.gold;
		msg.mapid = role.mapid;
		msg.battleLayoutInfoList = BaseOf(role);
		// What each result (0 to 3 stars) would bring: a tenth of the opponent's gold a star, 10 cups a star, 10 lost on a
		// defeat; nothing in a spar or on a shielded base
		bool nothing = type == 3 || battle.shielded;
		for (int stars = 0; stars <= 3; stars++)
		{
			battle.rewards.Add(new RewardBean { gold = nothing ? 0 : role.gold * stars / 10, cup = nothing ? 0 : stars == 0 ? -10 : 10 * stars });
		}
		msg.rewardList = battle.rewards;
		replies.Add(Reply(NetMessageType.GC_SearchOpponent, msg.Write));
		PushResources(replies);
	}

	// Whether the attack of that log id was answered by a back attack fought
	private bool Revenged(long id)
	{
		return battles.Exists(b => b.type == 2 && b.revenges == id);
	}

	// Begin (uid, the aid kit's spot) and again (uid): the battle under way with that opponent goes on. Beginning opens
	// the opponent's door for its stones (TCommonNumberSetting 3 at the door's level, as NewUnlockView shows them; the lack
	// bought with diamonds, as it offers), but a direct match's, which has no door (NewAttackView). An attacker whose shield
	// runs loses 2 hours of it (NewUnlockView: 进攻扣除2小时护盾)
	private int GoesOn(MsgReader request, bool begin)
	{
		long uid = request.readLong();
		Battle battle;
		if (!fighting.TryGetValue(current, out battle) || battle.defender.uid != uid)
		{
			return -1;
		}
		if (begin)
		{
			if (battle.type != 3 && !PayLack(current.role, 4, CityInterface.GetNumberSettingValue(NumsettingType.DoorCostAndLevel, ElementsOf(battle.defender.role, UnitType.Door)[0].Level)))
			{
				return -1;
			}
			if (battle.type != 3 && current.role.shieldTime > Now())
			{
				current.role.shieldTime -= 2 * 3600000L;
			}
			battle.aidkitPos = request.readUTF();
		}
		return 0;
	}

	private void SaveArchives(MsgReader request, List<MsgWriter> replies)
	{
		CG_SaveArchives_Msg asked = new CG_SaveArchives_Msg();
		asked.Read(request);
		Battle battle;
		GC_SaveArchives_Msg msg = new GC_SaveArchives_Msg();
		if (fighting.TryGetValue(current, out battle))
		{
			battle.steps = asked.steps;
		}
		else
		{
			msg.feedback = -1;
		}
		replies.Add(Reply(NetMessageType.GC_SaveArchives, msg.Write));
	}

	// The result (uid, stars, the cat's steps): the battle goes to the logs, its gold and cups pass between the two
	private void WinBattle(MsgReader request, List<MsgWriter> replies)
	{
		long uid = request.readLong();
		int stars = Math.Clamp(request.readInt(), 0, 3);
		List<int> steps = new List<int>();
		for (int count = request.readInt(); count > 0; count--)
		{
			steps.Add(request.readByte());
		}
		Battle battle;
		GC_WinBattle_Msg msg = new GC_WinBattle_Msg();
		if (!fighting.Remove(current, out battle) || battle.defender.uid != uid)
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_WinBattle, msg.Write));
			return;
		}
		battle.stars = msg.stars = stars;
		battle.steps = steps;
		battle.gold = battle.rewards[stars].gold;
		battle.cup = battle.rewards[stars].cup;
		battle.time = Now();
		battles.Add(battle);
		battle.id = msg.logId = battles.Count;
		Give(current.role, 1, battle.gold);
		battle.defender.role.gold -= battle.gold;
		current.role.SetCup(Math.Max(0, current.role.cup + battle.cup));
		battle.defender.role.SetCup(Math.Max(0, battle.defender.role.cup - battle.cup));
		replies.Add(Reply(NetMessageType.GC_WinBattle, msg.Write));
		PushResources(replies);
		Progress(TaskType.Attack, replies);
		if (stars == 3)
		{
			Progress(TaskType.PerfectWin, replies);
		}
		if (stars == 0)
		{
			Progress(battle.defender.role, TaskType.Defend, replies);
		}
	}

	// A double card doubles the gold of the last battle won, once
	private void DoubleGold(MsgReader request, List<MsgWriter> replies)
	{
		Battle battle = battles.FindLast(b => b.attacker == current);
		GC_UserDoubleCard_Msg msg = new GC_UserDoubleCard_Msg();
		if (battle == null || battle.gold == 0 || battle.doubled || !UseDoubleCard())
		{
			msg.feedback = -1;
		}
		else
		{
			msg.mul = 2;
			msg.addGold = battle.gold;
			Give(current.role, 1, battle.gold);
			battle.doubled = true;
		}
		replies.Add(Reply(NetMessageType.GC_UserDoubleCard, msg.Write));
		PushAttributes(replies);
		PushResources(replies);
	}

	// Takes a double card, or with none left one bought for its diamonds (TMiaoElf 3, as the result view offers it); false
	// when the diamonds lack too
	private bool UseDoubleCard()
	{
		Role role = current.role;
		role.RecoverCards(Now());
		if (role.doubleCard < 1)
		{
			return Pay(role, 3, Singleton<TMiaoElfManager>.Instance.GetItem(3).need);
		}
		role.doubleCard--;
		return true;
	}

	// 1 the battles on the player's base, 2 the player's attacks, the latest first
	private void RecordList(MsgReader request, List<MsgWriter> replies)
	{
		int type = request.readInt();
		GC_GetDefenseRecordList_Msg msg = new GC_GetDefenseRecordList_Msg();
		foreach (Battle battle in battles)
		{
			Account other = type == 1 ? battle.attacker : battle.defender;
			if ((type == 1 ? battle.defender : battle.attacker) == current)
			{
				msg.defenseRecordInfoList.Insert(0, new DefenseRecordInfo
				{
					id = battle.id, uid = other.uid, name = other.role.name, image = other.role.image, tmpcup = other.role.cup,
					gold = type == 1 ? -battle.gold : battle.gold, cup = type == 1 ? -battle.cup : battle.cup, start = battle.stars, status = battle.Status,
					canCounterattack = type != 1 ? 0 : battle.type == 3 ? 1 : battle.type == 2 ? 3 : Revenged(battle.id) ? 2 : 0, battleTime = battle.time, leaveMessage = battle.message
				});
			}
		}
		replies.Add(Reply(NetMessageType.GC_GetDefenseRecordList, msg.Write));
	}

	// A battle's replay: the defender's base as it is and the attacker's cat and steps
	private void RecordSolution(MsgReader request, List<MsgWriter> replies)
	{
		long id = request.readLong();
		Battle battle = id > 0 && id <= battles.Count ? battles[(int)id - 1] : null;
		if (battle != null && battle.attacker != current && battle.defender != current)
		{
			battle = null;
		}
		replies.Add(Reply(NetMessageType.GC_GetDefenseRecordSolution, Solution(battle).Write));
		if (battle != null)
		{
			Progress(TaskType.Watch, replies);
		}
	}

	// The replay of a kept battle (-1 without one); 13106 has the same layout
	private GC_GetDefenseRecordSolution_Msg Solution(Battle battle)
	{
		GC_GetDefenseRecordSolution_Msg msg = new GC_GetDefenseRecordSolution_Msg { aidkitPos = "", attackUname = "", attackPic = "", defendName = "", defendPic = "" };
		if (battle == null)
		{
			msg.feedback = -1;
			return msg;
		}
		Role attacker = battle.attacker.role;
		Role defender = battle.defender.role;
		ElementInfo cat = attacker.elements.Find(e => e.code == 101);
		msg.defendMapid = defender.mapid;
		msg.aidkitPos = battle.aidkitPos;
		msg.crackList = battle.steps;
		msg.attackUid = battle.attacker.uid;
		msg.attackUname = attacker.name;
		msg.attackPic = attacker.image;
		msg.attackMeowLv = cat.lv;
		msg.attackMeowSkin = cat.useSkin;
		msg.attackCup = attacker.cup;
		msg.defendUid = battle.defender.uid;
		msg.defendName = defender.name;
		msg.defendPic = defender.image;
		msg.defendCup = defender.cup;
		msg.defendMapLV = defender.lv;
		msg.winGold = battle.gold;
		msg.winCup = battle.cup;
		msg.battleTime = battle.time;
		msg.battleLayoutInfoList = BaseOf(defender);
		return msg;
	}

	// The solution of a battle's base (log id): the defender's layout as its owner checked it. Watching costs the
	// attacker the diamonds of the defender's map level (TCommonNumberSetting 21, as the result view prices it), which
	// go to the defender
	private void SeeSolution(MsgReader request, List<MsgWriter> replies)
	{
		long id = request.readLong();
		Battle battle = id > 0 && id <= battles.Count ? battles[(int)id - 1] : null;
		ConfigDataBase.LoadAll();
		TCommonNumberSetting cost = battle == null ? null : TCommonNumberSettingManager.Instance.GetItem(GameConst.NumberSetting.ARENA_LOOK_NEED_NUM, TMapManager.Instance.GetItem(battle.defender.role.mapid).mapLevel);
		int price = cost == null ? 0 : int.Parse(cost.consume);
		GC_SeeSolution_Msg msg = new GC_SeeSolution_Msg();
		if (battle == null || battle.attacker != current || !Pay(current.role, 3, price))
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_SeeSolution, msg.Write));
			return;
		}
		Give(battle.defender.role, 3, price);
		// a layout never checked is the map's start layout, whose solution the map table carries
		List<int> steps = battle.defender.role.layout.solution;
		msg.stepList.AddRange(steps.Count > 0 ? steps : TMapManager.Instance.GetMapDefaultSolutionList(battle.defender.role.mapid));
		replies.Add(Reply(NetMessageType.GC_SeeSolution, msg.Write));
		PushResources(replies);
	}
}
