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
		handlers[NetMessageType.CG_CollectResources] = Collect;
		handlers[NetMessageType.CG_UpgradeElement] = Upgrade;
		handlers[NetMessageType.CG_AccelerateUpgradeElement] = Accelerate;
	}

	private ElementDataInfo HomeElement(MsgReader request)
	{
		long id = request.readLong();
		ConfigDataBase.LoadAll();
		return ElementDataInfo.Create(current.role.elements.Find(e => e.id == id));
	}

	// What the mine holds: what it made since its last collection (or level) and what it kept, up to its capacity
	private static int Made(ElementDataInfo info, long now)
	{
		ElementInfo element = info.DataMsg;
		return (int)Math.Min(info.Capacity, info.ProduceSpeed * (now - element.collectStartTime) / 3600000 + element.tmpResource);
	}

	// CG_CollectResources -> GC_CollectResources: the store takes what the mine holds, as far as it goes (count); the mine
	// keeps the rest
	private void Collect(MsgReader request, List<MsgWriter> replies)
	{
		int type = request.readInt() == (int)CollectResType.GrowGold ? 1 : 4;
		ElementDataInfo info = HomeElement(request);
		ElementInfo element = info.DataMsg;
		Role role = current.role;
		long now = Now();
		int made = Made(info, now);
		int had = type == 1 ? role.gold : role.stone;
		Give(role, type, made);
		GC_CollectResources_Msg msg = new GC_CollectResources_Msg();
		msg.count = (type == 1 ? role.gold : role.stone) - had;
		element.collectStartTime = now;
		element.tmpResource = made - msg.count;
		msg.elementInfo = element;
		replies.Add(Reply(NetMessageType.GC_CollectResources, msg.Write));
		PushResources(replies);
	}

	// CG_UpgradeElement -> GC_UpgradeElement: the upgrade's gold is taken (PayLack: the lack bought with diamonds) and its
	// time starts; -1 when the diamonds lack too, or a worker lacks (each upgrade or build running takes one)
	private void Upgrade(MsgReader request, List<MsgWriter> replies)
	{
		ElementDataInfo info = HomeElement(request);
		Role role = current.role;
		GC_UpgradeElement_Msg msg = new GC_UpgradeElement_Msg();
		if (info.IsUpgrade || role.UseThread >= role.maxThread || !PayLack(role, 1, info.GetUpgradeCostGold()))
		{
			msg.feedback = -1;
		}
		else
		{
			info.DataMsg.upgradesTime = Now();
			info.DataMsg.upgrades = Now() + info.GetUpgradeCostTime() * 1000L;
		}
		msg.elementInfo = info.DataMsg;
		replies.Add(Reply(NetMessageType.GC_UpgradeElement, msg.Write));
		PushResources(replies);
	}

	// What the player's mines of that kind (gold or stone) make in an hour
	private static int Speed(Role role, UnitType type)
	{
		int speed = 0;
		ElementsOf(role, type).ForEach(e => speed += e.ProduceSpeed);
		return speed;
	}

	// CG_AccelerateUpgradeElement -> GC_AccelerateUpgradeElement. accelerateType 1: gold cuts the upgrade's time
	// (TCommonConstantHoriz 2 percent of it, for 3 percent of its gold); 2: diamonds finish it at once (one for each
	// diamondTime minutes left); 3: the upgrade is called off and its gold given back; 4: its time is up. A finished
	// upgrade raises the level; a mine keeps what it made at its old speed.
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
			element.tmpResource = Made(info, Now());
			element.collectStartTime = Now();
			element.lv++;
			element.upgrades = element.upgradesTime = 0;
		}
		msg.elementInfo = element;
		replies.Add(Reply(NetMessageType.GC_AccelerateUpgradeElement, msg.Write));
		PushResources(replies);
	}
}
