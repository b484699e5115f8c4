/*
 * Sends a single request, id 13011, carrying a step string and the closing zero short through the
 * shared writer.
 */
using System.Net.Sockets;

public class NewguideCGMessage : CGMessage
{
	public NewguideCGMessage()
	{
	}
		public static void CG_Sync_Newguide(string step, bool needWait = true)
		{
			msgWriter = CGMessage.ObtainWriter(13011);
			
			msgWriter.writeUTF(step);
			msgWriter.writeShort(0);
			msgWriter.SendPackage(needWait);
		}
	
}
