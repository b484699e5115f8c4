// The game-channel part of the stand-in: each account's player record and the role requests the login and the home screen send,
// and what every job's replies share: taking a cost, giving a reward, the resources (13003) and attributes (13084) pushes.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameServer
{
	// CG_Loading_Role -> GC_Loading_Role (then the time): a first load makes the player's record, later ones return it
	private void LoadingRole(MsgReader request, List<MsgWriter> replies)
	{
		CG_Loading_Role_Msg asked = new CG_Loading_Role_Msg();
		asked.Read(request);
		if (current.role == null)
		{
			current.role = new Role(asked.name == "" ? "游客" + current.uid : asked.name, asked.image);
		}
		if (guideDone)
		{
			current.role.guideState = GuideDone;
		}
		Role role = current.role;
		role.RecoverCards(Now());
		GC_Loading_Role_Msg msg = new GC_Loading_Role_Msg();
		msg.uid = current.uid;
		msg.name = role.name;
		msg.image = role.image;
		msg.lv = msg.maplv = role.lv;
		msg.mapid = role.mapid;
		msg.layout = role.layout.id;
		msg.diamond = role.diamond;
		msg.growupgold = role.gold;
		msg.systemgold = role.systemgold;
		msg.stone = role.stone;
		Dictionary<int, int> items = Active().items;
		msg.smallFish = items[13];
		msg.bigFish = items[14];
		msg.lottery = items[16];
		msg.cup = role.cup;
		msg.maxCup = role.MaxCup;
		msg.guideState = role.guideState;
		msg.guild = role.guild;
		msg.maxThread = role.maxThread;
		msg.useThread = role.UseThread;
		msg.doubleCard = role.doubleCard;
		msg.doubleCardEndTime = role.doubleCardEndTime;
		msg.shieldTime = role.shieldTime;
		msg.buyItemInfoList = role.bought;
		msg.skinList = role.skinList;
		msg.elementInfoList = role.elements;
		msg.defenseInfoList.Add(role.layout);
		replies.Add(Reply(NetMessageType.GC_Loading_Role, msg.Write));
		replies.Add(SystemTime());
	}

	// The home asks once the next double card's time has passed: the attributes follow with the cards and the next time
	private void Refresh(MsgReader request, List<MsgWriter> replies)
	{
		replies.Add(Reply(NetMessageType.GC_Refresh, new GC_Refresh_Msg().Write));
		PushAttributes(replies);
	}

	// The season's cups: the most of this season, which its reward goes by (NewMathItem)
	private void Season(MsgReader request, List<MsgWriter> replies)
	{
		GC_Season_Msg msg = new GC_Season_Msg();
		msg.seasonCup = current.role.SeasonCup;
		replies.Add(Reply(NetMessageType.GC_Season, msg.Write));
	}

	private static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	private Role RoleOf(long uid)
	{
		Account account = accounts.Find(a => a.uid == uid);
		return account == null ? null : account.role;
	}

	// Takes price of the item type (UserModel.UpdateItem: 1 gold, 3 diamond, 4 stone) if the player has it; gold is
	// grow gold and then protected gold, as the game counts it (ShopGuardItem.checkMoney, NewUpgradeView)
	private static bool Pay(Role role, int type, int price)
	{
		int have = type == 1 ? role.gold + role.systemgold : type == 3 ? role.diamond : role.stone;
		if (have < price)
		{
			return false;
		}
		if (type == 1)
		{
			int grow = Math.Min(role.gold, price);
			role.gold -= grow;
			role.systemgold -= price - grow;
		}
		else
		{
			Give(role, type, -price);
		}
		return true;
	}

	// Gold or stone (type 1 or 4) as above, the lack bought with diamonds as the game's offer prices it (NewTipView.GetNeedDiamond:
	// lack * 60 / (the gold mines' speed an hour * diamondGold, or the stone makers' * diamondSight)); false when the diamonds lack too
	private static bool PayLack(Role role, int type, int price)
	{
		int lack = price - (type == 1 ? role.gold + role.systemgold : role.stone);
		int diamondType = type == 1 ? GameConst.Diamond.diamondGold : GameConst.Diamond.diamondSight;
		int diamonds = lack <= 0 ? 0 : Mathf.CeilToInt(lack * 60f / (Speed(role, type == 1 ? UnitType.GoldCreator : UnitType.StoneCreator) * GameConst.Diamond.GetDiamondByType(diamondType)));
		if (role.diamond < diamonds)
		{
			return false;
		}
		role.diamond -= diamonds;
		Pay(role, type, price - Math.Max(lack, 0));
		return true;
	}

	// Adds count of the item type; grow gold, protected gold and stone no further than the player's stores hold
	// (Capacity), and never less than the player had
	private static void Give(Role role, int type, int count)
	{
		if (type == 3)
		{
			role.diamond += count;
			return;
		}
		int have = type == 1 ? role.gold : type == 2 ? role.systemgold : role.stone;
		have = count < 0 ? have + count : Math.Max(have, Math.Min(have + count, Capacity(role, type)));
		if (type == 1)
		{
			role.gold = have;
		}
		else if (type == 2)
		{
			role.systemgold = have;
		}
		else
		{
			role.stone = have;
		}
	}

	// What the player's stores hold, as the game computes it (ElementModel.GoldCapacity, StoneCapacity, ProetectedGoldCap):
	// 1 grow gold, the boxes' capacities; 2 protected gold, the totem's (TCommonNumberSetting 17); 4 stone, the stone savers'
	private static int Capacity(Role role, int type)
	{
		if (type == 2)
		{
			return CityInterface.GetNumberSettingValue(NumsettingType.TotemCapacityAndLevel, ElementsOf(role, UnitType.Totem)[0].Level);
		}
		int capacity = 0;
		ElementsOf(role, type == 1 ? UnitType.Box : UnitType.StoneSaver).ForEach(e => capacity += e.Capacity);
		return capacity;
	}

	// The player's elements of that kind (TElement elementType)
	private static List<ElementDataInfo> ElementsOf(Role role, UnitType type)
	{
		ConfigDataBase.LoadAll();
		return role.elements.ConvertAll(ElementDataInfo.Create).FindAll(e => e.type == type);
	}

	// Gives the player the items of those types (1-4; the other items are not kept here), then pushes the resources
	private void Grant(List<ShowItemInfo> items, List<MsgWriter> replies)
	{
		foreach (ShowItemInfo item in items)
		{
			if (item.itemType >= 1 && item.itemType <= 4)
			{
				Give(current.role, item.itemType, item.itemNum);
			}
		}
		PushResources(replies);
	}

	// The push of the player's resources (13003) and cups
	private void PushResources(List<MsgWriter> replies)
	{
		Role role = current.role;
		GC_UpdateItemInfoList_Msg items = new GC_UpdateItemInfoList_Msg { maxCup = role.MaxCup };
		items.UpdateItemInfoList.Add(new UpdateItemInfo { itemType = 1, itemNum = role.gold });
		items.UpdateItemInfoList.Add(new UpdateItemInfo { itemType = 2, itemNum = role.systemgold });
		items.UpdateItemInfoList.Add(new UpdateItemInfo { itemType = 3, itemNum = role.diamond });
		items.UpdateItemInfoList.Add(new UpdateItemInfo { itemType = 4, itemNum = role.stone });
		items.UpdateItemInfoList.Add(new UpdateItemInfo { itemType = 5, itemNum = role.cup });
		replies.Add(Reply(NetMessageType.GC_UpdateItemInfoList, items.Write));
	}

	// The push of the player's attributes (13084)
	private void PushAttributes(List<MsgWriter> replies)
	{
		Role role = current.role;
		role.RecoverCards(Now());
		replies.Add(Reply(NetMessageType.GC_UpdateAtt, new GC_UpdateAtt_Msg { shieldTime = role.shieldTime, useThread = role.UseThread, maxThread = role.maxThread, doubleCard = role.doubleCard, doubleCardEndTime = role.doubleCardEndTime }.Write));
	}
}

// One player's record. A new one lives on the home map (Config/Map.json id 1): the cat (TElement 101) on the map's door
// (0512), the six buildings the map places (301-306) and two guards (1) on the map's rest spots 0410 and 0414, each in
// its first skin (TSkin); the second is a phantom (isVision), which the cultivate menu can change for another guard.
// Element ids start at 1001, apart from the TElement codes (UserModel.ReplaceLayout turns codes into ids).
// It starts the tutorial at its story (guideState 0; see Guide.cs).
public class Role
{
	public const int Map = 1;

	public string name;
	public string image;
	public int lv = 1;
	public int mapid = Map;
	public int diamond = 50;
	public int gold = 500;
	// protected gold (item type 2): PvE levels and their boxes give it
	public int systemgold;
	public int stone = 50;
	public int cup;
	// the most cups the player had (SetCup), and the most of this season
	public int maxCup;
	public int seasonCup;
	public int guideState;
	public int maxThread = 1;
	// a new player's mines start with an hour's making, so that their tags show at the tutorial's first step
	public const long MadeAtStart = 3600000L;
	// double cards: a new record holds the most that recover (TCommonConstantHoriz 43 doubleCardMax); one comes back each
	// DoubleCardPeriod, at doubleCardEndTime (0 while none lacks)
	public const long DoubleCardPeriod = 8 * 3600000L;
	public int doubleCard = 3;
	public long doubleCardEndTime;
	public long shieldTime;
	public List<BuyItemInfo> bought = new List<BuyItemInfo>();
	public List<int> skinList = new List<int>();
	public long guild;
	public List<ElementInfo> elements = new List<ElementInfo>();
	public DefenseInfo layout = new DefenseInfo { id = 1 };

	// Workers busy: the elements with an upgrade (or a build) running (ElementDataInfo.IsUpgrade)
	public int UseThread
	{
		get { return elements.FindAll(e => e.upgrades > 0).Count; }
	}

	public int MaxCup
	{
		get { return Math.Max(maxCup, cup); }
	}

	public int SeasonCup
	{
		get { return Math.Max(seasonCup, cup); }
	}

	// The cups become that many; the most the player had, and of this season, is kept
	public void SetCup(int value)
	{
		maxCup = Math.Max(MaxCup, value);
		seasonCup = Math.Max(SeasonCup, value);
		cup = value;
	}

	// The double cards whose time came by now are back; the time of the next starts when one lacks
	public void RecoverCards(long now)
	{
		int max = int.Parse(TCommonConstantHorizManager.Instance.GetItem(43).value);
		if (doubleCard < max && doubleCardEndTime == 0)
		{
			doubleCardEndTime = now + DoubleCardPeriod;
		}
		while (doubleCard < max && doubleCardEndTime <= now)
		{
			doubleCard++;
			doubleCardEndTime += DoubleCardPeriod;
		}
		if (doubleCard >= max)
		{
			doubleCardEndTime = 0;
		}
	}

	public Role(string name, string image)
	{
		this.name = name;
		this.image = image;
		int[] codes = { 101, 301, 302, 303, 304, 305, 306, 1, 1 };
		int[] skins = { 601, 701, 201, 501, 101, 301, 401, 801, 801 };
		long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		for (int i = 0; i < codes.Length; i++)
		{
			elements.Add(new ElementInfo { id = 1001 + i, code = codes[i], lv = 1, useSkin = skins[i], collectStartTime = now - MadeAtStart });
		}
		elements[8].isVision = 1;
		layout.layoutInfoList.Add(new LayoutInfo { layoutid = 1001, x = 5, y = 12, orientation = 2 });
		layout.layoutInfoList.Add(new LayoutInfo { layoutid = 1008, x = 4, y = 10, orientation = 2 });
		layout.layoutInfoList.Add(new LayoutInfo { layoutid = 1009, x = 4, y = 14, orientation = 2 });
	}
}
