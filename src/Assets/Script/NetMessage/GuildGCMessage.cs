/*
 * Parses guild responses and pushes them to NetMsgControl. CollectObservers registers seventeen
 * ids between 16001 and 16033 against handlers. Every handler creates its message type and reads
 * it from the MsgReader. It drops the message when MUtils.ShowGCMessageError returns true for its
 * feedback; otherwise it calls HandleOnMsg with the concrete type, so listeners for that type
 * receive it. The class keeps no fields.
 */
using System.Net.Sockets;

public class GuildGCMessage : GCMessage
{
	public GuildGCMessage()
	{}
	
	override protected void CollectObservers()
	{
					Register(16001, GC_Guild_Recommend);
					Register(16003, GC_Guild_Search);
					Register(16005, GC_Guild_Create);
					Register(16007, GC_Guild_Info);
					Register(16009, GC_Guild_Appoint);
					// The registration order does not follow the ids. Apply is bound to 16015,
					// although GuildCGMessage sends its Apply request as 16010, and 16012 and
					// 16014 are registered after it. Only the pairing of id and handler carries
					// meaning.
					Register(16015, GC_Guild_Apply);
					Register(16012, GC_Guild_CheckList);
					Register(16014, GC_Guild_Check);
					Register(16017, GC_Guild_Out);
					Register(16019, GC_Guild_Rename);
					Register(16021, GC_Guild_UpdatePic);
					Register(16023, GC_Guild_UpdateInfo);
					Register(16025, GC_Guild_BoxInfo);
					// BoxReward is bound to 16031, while the neighbouring replies sit at 16025,
					// 16028 and 16030. Most handlers here use the id of the same-named request in
					// GuildCGMessage plus one, for example Search 16002 → 16003. Apply and
					// BoxReward do not, so ids must be copied, not derived.
					Register(16031, GC_Guild_BoxReward);
					Register(16028, GC_Guild_Setting);
					Register(16030, GC_Guild_RoleChange);
					Register(16033, GC_Guild_PicList);
			}
	
	
	public void GC_Guild_Recommend(MsgReader reader)
		{
			GC_Guild_Recommend_Msg msg = new GC_Guild_Recommend_Msg();
			msg.Read(reader);
		
			// Read runs before the check because feedback is filled by parsing. When the check is
			// true the handler returns, and no listener sees a GC_Guild_Recommend_Msg.
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			// HandleOnMsg is called with an explicit type argument, and the same pattern repeats
			// in every handler below. A new reply therefore needs a message class with Read and
			// feedback, a handler like this one and a Register line above.
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_Recommend_Msg>(msg);
		}
	public void GC_Guild_Search(MsgReader reader)
		{
			GC_Guild_Search_Msg msg = new GC_Guild_Search_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_Search_Msg>(msg);
		}
	public void GC_Guild_Create(MsgReader reader)
		{
			GC_Guild_Create_Msg msg = new GC_Guild_Create_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_Create_Msg>(msg);
		}
	public void GC_Guild_Info(MsgReader reader)
		{
			GC_Guild_Info_Msg msg = new GC_Guild_Info_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_Info_Msg>(msg);
		}
	public void GC_Guild_Appoint(MsgReader reader)
		{
			GC_Guild_Appoint_Msg msg = new GC_Guild_Appoint_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_Appoint_Msg>(msg);
		}
	public void GC_Guild_Apply(MsgReader reader)
		{
			GC_Guild_Apply_Msg msg = new GC_Guild_Apply_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_Apply_Msg>(msg);
		}
	public void GC_Guild_CheckList(MsgReader reader)
		{
			GC_Guild_CheckList_Msg msg = new GC_Guild_CheckList_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_CheckList_Msg>(msg);
		}
	public void GC_Guild_Check(MsgReader reader)
		{
			GC_Guild_Check_Msg msg = new GC_Guild_Check_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_Check_Msg>(msg);
		}
	public void GC_Guild_Out(MsgReader reader)
		{
			GC_Guild_Out_Msg msg = new GC_Guild_Out_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_Out_Msg>(msg);
		}
	public void GC_Guild_Rename(MsgReader reader)
		{
			GC_Guild_Rename_Msg msg = new GC_Guild_Rename_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_Rename_Msg>(msg);
		}
	public void GC_Guild_UpdatePic(MsgReader reader)
		{
			GC_Guild_UpdatePic_Msg msg = new GC_Guild_UpdatePic_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_UpdatePic_Msg>(msg);
		}
	public void GC_Guild_UpdateInfo(MsgReader reader)
		{
			GC_Guild_UpdateInfo_Msg msg = new GC_Guild_UpdateInfo_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_UpdateInfo_Msg>(msg);
		}
	public void GC_Guild_BoxInfo(MsgReader reader)
		{
			GC_Guild_BoxInfo_Msg msg = new GC_Guild_BoxInfo_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_BoxInfo_Msg>(msg);
		}
	public void GC_Guild_BoxReward(MsgReader reader)
		{
			GC_Guild_BoxReward_Msg msg = new GC_Guild_BoxReward_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_BoxReward_Msg>(msg);
		}
	public void GC_Guild_Setting(MsgReader reader)
		{
			GC_Guild_Setting_Msg msg = new GC_Guild_Setting_Msg();
			// Setting replies at 16028, one after its 16027 request, though it is registered after
			// BoxReward's 16031.
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_Setting_Msg>(msg);
		}
	public void GC_Guild_RoleChange(MsgReader reader)
		{
			GC_Guild_RoleChange_Msg msg = new GC_Guild_RoleChange_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_RoleChange_Msg>(msg);
		}
	public void GC_Guild_PicList(MsgReader reader)
		{
			GC_Guild_PicList_Msg msg = new GC_Guild_PicList_Msg();
			msg.Read(reader);
		
			if(MUtils.ShowGCMessageError(msg.feedback))
			{
				return;
			}
			Singleton<NetMsgControl>.Instance.HandleOnMsg<GC_Guild_PicList_Msg>(msg);
		}
	
	
	
}
