// The home base part of the stand-in: collecting what the gold and stone mines made, upgrading an element and speeding
// its upgrade up. Amounts, costs and times are the game's own tables' (the element's ElementDataInfo, GameValue,
// TCommonConstantHoriz), taken from and given to the player's record; the new totals follow in the push 13003.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class GameServer
{
	partial void HomeReplies()
	{
		handlers[13020] = Collect;
		handlers[13024] = Upgrade;
		handlers[13022] = Accelerate;
	}

	private static long Now()
	{
		return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
	}

	private ElementDataInfo HomeElement(MsgReader request)
	{
		long id = request.readLong();
		ConfigDataBase.LoadAll();
		return ElementDataInfo.Create(current.role.elements.Find(e => e.id == id));
	}

	// CG_CollectResources -> GC_CollectResources: what the mine made since its last collection, up to its capacity
	private void Collect(MsgReader request, List<MsgWriter> replies)
	{
		int type = request.readInt();
		ElementDataInfo info = HomeElement(request);
		ElementInfo element = info.DataMsg;
		long now = Now();
		GC_CollectResources_Msg msg = new GC_CollectResources_Msg();
		msg.count = (int)Math.Min(info.Capacity, info.ProduceSpeed * (now - element.collectStartTime) / 3600000 + element.tmpResource);
		if (type == (int)CollectResType.GrowGold)
		{
			current.role.gold += msg.count;
		}
		else
		{
			current.role.stone += msg.count;
		}
		element.collectStartTime = now;
		element.tmpResource = 0;
		msg.elementInfo = element;
		replies.Add(Reply(13021, msg.Write));
		HomeResources(replies);
	}

	// CG_UpgradeElement -> GC_UpgradeElement: the upgrade's gold is taken and its time starts; -1 when the gold lacks
	private void Upgrade(MsgReader request, List<MsgWriter> replies)
	{
		ElementDataInfo info = HomeElement(request);
		GC_UpgradeElement_Msg msg = new GC_UpgradeElement_Msg();
		int cost = info.GetUpgradeCostGold();
		if (current.role.gold < cost)
		{
			msg.feedback = -1;
		}
		else
		{
			current.role.gold -= cost;
			info.DataMsg.upgradesTime = Now();
			info.DataMsg.upgrades = Now() + info.GetUpgradeCostTime() * 1000L;
		}
		msg.elementInfo = info.DataMsg;
		replies.Add(Reply(13025, msg.Write));
		HomeResources(replies);
	}

	// CG_AccelerateUpgradeElement -> GC_AccelerateUpgradeElement. accelerateType 1: gold cuts the upgrade's time
	// (TCommonConstantHoriz 2 percent of it, for 3 percent of its gold); 2: diamonds finish it at once (one for each
	// diamondTime minutes left); 4: its time is up. A finished upgrade raises the level.
	private void Accelerate(MsgReader request, List<MsgWriter> replies)
	{
		ElementDataInfo info = HomeElement(request);
		request.readInt();
		int type = request.readInt();
		ElementInfo element = info.DataMsg;
		Role role = current.role;
		GC_AccelerateUpgradeElement_Msg msg = new GC_AccelerateUpgradeElement_Msg();
		int gold = Mathf.CeilToInt(info.GetUpgradeCostGold() * GameConst.Diamond.GetDiamondByType(3) / 100);
		long left = element.upgrades - Now();
		int diamonds = Mathf.CeilToInt(left / 60000f / GameConst.Diamond.GetDiamondByType(GameConst.Diamond.diamondTime));
		if (!info.IsUpgrade || type == 1 && role.gold < gold || type == 2 && role.diamond < diamonds || type == 4 && left > 1000)
		{
			msg.feedback = -1;
		}
		else if (type == 1)
		{
			role.gold -= gold;
			element.upgrades -= (long)(info.GetUpgradeCostTime() * GameConst.Diamond.GetDiamondByType(2) / 100 * 1000);
		}
		else
		{
			role.diamond -= type == 2 ? diamonds : 0;
			element.lv++;
			element.upgrades = element.upgradesTime = 0;
		}
		msg.elementInfo = element;
		replies.Add(Reply(13023, msg.Write));
		HomeResources(replies);
	}

	private void HomeResources(List<MsgWriter> replies)
	{
		GC_UpdateItemInfoList_Msg items = new GC_UpdateItemInfoList_Msg();
		items.maxCup = current.role.cup;
		items.UpdateItemInfoList.Add(new UpdateItemInfo { itemType = 1, itemNum = current.role.gold });
		items.UpdateItemInfoList.Add(new UpdateItemInfo { itemType = 3, itemNum = current.role.diamond });
		items.UpdateItemInfoList.Add(new UpdateItemInfo { itemType = 4, itemNum = current.role.stone });
		replies.Add(Reply(13003, items.Write));
	}
}
