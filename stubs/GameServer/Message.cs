// The messages and other players' logs part of the stand-in: the message (a TExpression id) an attacker leaves on the
// battle just fought (13130), which the defender's logs (13032) then carry, and the logs (13103) and replays (13105) of
// any player asked for by uid, from the kept battles.
using System.Collections.Generic;

public partial class GameServer
{
	partial void MessageReplies()
	{
		handlers[NetMessageType.CG_LeaveMessage] = LeaveMessage;
		handlers[NetMessageType.CG_GetOtherDefenseRecordList] = OtherRecordList;
		handlers[NetMessageType.CG_GetOtherDefenseRecordSolution] = OtherRecordSolution;
	}

	private Battle Kept(long id)
	{
		return id > 0 && id <= battles.Count ? battles[(int)id - 1] : null;
	}

	// The message (leaveMessage, logId, targetId) goes on the attacker's battle against targetId, if the table has it
	private void LeaveMessage(MsgReader request, List<MsgWriter> replies)
	{
		CG_LeaveMessage_Msg asked = new CG_LeaveMessage_Msg();
		asked.Read(request);
		Battle battle = Kept(asked.logId);
		GC_LeaveMessage_Msg msg = new GC_LeaveMessage_Msg();
		if (battle == null || battle.attacker != current || battle.defender.uid != asked.targetId || Singleton<TExpressionManager>.Instance.GetItem(asked.leaveMessage) == null)
		{
			msg.feedback = -1;
		}
		else
		{
			battle.message = asked.leaveMessage;
		}
		replies.Add(Reply(NetMessageType.GC_LeaveMessage, msg.Write));
	}

	// A player's logs by uid: state 1 the battles on that player's base, 2 that player's attacks, the latest first
	private void OtherRecordList(MsgReader request, List<MsgWriter> replies)
	{
		long uid = request.readLong();
		int state = request.readInt();
		Account player = accounts.Find(a => a.uid == uid && a.role != null);
		GC_GetOtherDefenseRecordList_Msg msg = new GC_GetOtherDefenseRecordList_Msg();
		if (player == null)
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_GetOtherDefenseRecordList, msg.Write));
			return;
		}
		foreach (Battle battle in battles)
		{
			Account other = state == 1 ? battle.attacker : battle.defender;
			if ((state == 1 ? battle.defender : battle.attacker) == player)
			{
				msg.defenseRecordInfoList.Insert(0, new DefenseRecordInfo
				{
					id = battle.id, uid = other.uid, name = other.role.name, image = other.role.image, tmpcup = other.role.cup,
					gold = state == 1 ? -battle.gold : battle.gold, cup = state == 1 ? -battle.cup : battle.cup, start = battle.stars,
					battleTime = battle.time, leaveMessage = battle.message
				});
			}
		}
		replies.Add(Reply(NetMessageType.GC_GetOtherDefenseRecordList, msg.Write));
	}

	// Any kept battle's replay
	private void OtherRecordSolution(MsgReader request, List<MsgWriter> replies)
	{
		replies.Add(Reply(NetMessageType.GC_GetOtherDefenseRecordSolution, Solution(Kept(request.readLong())).Write));
	}
}
