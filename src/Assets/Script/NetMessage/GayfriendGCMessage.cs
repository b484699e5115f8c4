/*
 * Turns incoming server messages with ids 17001 to 17015 into typed message objects and hands them
 * on. CollectObservers, an override of GCMessage, registers each id with one handler. Each handler
 * builds its message type, fills it from the MsgReader and asks MUtils.ShowGCMessageError about
 * its feedback field. It passes the message to the NetMsgControl singleton only when that check
 * returns false. The class keeps no fields.
 */
using System.Net.Sockets;

public class GayfriendGCMessage : GCMessage
{
	public GayfriendGCMessage()
	{}
	
	override protected void CollectObservers()
	{
					// The ids run 17001, 17003 … 17015 in steps of two. The handler picks the
					// message type from the id alone, so a reader carrying one of these ids must
					// hold exactly the layout that the paired type's Read expects.
					Register(17001, GC_Gayfriend_List);
					Register(17003, GC_Gayfriend_Apply);
					Register(17005, GC_Gayfriend_Delete);
					Register(17007, GC_Gayfriend_CheckList);
					Register(17009, GC_Gayfriend_Check);
					Register(17011, GC_Gayfriend_Recommend);
					Register(17013, GC_Gayfriend_Search);
					Register(17015, GC_Gayfriend_Give);
			}
	
	
	public void GC_Gayfriend_List(MsgReader reader)
		{
			GC_Gayfriend_List_Msg msg = new GC_Gayfriend_List_Msg();
			msg.Read(reader);
		
			// The feedback check runs after Read, so the whole body is consumed even when the
			// message is then dropped. When the check is true, listeners for GC_Gayfriend_List_Msg
			// get nothing, and the same holds for every handler below.
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Gayfriend_List_Msg>(msg);
		}
	public void GC_Gayfriend_Apply(MsgReader reader)
		{
			GC_Gayfriend_Apply_Msg msg = new GC_Gayfriend_Apply_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Gayfriend_Apply_Msg>(msg);
		}
	public void GC_Gayfriend_Delete(MsgReader reader)
		{
			GC_Gayfriend_Delete_Msg msg = new GC_Gayfriend_Delete_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Gayfriend_Delete_Msg>(msg);
		}
	public void GC_Gayfriend_CheckList(MsgReader reader)
		{
			GC_Gayfriend_CheckList_Msg msg = new GC_Gayfriend_CheckList_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Gayfriend_CheckList_Msg>(msg);
		}
	public void GC_Gayfriend_Check(MsgReader reader)
		{
			GC_Gayfriend_Check_Msg msg = new GC_Gayfriend_Check_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Gayfriend_Check_Msg>(msg);
		}
	public void GC_Gayfriend_Recommend(MsgReader reader)
		{
			GC_Gayfriend_Recommend_Msg msg = new GC_Gayfriend_Recommend_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Gayfriend_Recommend_Msg>(msg);
		}
	public void GC_Gayfriend_Search(MsgReader reader)
		{
			GC_Gayfriend_Search_Msg msg = new GC_Gayfriend_Search_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Gayfriend_Search_Msg>(msg);
		}
	public void GC_Gayfriend_Give(MsgReader reader)
		{
			GC_Gayfriend_Give_Msg msg = new GC_Gayfriend_Give_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Gayfriend_Give_Msg>(msg);
		}
	
	
	
}
