/*
 * Builds and sends guild requests, ids 16000 to 16032, as static calls. Each method gets a writer
 * for its id from CGMessage and stores it in the inherited static msgWriter. It writes its
 * arguments in parameter order, appends a zero short, then calls SendPackage with needWait, which
 * defaults to true. Nothing is read back here.
 */
using System.Net.Sockets;

public class GuildCGMessage : CGMessage
{
	public GuildCGMessage()
	{
	}
		public static void CG_Guild_Recommend(bool needWait = true)
		{
			// msgWriter is a shared static field, so each call replaces the writer the previous
			// request left there. Every field must be written to the writer this call just
			// obtained, before SendPackage.
			msgWriter = CGMessage.ObtainWriter(16000);
			
			// With no arguments the payload is only the trailing zero short. Every method writes
			// it after its last argument, so new fields go above it.
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_Search(long id, bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16002);
			
			msgWriter.writeLong(id);
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_Create(string name, bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16004);
			
			msgWriter.writeUTF(name);
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_Info(long guildId, bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16006);
			
			msgWriter.writeLong(guildId);
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_Appoint(int position, long id, bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16008);
			
			// The order is an int and then a long. Because the types differ, swapping the write
			// order changes the packet layout and the values would be read back wrong.
			msgWriter.writeInt(position);
			msgWriter.writeLong(id);
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_Apply(long id, bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16010);
			
			msgWriter.writeLong(id);
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_CheckList(bool needWait = true)
		{
			// From here the ids stop following the even steps of the earlier requests: 16011,
			// 16013, 16027 and 16029 are odd. Each id must be copied exactly rather than inferred
			// from its neighbour.
			msgWriter = CGMessage.ObtainWriter(16011);
			
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_Check(long uid, int value, bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16013);
			
			msgWriter.writeLong(uid);
			msgWriter.writeInt(value);
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_Out(int type, long alterId, bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16016);
			
			msgWriter.writeInt(type);
			msgWriter.writeLong(alterId);
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_Rename(string name, bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16018);
			
			msgWriter.writeUTF(name);
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_UpdatePic(int id, bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16020);
			
			msgWriter.writeInt(id);
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_UpdateInfo(int type, int cup, string declaration, bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16022);
			
			// Two ints come first, then the declaration string through writeUTF, then the zero
			// short.
			msgWriter.writeInt(type);
			msgWriter.writeInt(cup);
			msgWriter.writeUTF(declaration);
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_BoxInfo(bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16024);
			
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_BoxReward(bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16026);
			
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_Setting(bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16027);
			
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_RoleChange(bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16029);
			
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
		public static void CG_Guild_PicList(bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(16032);
			
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
}
