// The ladder, rank and profile part of the stand-in: rank lists (13038), another player's profile (13128), rename (13097)
// and gift codes (14013), answered from the players and unions of this server.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	// Last season's standings (none until a season has ended) and the gift codes this server hands out, with their rewards
	public List<RankingInfo> lastSeason = new List<RankingInfo>();
	public Dictionary<string, List<ShowItemInfo>> giftCodes = new Dictionary<string, List<ShowItemInfo>>();
	private HashSet<(long, string)> usedCodes = new HashSet<(long, string)>();
	private Dictionary<long, int> renames = new Dictionary<long, int>();

	partial void LadderReplies()
	{
		handlers[13038] = Ranking;
		handlers[13128] = (request, replies) =>
		{
			long uid = request.readLong();
			Role role = RoleOf(uid);
			GC_Get_RoleInfo_Msg msg = new GC_Get_RoleInfo_Msg { pic = "", name = "", guildName = "", badgeName = "" };
			msg.feedback = role == null ? -1 : 0;
			if (role != null)
			{
				UnionRecord union = UnionById(role.guild);
				msg.roleId = uid;
				msg.pic = role.image;
				msg.name = role.name;
				msg.cup = msg.maxCup = role.cup;
				msg.mapLv = role.lv;
				msg.guildId = role.guild;
				msg.guildName = union == null ? "" : union.name;
				msg.guildPic = union == null ? 0 : int.Parse(union.pic);
				msg.elementList = role.elements;
			}
			replies.Add(Reply(13129, msg.Write));
		};
		handlers[13097] = (request, replies) =>
		{
			current.role.name = request.readUTF();
			renames.TryGetValue(current.uid, out int count);
			renames[current.uid] = count + 1;
			replies.Add(Reply(13098, new GC_Rename_Msg { name = current.role.name, renameCount = count + 1 }.Write));
		};
		handlers[14013] = GiftCode;
	}

	// World lists (rankAtt 1 cups, 2 gold stolen, 3 gold lost: this server keeps no battle gold, so 0) and the union list (4)
	private void Ranking(MsgReader request, List<MsgWriter> replies)
	{
		GC_GetRanking_Msg msg = new GC_GetRanking_Msg();
		msg.rankType = request.readInt();
		msg.rankAtt = request.readInt();
		List<RankingInfo> list = new List<RankingInfo>();
		if (msg.rankAtt == 4)
		{
			foreach (UnionRecord union in unions)
			{
				list.Add(new RankingInfo { uid = union.id, name = union.name, image = union.pic, value = GuildOf(union).cup, guildId = union.id });
			}
		}
		else
		{
			foreach (Account account in accounts.FindAll(a => a.role != null))
			{
				Role role = account.role;
				list.Add(new RankingInfo { uid = account.uid, name = role.name, image = role.image, value = msg.rankAtt == 1 ? role.cup : 0, guildId = role.guild });
			}
		}
		list.Sort((a, b) => b.value.CompareTo(a.value));
		for (int i = 0; i < list.Count; i++)
		{
			list[i].ranking = i + 1;
		}
		msg.rankingInfoList = list;
		msg.roleRankingInfo = list.Find(r => r.uid == current.uid) ?? new RankingInfo { uid = current.uid, name = current.role.name, image = current.role.image, ranking = 51 };
		msg.seasonRankingInfoList = msg.rankAtt == 4 ? new List<RankingInfo>() : lastSeason;
		replies.Add(Reply(13039, msg.Write));
	}

	// cdkCode 1 gives the code's rewards (once a player), 2 an unknown code, 3 a code this player used
	private void GiftCode(MsgReader request, List<MsgWriter> replies)
	{
		string code = request.readUTF();
		GC_Draw_Cdk_Msg msg = new GC_Draw_Cdk_Msg();
		msg.cdkCode = !giftCodes.ContainsKey(code) ? 2 : !usedCodes.Add((current.uid, code)) ? 3 : 1;
		if (msg.cdkCode == 1)
		{
			msg.itemList = giftCodes[code];
		}
		replies.Add(Reply(14014, msg.Write));
		Grant(msg.itemList, replies);
	}
}
