// The be-attacked alerts and reports part of the stand-in: the attacks on a player's base not yet seen (pushed as 13092
// with the login and the heartbeat when they changed, with the resources they left, read with 13087), and the reports
// players send (13109).
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public HashSet<long> seenAttacks = new HashSet<long>();
	public List<CG_Report_Msg> reports = new List<CG_Report_Msg>();
	private Dictionary<Account, string> announced = new Dictionary<Account, string>();

	partial void MoreReplies()
	{
		Action<MsgReader, List<MsgWriter>> login = handlers[NetMessageType.CG_Loading_Role], beat = handlers[NetMessageType.CG_Heartbeat];
		handlers[NetMessageType.CG_Loading_Role] = (request, replies) =>
		{
			announced.Remove(current);
			login(request, replies);
			AnnounceAttacks(replies);
		};
		handlers[NetMessageType.CG_Heartbeat] = (request, replies) =>
		{
			beat(request, replies);
			AnnounceAttacks(replies);
		};
		handlers[NetMessageType.CG_SeeAttackedRecord] = SeeAttacks;
		handlers[NetMessageType.CG_Report] = (request, replies) =>
		{
			CG_Report_Msg asked = new CG_Report_Msg();
			asked.Read(request);
			reports.Add(asked);
			replies.Add(Reply(NetMessageType.GC_Report, new GC_Report_Msg().Write));
		};
	}

	private List<long> UnseenAttacks()
	{
		return battles.FindAll(b => b.defender == current && !seenAttacks.Contains(b.id)).ConvertAll(b => b.id);
	}

	private void AnnounceAttacks(List<MsgWriter> replies)
	{
		GC_GetAttackedRemindList_Msg msg = new GC_GetAttackedRemindList_Msg { remindList = UnseenAttacks() };
		string ids = string.Join(",", msg.remindList);
		string before;
		if (msg.remindList.Count > 0 && (!announced.TryGetValue(current, out before) || before != ids))
		{
			announced[current] = ids;
			replies.Add(Reply(NetMessageType.GC_GetAttackedRemindList, msg.Write));
			PushResources(replies);
		}
	}

	// The asked attacks on the player's base, the oldest first (UserModel.OnRefreshSampleRecord turns them round); they count as seen
	private void SeeAttacks(MsgReader request, List<MsgWriter> replies)
	{
		CG_SeeAttackedRecord_Msg asked = new CG_SeeAttackedRecord_Msg();
		asked.Read(request);
		GC_SeeAttackedRecord_Msg msg = new GC_SeeAttackedRecord_Msg();
		foreach (Battle battle in battles)
		{
			if (battle.defender == current && asked.recordList.Contains(battle.id))
			{
				Role other = battle.attacker.role;
				msg.attackedPromptList.Add(new DefenseRecordInfo
				{
					id = battle.id, uid = battle.attacker.uid, name = other.name, image = other.image, gold = -battle.gold,
					cup = -battle.cup, start = battle.stars, status = battle.Status, battleTime = battle.time
				});
				seenAttacks.Add(battle.id);
			}
		}
		replies.Add(Reply(NetMessageType.GC_SeeAttackedRecord, msg.Write));
	}
}
