/*
 * Receives two server messages, 13016 and 13017, and reads each into its own message type. It
 * forwards each through NetMsgControl.HandleOnMsg unless MUtils.ShowGCMessageError returns true
 * for its feedback. OffonCGMessage defines no requests.
 */
using System.Net.Sockets;

public class OffonGCMessage : GCMessage
{
	public OffonGCMessage()
	{}
	
	override protected void CollectObservers()
	{
					Register(13016, GC_Offon);
					Register(13017, GC_Update_Offon);
			}
	
	
	public void GC_Offon(MsgReader reader)
		{
			GC_Offon_Msg msg = new GC_Offon_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Offon_Msg>(msg);
		}
	public void GC_Update_Offon(MsgReader reader)
		{
			GC_Update_Offon_Msg msg = new GC_Update_Offon_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Update_Offon_Msg>(msg);
		}
	
	
	
}
