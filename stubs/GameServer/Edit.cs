// The layout part of the stand-in: the home layout the check saved (plain, with a replaced guard, or as the
// one enabled), the other map a change offers (taken with its cost once the new layout is saved), and the next arena's
// map, whose saved layout raises the map level and brings the level's reward (TCommonNumberSetting type 16).
using System;
using System.Collections.Generic;

public partial class GameServer
{
	// The map each player was offered by a change (13064) or a level-up (13060), until its layout is saved
	public Dictionary<Role, int> offeredMap = new Dictionary<Role, int>();

	partial void EditReplies()
	{
		handlers[NetMessageType.CG_SaveLayout] = (request, replies) =>
		{
			CG_SaveLayout_Msg asked = new CG_SaveLayout_Msg();
			asked.Read(request);
			Save(asked.defenseInfoList, replies, feedback => Reply(NetMessageType.GC_SaveLayout, new GC_SaveLayout_Msg { feedback = feedback }.Write));
		};
		handlers[NetMessageType.CG_EnableLayout] = (request, replies) =>
		{
			current.role.layout.id = request.readInt();
			replies.Add(Reply(NetMessageType.GC_EnableLayout, new GC_EnableLayout_Msg { id = current.role.layout.id }.Write));
		};
		handlers[NetMessageType.CG_ReplaceElement] = ReplaceElement;
		handlers[NetMessageType.CG_ModifyMapId] = (request, replies) => replies.Add(Reply(NetMessageType.GC_ModifyMapId, new GC_ModifyMapId_Msg { mapid = Offer(current.role.mapid % 2 + 1) }.Write));
		handlers[NetMessageType.CG_SaveModifyMapId] = (request, replies) =>
		{
			CG_SaveModifyMapId_Msg asked = new CG_SaveModifyMapId_Msg();
			asked.Read(request);
			Save(asked.defenseInfoList, replies, feedback => Reply(NetMessageType.GC_SaveModifyMapId, new GC_SaveModifyMapId_Msg { feedback = feedback }.Write));
		};
		handlers[NetMessageType.CG_OpenAdvanced] = (request, replies) => replies.Add(Reply(NetMessageType.GC_OpenAdvanced, new GC_OpenAdvanced_Msg { mapid = Offer(current.role.lv + 1) }.Write));
		handlers[NetMessageType.CG_FinishAdvanced] = FinishAdvanced;
	}

	private int Offer(int map)
	{
		offeredMap[current.role] = map;
		return map;
	}

	// The layout of a request that carries only that (13062)
	private static DefenseInfo Layout(MsgReader request)
	{
		DefenseInfo layout = new DefenseInfo();
		layout.Read(request);
		return layout;
	}

	// The layout as the game sent it
	private void Keep(DefenseInfo layout)
	{
		current.role.layout.layoutInfoList = layout.layoutInfoList;
		current.role.layout.solution = layout.solution;
	}

	// A layout saved after a map change moves the player to that map, for the change's cost in diamonds
	// (TCommonConstantHoriz 14); without the diamonds the save fails (-1)
	private int TakeMap(List<MsgWriter> replies)
	{
		Role role = current.role;
		int map;
		if (!offeredMap.Remove(role, out map))
		{
			return 0;
		}
		if (!Pay(role, 3, int.Parse(TCommonConstantHorizManager.Instance.GetItem(14).value)))
		{
			return -1;
		}
		role.mapid = map;
		PushResources(replies);
		return 0;
	}

	// The answer, then the diamonds a map change took
	private void Save(DefenseInfo layout, List<MsgWriter> replies, Func<int, MsgWriter> answer)
	{
		List<MsgWriter> pushes = new List<MsgWriter>();
		int feedback = TakeMap(pushes);
		if (feedback == 0)
		{
			Keep(layout);
		}
		replies.Add(answer(feedback));
		replies.AddRange(pushes);
	}

	// A guard replaced by another of that code, in that guard's first skin (type 2: with the layout the game sent)
	private void ReplaceElement(MsgReader request, List<MsgWriter> replies)
	{
		CG_ReplaceElement_Msg asked = new CG_ReplaceElement_Msg();
		asked.Read(request);
		ElementInfo element = current.role.elements.Find(e => e.id == asked.elementId);
		element.code = asked.code;
		element.useSkin = Singleton<TSkinManager>.Instance.getDefaultSkin(Singleton<TElementManager>.Instance.GetItem(asked.code).actionType).ID;
		Keep(asked.defenseInfoList);
		replies.Add(Reply(NetMessageType.GC_ReplaceElement, new GC_ReplaceElement_Msg { elementInfo = element, defenseInfoList = current.role.layout }.Write));
	}

	// The next arena's layout: the player goes up a map level, onto the offered map, and gets the level's reward
	// (2 gold, 3 diamonds, 4 stones: kind_0_amount)
	private void FinishAdvanced(MsgReader request, List<MsgWriter> replies)
	{
		DefenseInfo layout = Layout(request);
		Role role = current.role;
		offeredMap.Remove(role, out role.mapid);
		role.lv++;
		Keep(layout);
		GC_FinishAdvanced_Msg msg = new GC_FinishAdvanced_Msg { mapid = role.mapid, maplv = role.lv };
		msg.defenseInfoList.Add(role.layout);
		replies.Add(Reply(NetMessageType.GC_FinishAdvanced, msg.Write));
		List<ShowItemInfo> rewards = GameConst.getShowItemInfoByStr(CityInterface.GetNumberSettingStringValue(NumsettingType.MapLevelUpReward, role.lv));
		rewards.ForEach(reward => reward.itemType = reward.itemType == 2 ? 1 : reward.itemType);
		Grant(rewards, replies);
	}
}
