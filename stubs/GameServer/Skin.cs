// The skins part of the stand-in: a skin bought for its TSkin price in diamonds (buyType 2, buyTypePar) joins the player's
// skins; an element takes a skin of its look that is a default one (buyType 1) or one the player has.
using System.Collections.Generic;

public partial class GameServer
{
	partial void SkinReplies()
	{
		handlers[NetMessageType.CG_BuySkin] = BuySkin;
		handlers[NetMessageType.CG_UseSkin] = UseSkin;
	}

	private void BuySkin(MsgReader request, List<MsgWriter> replies)
	{
		Role role = current.role;
		TSkin skin = Singleton<TSkinManager>.Instance.GetItem(request.readInt());
		GC_BuySkin_Msg msg = new GC_BuySkin_Msg();
		if (skin == null || skin.buyType != GameConst.SKIN.BUYTYPE.Buy || role.skinList.Contains(skin.ID) || !Pay(role, 3, int.Parse(skin.buyTypePar)))
		{
			msg.feedback = -1;
		}
		else
		{
			role.skinList.Add(skin.ID);
		}
		msg.skinList = role.skinList;
		replies.Add(Reply(NetMessageType.GC_BuySkin, msg.Write));
		if (msg.feedback == 0)
		{
			PushAttributes(replies);
			PushResources(replies);
		}
	}

	private void UseSkin(MsgReader request, List<MsgWriter> replies)
	{
		Role role = current.role;
		long id = request.readLong();
		ElementInfo element = role.elements.Find(e => e.id == id);
		TSkin skin = Singleton<TSkinManager>.Instance.GetItem(request.readInt());
		GC_UseSkin_Msg msg = new GC_UseSkin_Msg();
		if (element == null || skin == null || skin.actionType != Singleton<TElementManager>.Instance.GetItem(element.code).actionType
			|| (skin.buyType != GameConst.SKIN.BUYTYPE.Default && !role.skinList.Contains(skin.ID)))
		{
			msg.feedback = -1;
		}
		else
		{
			element.useSkin = skin.ID;
			msg.elementInfo = element;
		}
		replies.Add(Reply(NetMessageType.GC_UseSkin, msg.Write));
	}
}
