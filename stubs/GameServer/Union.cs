// The union management part of the stand-in: the review of applications (16011/16013), the union's settings, name, icon
// and notice (16027/16018/16020/16022/16032), the union box (16024/16026) and the position asked again (16029), each for the
// union of the player who asks; what waits for a player (Social.cs pushes) goes with its heartbeat or login.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	// The weeks (their Monday) in which each player took its union's box
	private HashSet<(long, DateTime)> boxesTaken = new HashSet<(long, DateTime)>();

	partial void UnionReplies()
	{
		Action<MsgReader, List<MsgWriter>> login = handlers[NetMessageType.CG_Loading_Role], beat = handlers[NetMessageType.CG_Heartbeat];
		handlers[NetMessageType.CG_Loading_Role] = (request, replies) =>
		{
			login(request, replies);
			SendPushes(replies);
		};
		handlers[NetMessageType.CG_Heartbeat] = (request, replies) =>
		{
			beat(request, replies);
			SendPushes(replies);
		};
		handlers[NetMessageType.CG_Guild_CheckList] = (request, replies) =>
		{
			UnionRecord union = Officer();
			GC_Guild_CheckList_Msg msg = new GC_Guild_CheckList_Msg { feedback = union == null ? -1 : 0 };
			if (union != null)
			{
				msg.roleList = union.applicants.ConvertAll(RoleInfo);
			}
			replies.Add(Reply(NetMessageType.GC_Guild_CheckList, msg.Write));
		};
		handlers[NetMessageType.CG_Guild_Check] = Check;
		handlers[NetMessageType.CG_Guild_Rename] = Rename;
		handlers[NetMessageType.CG_Guild_UpdatePic] = (request, replies) =>
		{
			int pic = request.readInt();
			UnionRecord union = Officer();
			bool owned = TGuildPhotoManager.Instance.GetItem(pic) != null;
			if (union != null && owned)
			{
				union.pic = pic.ToString();
			}
			replies.Add(Reply(NetMessageType.GC_Guild_UpdatePic, new GC_Guild_UpdatePic_Msg { feedback = union != null && owned ? 0 : -1 }.Write));
		};
		handlers[NetMessageType.CG_Guild_UpdateInfo] = (request, replies) =>
		{
			int type = request.readInt();
			int cup = request.readInt();
			string desc = request.readUTF();
			UnionRecord union = Officer();
			if (union != null)
			{
				union.checkType = type;
				union.needCup = cup;
				union.desc = desc;
			}
			replies.Add(Reply(NetMessageType.GC_Guild_UpdateInfo, new GC_Guild_UpdateInfo_Msg { feedback = union == null ? -1 : 0 }.Write));
		};
		handlers[NetMessageType.CG_Guild_Setting] = (request, replies) =>
		{
			UnionRecord union = UnionById(current.role.guild);
			GC_Guild_Setting_Msg msg = new GC_Guild_Setting_Msg { feedback = union == null ? -1 : 0 };
			if (union != null)
			{
				msg.type = union.checkType;
				msg.cup = union.needCup;
				msg.renameCount = union.renameCount;
			}
			replies.Add(Reply(NetMessageType.GC_Guild_Setting, msg.Write));
		};
		handlers[NetMessageType.CG_Guild_RoleChange] = (request, replies) =>
		{
			UnionRecord union = UnionById(current.role.guild);
			replies.Add(Reply(NetMessageType.GC_Guild_RoleChange, new GC_Guild_RoleChange_Msg { id = current.role.guild, position = union == null ? 0 : union.members[current.uid] }.Write));
		};
		// every icon of TGuildPhoto is the union's to use
		handlers[NetMessageType.CG_Guild_PicList] = (request, replies) =>
		{
			GC_Guild_PicList_Msg msg = new GC_Guild_PicList_Msg();
			foreach (TGuildPhoto photo in TGuildPhotoManager.Instance.GetAllItem())
			{
				msg.picList.Add(photo.id);
			}
			replies.Add(Reply(NetMessageType.GC_Guild_PicList, msg.Write));
		};
		handlers[NetMessageType.CG_Guild_BoxInfo] = (request, replies) => replies.Add(Reply(NetMessageType.GC_Guild_BoxInfo, BoxInfo().Write));
		handlers[NetMessageType.CG_Guild_BoxReward] = TakeBox;
	}

	// The player's union if the player leads it or is its deputy
	private UnionRecord Officer()
	{
		UnionRecord union = UnionById(current.role.guild);
		return union != null && union.members[current.uid] != 0 ? union : null;
	}

	private GuildRoleInfo RoleInfo(long uid)
	{
		Role role = RoleOf(uid);
		return new GuildRoleInfo { id = uid, name = role.name, pic = role.image, cup = role.cup, online = Online(uid) ? 1 : 0 };
	}

	// value 1 takes the applicant in (if still in no union; it hears of it), 0 refuses
	private void Check(MsgReader request, List<MsgWriter> replies)
	{
		long uid = request.readLong();
		int value = request.readInt();
		UnionRecord union = Officer();
		bool asked = union != null && union.applicants.Remove(uid);
		bool full = asked && union.members.Count >= int.Parse(TCommonConstantHorizManager.Instance.GetItem(83).value);
		if (asked && value == 1 && RoleOf(uid).guild == 0 && !full)
		{
			Enter(union, uid);
			Push(uid, Reply(NetMessageType.GC_Guild_RoleChange, new GC_Guild_RoleChange_Msg { id = union.id }.Write));
		}
		replies.Add(Reply(NetMessageType.GC_Guild_Check, new GC_Guild_Check_Msg { feedback = asked && !full ? 0 : -1 }.Write));
	}

	// A new name (not empty) costs the diamonds of the union's next rename (TCommonNumberSetting 36, by renames made)
	private void Rename(MsgReader request, List<MsgWriter> replies)
	{
		string name = request.readUTF().Trim();
		UnionRecord union = Officer();
		TCommonNumberSetting cost = union == null ? null : TCommonNumberSettingManager.Instance.GetItem(36, union.renameCount);
		if (union == null || name == "" || cost == null || !Pay(current.role, 3, int.Parse(cost.consume)))
		{
			replies.Add(Reply(NetMessageType.GC_Guild_Rename, new GC_Guild_Rename_Msg { feedback = -1 }.Write));
			return;
		}
		union.name = name;
		union.renameCount++;
		replies.Add(Reply(NetMessageType.GC_Guild_Rename, new GC_Guild_Rename_Msg().Write));
		PushResources(replies);
	}

	// The box fills with the members' cups: its level is the first of TCommonNumberSetting 37 whose integral is not reached (or
	// the last). It opens from Monday to the day of TCommonConstantHoriz 88, once a week for each member (state 1, then 2;
	// 0 the other days); nextTime is the end of these days, or their next start
	private GC_Guild_BoxInfo_Msg BoxInfo()
	{
		UnionRecord union = UnionById(current.role.guild);
		GC_Guild_BoxInfo_Msg msg = new GC_Guild_BoxInfo_Msg();
		if (union == null)
		{
			msg.feedback = -1;
			return msg;
		}
		msg.integral = GuildOf(union).cup;
		List<TCommonNumberSetting> levels = TCommonNumberSettingManager.Instance.GetAllItemList(37);
		levels.Sort((a, b) => a.count.CompareTo(b.count));
		TCommonNumberSetting level = levels.Find(l => int.Parse(l.consume) > msg.integral) ?? levels[levels.Count - 1];
		msg.level = level.count;
		DateTime monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
		DateTime end = monday.AddDays(int.Parse(TCommonConstantHorizManager.Instance.GetItem(88).value));
		bool open = DateTime.Now < end;
		msg.state = !open ? 0 : boxesTaken.Contains((current.uid, monday)) ? 2 : 1;
		msg.nextTime = new DateTimeOffset(open ? end : monday.AddDays(7)).ToUnixTimeMilliseconds();
		foreach (KeyValuePair<long, int> member in union.members)
		{
			GuildRoleInfo info = RoleInfo(member.Key);
			info.position = member.Value;
			msg.roleList.Add(info);
		}
		msg.roleList.Sort((a, b) => b.cup.CompareTo(a.cup));
		return msg;
	}

	// The box's items of its level for the player's map level (TCommonNumberSetting 38 "lv#type_id_num|...:lv#...")
	private void TakeBox(MsgReader request, List<MsgWriter> replies)
	{
		GC_Guild_BoxInfo_Msg box = BoxInfo();
		GC_Guild_BoxReward_Msg msg = new GC_Guild_BoxReward_Msg();
		if (box.state != 1)
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_Guild_BoxReward, msg.Write));
			return;
		}
		boxesTaken.Add((current.uid, DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7))));
		string reward = TCommonNumberSettingManager.Instance.GetItem(38, box.level).consume.Split(':')[current.role.lv - 1].Split('#')[1];
		msg.itemList = GameConst.getShowItemInfoByStr(reward);
		replies.Add(Reply(NetMessageType.GC_Guild_BoxReward, msg.Write));
		Grant(msg.itemList, replies);
	}
}
