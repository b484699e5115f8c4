// The ladder, rank and profile part of the stand-in: rank lists (13038) and another player's profile (13128), answered
// from the players and unions of this server; the gold columns come from the kept battles.
// A season lasts seasonLength (the setting SEASON_MINUTES, 30 days if unset): the first login, heartbeat or rank list after
// its end closes it, keeping its standings as last season's, giving each player the TMatch reward of its most cups of the
// season by mail (TEmail 4; the cups go back to the row's resetNumber, and reach the player with its next heartbeat) and the
// first three unions' members theirs (TCommonNumberSetting 39, TEmail 5).
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public TimeSpan seasonLength = TimeSpan.FromMinutes(double.Parse(Environment.GetEnvironmentVariable("SEASON_MINUTES") ?? "43200"));
	private long seasonStart = Now();
	// Last season's standings by rankAtt 2-4 (cups in lastSeason)
	private Dictionary<int, List<RankingInfo>> lastSeasons = new Dictionary<int, List<RankingInfo>>();

	// Last season's standings (none until a season has ended)
	public List<RankingInfo> lastSeason = new List<RankingInfo>();
	// The players whose cups the season's end reset, until their next heartbeat
	private HashSet<Role> cupsReset = new HashSet<Role>();

	partial void LadderReplies()
	{
		Action<MsgReader, List<MsgWriter>> login = handlers[NetMessageType.CG_Loading_Role], beat = handlers[NetMessageType.CG_Heartbeat];
		handlers[NetMessageType.CG_Loading_Role] = (request, replies) =>
		{
			EndSeason();
			login(request, replies);
		};
		handlers[NetMessageType.CG_Heartbeat] = (request, replies) =>
		{
			EndSeason();
			beat(request, replies);
			if (cupsReset.Remove(current?.role))
			{
				PushResources(replies);
			}
		};
		handlers[NetMessageType.CG_GetRanking] = (request, replies) =>
		{
			EndSeason();
			Ranking(request, replies);
		};
		handlers[NetMessageType.CG_Get_RoleInfo] = (request, replies) =>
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
				msg.cup = role.cup;
				msg.maxCup = role.MaxCup;
				msg.swipeGold = Gold(battles.FindAll(b => b.attacker.uid == uid));
				msg.defendNum = battles.FindAll(b => b.defender.uid == uid).Count;
				msg.defendSuccess = battles.FindAll(b => b.defender.uid == uid && b.stars == 0).Count;
				msg.mapLv = role.lv;
				msg.guildId = role.guild;
				msg.guildName = union == null ? "" : union.name;
				msg.guildPic = union == null ? 0 : int.Parse(union.pic);
				msg.elementList = role.elements;
			}
			replies.Add(Reply(NetMessageType.GC_Get_RoleInfo, msg.Write));
		};
	}

	// World lists (rankAtt 1 cups, 2 gold stolen, 3 gold lost in this season's battles) and the union list (4)
	private void Ranking(MsgReader request, List<MsgWriter> replies)
	{
		GC_GetRanking_Msg msg = new GC_GetRanking_Msg();
		msg.rankType = request.readInt();
		msg.rankAtt = request.readInt();
		List<RankingInfo> list = Standings(msg.rankAtt, seasonStart, long.MaxValue);
		msg.rankingInfoList = list;
		msg.roleRankingInfo = list.Find(r => r.uid == current.uid) ?? new RankingInfo { uid = current.uid, name = current.role.name, image = current.role.image, ranking = 51 };
		msg.seasonRankingInfoList = msg.rankAtt == 1 ? lastSeason : lastSeasons.TryGetValue(msg.rankAtt, out List<RankingInfo> last) ? last : new List<RankingInfo>();
		replies.Add(Reply(NetMessageType.GC_GetRanking, msg.Write));
	}

	// The list of a rankAtt, the battles counted being those fought from one time to another, in order with their places
	private List<RankingInfo> Standings(int rankAtt, long from, long to)
	{
		List<RankingInfo> list = new List<RankingInfo>();
		if (rankAtt == 4)
		{
			foreach (UnionRecord union in unions)
			{
				list.Add(new RankingInfo { uid = union.id, name = union.name, image = union.pic, value = GuildOf(union).cup, guildId = union.id });
			}
		}
		else
		{
			List<Battle> fought = battles.FindAll(b => b.time >= from && b.time < to);
			foreach (Account account in accounts.FindAll(a => a.role != null))
			{
				Role role = account.role;
				int value = rankAtt == 1 ? role.cup : (int)Gold(fought.FindAll(b => (rankAtt == 2 ? b.attacker : b.defender) == account));
				list.Add(new RankingInfo { uid = account.uid, name = role.name, image = role.image, value = value, guildId = role.guild });
			}
		}
		list.Sort((a, b) => b.value.CompareTo(a.value));
		for (int i = 0; i < list.Count; i++)
		{
			list[i].ranking = i + 1;
		}
		return list;
	}

	private static long Gold(List<Battle> fought)
	{
		long gold = 0;
		fought.ForEach(b => gold += b.gold);
		return gold;
	}

	private void EndSeason()
	{
		long now = Now();
		if (now < seasonStart + (long)seasonLength.TotalMilliseconds)
		{
			return;
		}
		lastSeason = Standings(1, seasonStart, now);
		for (int att = 2; att <= 4; att++)
		{
			lastSeasons[att] = Standings(att, seasonStart, now);
		}
		foreach (RankingInfo standing in lastSeason)
		{
			Role role = RoleOf(standing.uid);
			TMatch reached = null;
			foreach (TMatch match in TMatchManager.Instance.GetAllItem())
			{
				if (match.matchNumber <= role.SeasonCup && (reached == null || match.matchNumber > reached.matchNumber))
				{
					reached = match;
				}
			}
			if (reached != null)
			{
				SendMail(role, 4, reached.reward, reached.name, role.cup.ToString(), standing.ranking.ToString());
				role.SetCup(Math.Min(role.cup, reached.resetNumber));
				cupsReset.Add(role);
			}
			role.seasonCup = 0;
		}
		foreach (RankingInfo standing in lastSeasons[4])
		{
			TCommonNumberSetting reward = TCommonNumberSettingManager.Instance.GetItem(39, standing.ranking);
			UnionRecord union = UnionById(standing.uid);
			if (reward != null)
			{
				foreach (long uid in union.members.Keys)
				{
					SendMail(RoleOf(uid), 5, reward.consume, union.name, standing.ranking.ToString());
				}
			}
		}
		seasonStart = now;
	}
}
