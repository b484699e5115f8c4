// The shop part of the stand-in: guards (TElement price), shields (TShield), resources and blue elves (TResources,
// TMiaoElf), each taking its cost from the player's record as the table says, then pushing the changed attributes and items.
// Recharges go through the login server's pay scripts, which answer unpaid; nothing here gives diamonds for money, and
// the first-recharge gift waits for a paid recharge.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	partial void ShopReplies()
	{
		handlers[NetMessageType.CG_BuyGuard] = BuyGuard;
		handlers[NetMessageType.CG_BuyShield] = BuyShield;
		handlers[NetMessageType.CG_BuyResource] = BuyResource;
		handlers[NetMessageType.CG_Reward_FirstCharge] = FirstChargeReward;
	}

	// A basic guard: its TElement price in gold (purchaseType 3, the lack bought with diamonds as for an upgrade) or diamonds;
	// the new guard stands on a free rest spot of the map, built in its creationTime (level 0 until then, as an upgrade to
	// level 1, which takes a worker)
	private void BuyGuard(MsgReader request, List<MsgWriter> replies)
	{
		Role role = current.role;
		TElement guard = Singleton<TElementManager>.Instance.GetItem(request.readInt());
		GC_BuyGuard_Msg msg = new GC_BuyGuard_Msg();
		if (guard == null || role.UseThread >= role.maxThread || !(guard.purchaseType == 3 ? PayLack(role, 1, guard.price) : Pay(role, 3, guard.price)))
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_BuyGuard, msg.Write));
			return;
		}
		msg.elementInfo = new ElementInfo { id = 1001 + role.elements.Count, code = guard.ID, lv = 0, upgradesTime = Now(), upgrades = Now() + guard.creationTime * 1000L, useSkin = Singleton<TSkinManager>.Instance.getDefaultSkin(guard.actionType).ID, collectStartTime = Now() };
		role.elements.Add(msg.elementInfo);
		ConfigDataBase.LoadAll();
		int spot = TMapManager.Instance.GetMapWaitSpotInitList(role.mapid).Find(s => !role.layout.layoutInfoList.Exists(l => l.x * 100 + l.y == s));
		role.layout.layoutInfoList.Add(new LayoutInfo { layoutid = msg.elementInfo.id, x = spot / 100, y = spot % 100, orientation = 2 });
		msg.defenseInfoList.Add(role.layout);
		replies.Add(Reply(NetMessageType.GC_BuyGuard, msg.Write));
		PushAttributes(replies);
		PushResources(replies);
	}

	// A shield of that type (ShieldType: 1 two hours, 2 a day, 3 two days) for its TShield price in diamonds, once its cool-down is over
	private void BuyShield(MsgReader request, List<MsgWriter> replies)
	{
		Role role = current.role;
		int type = request.readInt();
		long now = Now();
		TShield shield = Array.Find(Singleton<TShieldManager>.Instance.GetAllItem(), s => s.type == type);
		BuyItemInfo last = role.bought.Find(b => b.code == type);
		GC_BuyShield_Msg msg = new GC_BuyShield_Msg();
		if (shield == null || (last != null && now - last.lastBuyTime < shield.CDTime * 1000L) || !Pay(role, 3, shield.buyprice))
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_BuyShield, msg.Write));
			return;
		}
		int[] hours = { 0, 2, 24, 48 };
		role.shieldTime = Math.Max(role.shieldTime, now) + hours[type] * 3600000L;
		role.bought.Remove(last);
		role.bought.Add(new BuyItemInfo { code = type, lastBuyTime = now });
		msg.shieldTime = role.shieldTime;
		msg.buyItemInfo = role.bought[role.bought.Count - 1];
		replies.Add(Reply(NetMessageType.GC_BuyShield, msg.Write));
		PushAttributes(replies);
		PushResources(replies);
	}

	// A blue elf (PropType 11) for its TMiaoElf diamonds adds a worker, a double card (12) a card; grow gold (PropType 1) costs
	// its TResources consume in diamonds (buyType 2) or stone (buyType 4) and gives its exchangeValue, as far as the boxes hold
	private void BuyResource(MsgReader request, List<MsgWriter> replies)
	{
		Role role = current.role;
		int type = request.readInt();
		int count = request.readInt();
		TMiaoElf elf = Array.Find(Singleton<TMiaoElfManager>.Instance.GetAllItem(), e => e.type == type);
		TResources res = Array.Find(Singleton<TResourcesManager>.Instance.GetAllItem(), r => r.type == type);
		GC_BuyResource_Msg msg = new GC_BuyResource_Msg();
		if (elf != null && type == 11 && Pay(role, 3, elf.need))
		{
			role.maxThread++;
		}
		else if (elf != null && type == 12 && Pay(role, 3, elf.need))
		{
			role.doubleCard++;
		}
		else if (elf != null && (type == 8 || type == 9) && Pay(role, 3, elf.need * count))
		{
			// lottery tickets: a draw's worth (8) or ten draws' (9), as TCommonNumberSetting 33 counts them
			Active().items[16] += count * int.Parse(TCommonNumberSettingManager.Instance.GetItem(33, type == 8 ? 1 : 2).consume);
		}
		else if (res != null && type == 1 && Pay(role, res.buyType == 2 ? 3 : 4, res.consume))
		{
			Give(role, 1, res.exchangeValue);
		}
		else
		{
			msg.feedback = -1;
		}
		replies.Add(Reply(NetMessageType.GC_BuyResource, msg.Write));
		if (msg.feedback == 0)
		{
			PushAttributes(replies);
			PushResources(replies);
			PushActivityItems(replies);
		}
	}

	// The first-recharge gift (the TPackage pack got by recharging, buyType 4), once, after a paid recharge
	private void FirstChargeReward(MsgReader request, List<MsgWriter> replies)
	{
		ActivityRecord record = Active();
		GC_Reward_FirstCharge_Msg msg = new GC_Reward_FirstCharge_Msg { state = record.firstCharge };
		TPackage pack = Array.Find(TPackageManager.Instance.GetAllItem(), p => p.buyType == 4);
		if (pack == null || record.firstCharge != 1)
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_Reward_FirstCharge, msg.Write));
			return;
		}
		msg.state = record.firstCharge = 2;
		msg.rewardList = GameConst.getShowItemInfoByStr(pack.pacProp);
		replies.Add(Reply(NetMessageType.GC_Reward_FirstCharge, msg.Write));
		GrantItems(msg.rewardList, replies);
	}
}
