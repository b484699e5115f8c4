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
		Give(current.role, type == (int)CollectResType.GrowGold ? 1 : 4, msg.count);
		element.collectStartTime = now;
		element.tmpResource = 0;
		msg.elementInfo = element;
		replies.Add(Reply(13021, msg.Write));
		PushResources(replies);
	}

	// CG_UpgradeElement -> GC_UpgradeElement: the upgrade's gold is taken (PayGold: the lack bought with diamonds) and its
	// time starts; -1 when the diamonds lack too, or a worker lacks (each upgrade or build running takes one)
	private void Upgrade(MsgReader request, List<MsgWriter> replies)
	{
		ElementDataInfo info = HomeElement(request);
		Role role = current.role;
		GC_UpgradeElement_Msg msg = new GC_UpgradeElement_Msg();
		if (info.IsUpgrade || role.UseThread >= role.maxThread || !PayGold(role, info.GetUpgradeCostGold()))
		{
			msg.feedback = -1;
		}
		else
		{
			info.DataMsg.upgradesTime = Now();
			info.DataMsg.upgrades = Now() + info.GetUpgradeCostTime() * 1000L;
		}
		msg.elementInfo = info.DataMsg;
		replies.Add(Reply(13025, msg.Write));
		PushResources(replies);
	}

	// The gold the player's mines make in an hour
	private static int GoldSpeed(Role role)
	{
		int speed = 0;
		foreach (ElementInfo element in role.elements)
		{
			ElementDataInfo info = ElementDataInfo.Create(element);
			speed += info.type == UnitType.GoldCreator ? info.ProduceSpeed : 0;
		}
		return speed;
	}

	// CG_AccelerateUpgradeElement -> GC_AccelerateUpgradeElement. accelerateType 1: gold cuts the upgrade's time
	// (TCommonConstantHoriz 2 percent of it, for 3 percent of its gold); 2: diamonds finish it at once (one for each
	// diamondTime minutes left); 3: the upgrade is called off and its gold given back; 4: its time is up. A finished
	// upgrade raises the level.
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
		if (!info.IsUpgrade || type == 1 && !Pay(role, 1, gold) || type == 2 && role.diamond < diamonds || type == 4 && left > 1000)
		{
			msg.feedback = -1;
		}
		else if (type == 1)
		{
			element.upgrades -= (long)(info.GetUpgradeCostTime() * GameConst.Diamond.GetDiamondByType(2) / 100 * 1000);
		}
		else if (type == 3)
		{
			Give(role, 1, info.GetUpgradeCostGold());
			element.upgrades = element.upgradesTime = 0;
		}
		else
		{
			role.diamond -= type == 2 ? diamonds : 0;
			element.lv++;
			element.upgrades = element.upgradesTime = 0;
		}
		msg.elementInfo = element;
		replies.Add(Reply(13023, msg.Write));
		PushResources(replies);
	}
}
