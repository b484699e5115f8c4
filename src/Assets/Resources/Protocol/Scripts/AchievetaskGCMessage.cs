/*
 * Binds the achievement task messages to handlers in CollectObservers: 18001 for the list, 18003
 * for the reward and 18004 for the finish push. Each handler reads its message type from the
 * reader, passes the feedback code to MUtils.ShowGCMessageError, and only when that returns false
 * hands the message to NetMsgControl's HandleOnMsg for that type. Reply ids are one above the
 * matching request ids in AchievetaskCGMessage.
 */
using System.Net.Sockets;
using UnityEngine;

public class AchievetaskGCMessage : GCMessage
{
	protected override void CollectObservers()
	{
	  Register( 18001, new SocketCallbackFunc(GC_AchieveTask_List) );
	  Register( 18003, new SocketCallbackFunc(GC_AchieveTask_Reward) );
	  Register( 18004, new SocketCallbackFunc(GC_AchieveTask_FinishPush) );
	}
	 public void GC_AchieveTask_List( MsgReader reader )
	 {
		var msg = new GC_AchieveTask_List_Msg();
		msg.Read(reader);
		if ( ! MUtils.ShowGCMessageError( msg.feedback ) )
		{
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_AchieveTask_List_Msg>( msg );
		}
	 }
	 public void GC_AchieveTask_Reward( MsgReader reader )
	 {
		var msg = new GC_AchieveTask_Reward_Msg();
		msg.Read(reader);
		if ( ! MUtils.ShowGCMessageError( msg.feedback ) )
		{
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_AchieveTask_Reward_Msg>( msg );
		}
	 }
	 public void GC_AchieveTask_FinishPush( MsgReader reader )
	 {
		var msg = new GC_AchieveTask_FinishPush_Msg();
		msg.Read(reader);
		if ( ! MUtils.ShowGCMessageError( msg.feedback ) )
		{
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_AchieveTask_FinishPush_Msg>( msg );
		}
	 }
}
