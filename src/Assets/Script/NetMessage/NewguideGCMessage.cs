/*
 * Parses four server messages, ids 13012 to 13015, into typed objects. It forwards each one to
 * NetMsgControl unless MUtils.ShowGCMessageError returns true for its feedback. The ids are
 * consecutive and none equals 13011, the only request NewguideCGMessage sends, so these handlers
 * do not follow a request-id-plus-one pairing.
 */
using System.Net.Sockets;

public class NewguideGCMessage : GCMessage
{
	public NewguideGCMessage()
	{}
	
	override protected void CollectObservers()
	{
					// Each id maps to one handler, and the message type built in that handler
					// decides how the payload is read. An id and its handler must therefore change
					// together.
					Register(13012, GC_Load_Newguide);
					Register(13013, GC_Load_OpenFunction);
					Register(13014, GC_Update_OpenFunction);
					Register(13015, GC_Check_OpenFunction);
			}
	
	
	public void GC_Load_Newguide(MsgReader reader)
		{
			GC_Load_Newguide_Msg msg = new GC_Load_Newguide_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Load_Newguide_Msg>(msg);
		}
	public void GC_Load_OpenFunction(MsgReader reader)
		{
			GC_Load_OpenFunction_Msg msg = new GC_Load_OpenFunction_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Load_OpenFunction_Msg>(msg);
		}
	public void GC_Update_OpenFunction(MsgReader reader)
		{
			GC_Update_OpenFunction_Msg msg = new GC_Update_OpenFunction_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Update_OpenFunction_Msg>(msg);
		}
	public void GC_Check_OpenFunction(MsgReader reader)
		{
			GC_Check_OpenFunction_Msg msg = new GC_Check_OpenFunction_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Check_OpenFunction_Msg>(msg);
		}
	
	
	
}
