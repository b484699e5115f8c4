/*
 * Sends the two achievement task requests: each assigns msgWriter from ObtainWriter with its id
 * (18000 for the list, 18002 to claim one task's reward), writes any int field, ends with a zero
 * short and calls SendPackage with needWait.
 */
using System.Net.Sockets;
using UnityEngine;
public class AchievetaskCGMessage : CGMessage
{
	public static void CG_AchieveTask_List( bool needWait = true )
	{
		msgWriter = ObtainWriter( 18000 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_AchieveTask_Reward( int taskId, bool needWait = true )
	{
		msgWriter = ObtainWriter( 18002 );
		
		// property
		msgWriter.writeInt( (int) taskId ); 
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
}
