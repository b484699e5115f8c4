// The social part of the stand-in: unions (create, recommend, search, join, info, appoint, leave), union chat and friends
// (list, requests, recommend, search, delete, gifts), kept in memory for the players of this server. What reaches another
// player (a new position, a kick) waits in its pushes until that player's next heartbeat or login; the union's system
// lines (TSystemMessage: 1 joined, 2 left, 3 kicked, 4 new leader) stand in its chat with id 0.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public class UnionRecord
	{
		public long id;
		public string name;
		public string pic = "1";
		public string desc = "";
		// member uid -> position (UnionJobType), in joining order
		public Dictionary<long, int> members = new Dictionary<long, int>();
		public List<ChatInfo> chats = new List<ChatInfo>();
		// 16022: checkType 0 takes anyone, 1 keeps the applications (uids, with at least needCup cups) for review
		public int checkType;
		public int needCup;
		public List<long> applicants = new List<long>();
		public int renameCount;
	}

	public List<UnionRecord> unions = new List<UnionRecord>();
	// pairs of uids: friends (both ways), requests (from, to), gifts given (from, to)
	public List<(long, long)> friends = new List<(long, long)>();
	public List<(long, long)> friendRequests = new List<(long, long)>();
	// gifts given today (from, to); giftDay is the day they were given on
	public List<(long, long)> gifts = new List<(long, long)>();
	private DateTime giftDay = DateTime.Today;
	// A friend's gift: a mail (TEmail 2) with this annex
	public const string FriendGift = "1_0_100";
	public Dictionary<long, List<MsgWriter>> pushes = new Dictionary<long, List<MsgWriter>>();

	partial void SocialReplies()
	{
		handlers[NetMessageType.CG_Guild_Recommend] = (request, replies) =>
		{
			GC_Guild_Recommend_Msg msg = new GC_Guild_Recommend_Msg();
			msg.info = unions.FindAll(u => !u.members.ContainsKey(current.uid)).ConvertAll(GuildOf);
			replies.Add(Reply(NetMessageType.GC_Guild_Recommend, msg.Write));
		};
		handlers[NetMessageType.CG_Guild_Search] = (request, replies) =>
		{
			UnionRecord union = UnionById(request.readLong());
			GC_Guild_Search_Msg msg = new GC_Guild_Search_Msg();
			msg.info = union == null ? new GuildInfo { name = "", pic = "0", desc = "" } : GuildOf(union);
			replies.Add(Reply(NetMessageType.GC_Guild_Search, msg.Write));
		};
		handlers[NetMessageType.CG_Guild_Create] = CreateUnion;
		handlers[NetMessageType.CG_Guild_Info] = (request, replies) =>
		{
			UnionRecord union = UnionById(request.readLong());
			GC_Guild_Info_Msg msg = new GC_Guild_Info_Msg();
			msg.feedback = union == null ? -1 : 0;
			if (union != null)
			{
				msg.info = GuildOf(union);
				foreach (KeyValuePair<long, int> member in union.members)
				{
					Role role = RoleOf(member.Key);
					msg.roleList.Add(new GuildRoleInfo { id = member.Key, name = role.name, pic = role.image, cup = role.cup, position = member.Value, online = Online(member.Key) ? 1 : 0 });
				}
			}
			replies.Add(Reply(NetMessageType.GC_Guild_Info, msg.Write));
		};
		handlers[NetMessageType.CG_Guild_Appoint] = Appoint;
		handlers[NetMessageType.CG_Guild_Apply] = JoinUnion;
		handlers[NetMessageType.CG_Guild_Out] = LeaveUnion;
		handlers[NetMessageType.CG_Chat_Send] = (request, replies) =>
		{
			request.readInt();
			request.readLong();
			UnionRecord union = UnionById(current.role.guild);
			ChatInfo chat = new ChatInfo { id = current.uid, name = current.role.name, pic = current.role.image, msg = request.readUTF() };
			chat.time = Now();
			if (union != null)
			{
				union.chats.Add(chat);
			}
			replies.Add(Reply(NetMessageType.GC_Chat_Send, new GC_Chat_Send_Msg { feedback = union == null ? -1 : 0 }.Write));
		};
		handlers[NetMessageType.CG_Chat_Refresh] = (request, replies) =>
		{
			GC_Chat_Refresh_Msg msg = new GC_Chat_Refresh_Msg();
			msg.type = request.readInt();
			UnionRecord union = UnionById(current.role.guild);
			if (union != null)
			{
				msg.msgs.AddRange(union.chats);
			}
			replies.Add(Reply(NetMessageType.GC_Chat_Refresh, msg.Write));
		};
		FriendReplies();
	}

	// Creating a union costs its diamonds (TCommonConstantHoriz 80)
	private void CreateUnion(MsgReader request, List<MsgWriter> replies)
	{
		GC_Guild_Create_Msg msg = new GC_Guild_Create_Msg();
		Role role = current.role;
		if (role.guild != 0 || !Pay(role, 3, int.Parse(TCommonConstantHorizManager.Instance.GetItem(80).value)))
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_Guild_Create, msg.Write));
			return;
		}
		UnionRecord union = new UnionRecord { id = 20001 + unions.Count, name = request.readUTF() };
		union.members[current.uid] = 1;
		unions.Add(union);
		role.guild = msg.guildId = union.id;
		replies.Add(Reply(NetMessageType.GC_Guild_Create, msg.Write));
		PushResources(replies);
	}

	// A union of checkType 0 takes anyone who asks: the player joins at once, and hears of the new position; one of checkType 1
	// keeps the application of a player with its cups for review (id 0: not in yet)
	private void JoinUnion(MsgReader request, List<MsgWriter> replies)
	{
		UnionRecord union = UnionById(request.readLong());
		GC_Guild_Apply_Msg msg = new GC_Guild_Apply_Msg();
		if (union == null || current.role.guild != 0 || (union.checkType == 1 && current.role.cup < union.needCup))
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_Guild_Apply, msg.Write));
			return;
		}
		if (union.checkType == 1)
		{
			if (!union.applicants.Contains(current.uid))
			{
				union.applicants.Add(current.uid);
			}
			replies.Add(Reply(NetMessageType.GC_Guild_Apply, msg.Write));
			return;
		}
		Enter(union, current.uid);
		msg.id = union.id;
		replies.Add(Reply(NetMessageType.GC_Guild_Apply, msg.Write));
		replies.Add(Reply(NetMessageType.GC_Guild_RoleChange, new GC_Guild_RoleChange_Msg { id = union.id }.Write));
	}

	private void Enter(UnionRecord union, long uid)
	{
		union.members[uid] = 0;
		RoleOf(uid).guild = union.id;
		SystemLine(union, 1, RoleOf(uid).name);
	}

	// 1 makes the member leader (the leader becomes a member), 2 deputy, 0 a member again: the leader's to give. Each one whose
	// position changed hears of it (16030)
	private void Appoint(MsgReader request, List<MsgWriter> replies)
	{
		int position = request.readInt();
		long uid = request.readLong();
		UnionRecord union = UnionById(current.role.guild);
		GC_Guild_Appoint_Msg msg = new GC_Guild_Appoint_Msg();
		if (union == null || union.members[current.uid] != 1 || uid == current.uid || !union.members.ContainsKey(uid) || position < 0 || position > 2)
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_Guild_Appoint, msg.Write));
			return;
		}
		union.members[uid] = position;
		replies.Add(Reply(NetMessageType.GC_Guild_Appoint, msg.Write));
		Push(uid, Reply(NetMessageType.GC_Guild_RoleChange, new GC_Guild_RoleChange_Msg { id = union.id, position = position }.Write));
		if (position == 1)
		{
			union.members[current.uid] = 0;
			replies.Add(Reply(NetMessageType.GC_Guild_RoleChange, new GC_Guild_RoleChange_Msg { id = union.id }.Write));
			SystemLine(union, 4, RoleOf(uid).name);
		}
	}

	// type 0: the player leaves (the next member leads if the leader left); 1: the player puts a member out (the leader anyone,
	// a deputy only members), who is told (16030 with no union, and a mail, TEmail 3)
	private void LeaveUnion(MsgReader request, List<MsgWriter> replies)
	{
		int type = request.readInt();
		long uid = request.readLong();
		uid = type == 0 ? current.uid : uid;
		UnionRecord union = UnionById(current.role.guild);
		int mine = union == null ? 0 : union.members[current.uid];
		if (union == null || !union.members.ContainsKey(uid) || (type == 1 && (uid == current.uid || mine == 0 || (mine == 2 && union.members[uid] != 0))))
		{
			replies.Add(Reply(NetMessageType.GC_Guild_Out, new GC_Guild_Out_Msg { feedback = -1 }.Write));
			return;
		}
		bool leader = union.members[uid] == 1;
		union.members.Remove(uid);
		RoleOf(uid).guild = 0;
		SystemLine(union, type == 0 ? 2 : 3, RoleOf(uid).name);
		if (type == 1)
		{
			Push(uid, Reply(NetMessageType.GC_Guild_RoleChange, new GC_Guild_RoleChange_Msg().Write));
			SendMail(RoleOf(uid), 3, "", union.name);
		}
		if (union.members.Count == 0)
		{
			unions.Remove(union);
		}
		else if (leader)
		{
			foreach (long next in union.members.Keys)
			{
				union.members[next] = 1;
				Push(next, Reply(NetMessageType.GC_Guild_RoleChange, new GC_Guild_RoleChange_Msg { id = union.id, position = 1 }.Write));
				SystemLine(union, 4, RoleOf(next).name);
				break;
			}
		}
		replies.Add(Reply(NetMessageType.GC_Guild_Out, new GC_Guild_Out_Msg().Write));
	}

	// A line of TSystemMessage in the union's chat, with its parameters
	private void SystemLine(UnionRecord union, int id, params string[] args)
	{
		ChatInfo line = new ChatInfo { name = "", pic = "", msg = id.ToString(), time = Now() };
		line.paramsList.AddRange(args);
		union.chats.Add(line);
	}

	// A push for another player, sent with its next heartbeat or login
	private void Push(long uid, MsgWriter push)
	{
		if (!pushes.ContainsKey(uid))
		{
			pushes[uid] = new List<MsgWriter>();
		}
		pushes[uid].Add(push);
	}

	private void SendPushes(List<MsgWriter> replies)
	{
		List<MsgWriter> waiting;
		if (current != null && pushes.Remove(current.uid, out waiting))
		{
			replies.AddRange(waiting);
		}
	}

	private void FriendReplies()
	{
		handlers[NetMessageType.CG_Gayfriend_List] = (request, replies) =>
		{
			GC_Gayfriend_List_Msg msg = new GC_Gayfriend_List_Msg();
			msg.gayfriendList.Add(FriendInfo(current.uid));
			foreach ((long, long) pair in friends.FindAll(f => f.Item1 == current.uid))
			{
				msg.gayfriendList.Add(FriendInfo(pair.Item2));
			}
			msg.gayfriendList.Sort((a, b) => b.cup.CompareTo(a.cup));
			msg.giveList = Gifts().FindAll(g => g.Item1 == current.uid).ConvertAll(g => g.Item2);
			replies.Add(Reply(NetMessageType.GC_Gayfriend_List, msg.Write));
		};
		handlers[NetMessageType.CG_Gayfriend_Apply] = (request, replies) =>
		{
			long uid = request.readLong();
			GC_Gayfriend_Apply_Msg msg = new GC_Gayfriend_Apply_Msg();
			msg.feedback = RoleOf(uid) == null ? -1 : 0;
			if (msg.feedback == 0 && !friendRequests.Contains((current.uid, uid)))
			{
				friendRequests.Add((current.uid, uid));
			}
			replies.Add(Reply(NetMessageType.GC_Gayfriend_Apply, msg.Write));
		};
		handlers[NetMessageType.CG_Gayfriend_Delete] = (request, replies) =>
		{
			long uid = request.readLong();
			friends.Remove((current.uid, uid));
			friends.Remove((uid, current.uid));
			replies.Add(Reply(NetMessageType.GC_Gayfriend_Delete, new GC_Gayfriend_Delete_Msg().Write));
		};
		handlers[NetMessageType.CG_Gayfriend_CheckList] = (request, replies) =>
		{
			GC_Gayfriend_CheckList_Msg msg = new GC_Gayfriend_CheckList_Msg();
			msg.gayfriendList = friendRequests.FindAll(r => r.Item2 == current.uid).ConvertAll(r => FriendInfo(r.Item1));
			replies.Add(Reply(NetMessageType.GC_Gayfriend_CheckList, msg.Write));
		};
		// type 0 agrees, 1 refuses
		handlers[NetMessageType.CG_Gayfriend_Check] = (request, replies) =>
		{
			int type = request.readInt();
			long uid = request.readLong();
			friendRequests.Remove((uid, current.uid));
			if (type == 0 && !friends.Contains((uid, current.uid)))
			{
				friends.Add((uid, current.uid));
				friends.Add((current.uid, uid));
			}
			replies.Add(Reply(NetMessageType.GC_Gayfriend_Check, new GC_Gayfriend_Check_Msg().Write));
		};
		handlers[NetMessageType.CG_Gayfriend_Recommend] = (request, replies) =>
		{
			GC_Gayfriend_Recommend_Msg msg = new GC_Gayfriend_Recommend_Msg();
			foreach (Account other in accounts)
			{
				if (other.role != null && other != current && !friends.Contains((current.uid, other.uid)))
				{
					msg.gayfriendList.Add(FriendInfo(other.uid));
				}
			}
			msg.applyList = friendRequests.FindAll(r => r.Item1 == current.uid).ConvertAll(r => r.Item2);
			replies.Add(Reply(NetMessageType.GC_Gayfriend_Recommend, msg.Write));
		};
		handlers[NetMessageType.CG_Gayfriend_Search] = (request, replies) =>
		{
			long uid = request.readLong();
			GC_Gayfriend_Search_Msg msg = new GC_Gayfriend_Search_Msg();
			msg.feedback = RoleOf(uid) == null ? -1 : 0;
			msg.gayfriend = msg.feedback == 0 ? FriendInfo(uid) : new GayfriendInfo { name = "", pic = "", guildName = "" };
			replies.Add(Reply(NetMessageType.GC_Gayfriend_Search, msg.Write));
		};
		// a gift a day to each friend: it reaches the friend as a mail
		handlers[NetMessageType.CG_Gayfriend_Give] = (request, replies) =>
		{
			long uid = request.readLong();
			bool given = Gifts().Contains((current.uid, uid)) || !friends.Contains((current.uid, uid));
			if (!given)
			{
				gifts.Add((current.uid, uid));
				SendMail(RoleOf(uid), 2, FriendGift, current.role.name);
			}
			replies.Add(Reply(NetMessageType.GC_Gayfriend_Give, new GC_Gayfriend_Give_Msg { feedback = given ? -1 : 0 }.Write));
		};
	}

	// The gifts of today (a new day clears them)
	private List<(long, long)> Gifts()
	{
		if (giftDay != DateTime.Today)
		{
			gifts.Clear();
			giftDay = DateTime.Today;
		}
		return gifts;
	}

	private UnionRecord UnionById(long id)
	{
		return unions.Find(u => u.id == id);
	}

	private GuildInfo GuildOf(UnionRecord union)
	{
		int cup = 0;
		foreach (long uid in union.members.Keys)
		{
			cup += RoleOf(uid).cup;
		}
		return new GuildInfo { id = union.id, name = union.name, pic = union.pic, num = union.members.Count, cup = cup, desc = union.desc };
	}

	private GayfriendInfo FriendInfo(long uid)
	{
		Role role = RoleOf(uid);
		UnionRecord union = UnionById(role.guild);
		return new GayfriendInfo { id = uid, name = role.name, pic = role.image, cup = role.cup, guildId = role.guild, guildName = union == null ? "" : union.name, guildPic = union == null ? 0 : int.Parse(union.pic) };
	}
}
