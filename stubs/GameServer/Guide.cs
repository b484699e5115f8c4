// The tutorial part of the stand-in: the player's guide step (GuideModel: 0 the story, 1-16 the parts, 17 done).
// CG_UpdateGuideState (13085) keeps the larger of the asked and the saved step and answers it (13086). A part the client
// does not save itself (GuideModel.CanSendMsg: 6, 8-12) ends with a request; once that is answered for a player at that
// step, the next step is saved and pushed (13086). With guideDone set, every record loads with the guide done.
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public const int GuideDone = 17;

	// Records load with the guide done (for runs that go straight to the home screen)
	public bool guideDone;

	// Waiting step -> the request that ends its part: buying the guard, finishing the upgrade, saving the layout,
	// the search page, the new search, the battle's start
	private static readonly Dictionary<int, int> guideEnds = new Dictionary<int, int>
	{
		{ 6, NetMessageType.CG_BuyGuard }, { 8, NetMessageType.CG_AccelerateUpgradeElement }, { 9, NetMessageType.CG_SaveLayout }, { 10, NetMessageType.CG_Pve_Info }, { 11, NetMessageType.CG_SearchOpponent }, { 12, NetMessageType.CG_BeginBattle }
	};

	partial void GuideReplies()
	{
		handlers[NetMessageType.CG_UpdateGuideState] = UpdateGuideState;
		foreach (KeyValuePair<int, int> end in guideEnds)
		{
			int step = end.Key;
			Action<MsgReader, List<MsgWriter>> reply = handlers[end.Value];
			handlers[end.Value] = (request, replies) =>
			{
				reply(request, replies);
				if (current.role.guideState == step)
				{
					current.role.guideState = step + 1;
					replies.Add(GuideState());
				}
			};
		}
		Action<MsgReader, List<MsgWriter>> search = handlers[NetMessageType.CG_SearchOpponent];
		handlers[NetMessageType.CG_SearchOpponent] = (request, replies) =>
		{
			GuideOpponent();
			search(request, replies);
		};
	}

	// The tutorial's search (step 11) with no other player about: the opponent opened for it holds the player's own base,
	// as saved in the editor part (the guard 203 the handbook part shows among its guards)
	private void GuideOpponent()
	{
		Role own = current.role;
		if (own.guideState == 11 && !accounts.Exists(a => a != current && a.role != null))
		{
			Account opponent = Open("opponent", "");
			opponent.role = new Role("喵喵" + opponent.uid, "");
			opponent.role.elements = own.elements.ConvertAll(e => new ElementInfo { id = e.id, code = e.code, lv = e.lv, useSkin = e.useSkin, collectStartTime = e.collectStartTime });
			opponent.role.layout = new DefenseInfo { id = own.layout.id };
			opponent.role.layout.layoutInfoList = own.layout.layoutInfoList.ConvertAll(l => new LayoutInfo { layoutid = l.layoutid, x = l.x, y = l.y, orientation = l.orientation });
		}
	}

	private void UpdateGuideState(MsgReader request, List<MsgWriter> replies)
	{
		CG_UpdateGuideState_Msg asked = new CG_UpdateGuideState_Msg();
		asked.Read(request);
		current.role.guideState = Math.Max(current.role.guideState, Math.Min(asked.guideState, GuideDone));
		replies.Add(GuideState());
	}

	private MsgWriter GuideState()
	{
		return Reply(NetMessageType.GC_UpdateGuideState, new GC_UpdateGuideState_Msg { guideState = current.role.guideState }.Write);
	}
}
