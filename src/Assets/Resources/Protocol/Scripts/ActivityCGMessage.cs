/*
 * Sends the client's activity requests, each as one message id with an optional int body: activity
 * list, evaluation-sharing reward, info and save state, daily recharge and its reward view, box
 * reward, seven-day and daily sign-in views and rewards, lucky shop, lucky draw and card. Every
 * method assigns msgWriter from ObtainWriter with its id, writes its int arguments in parameter
 * order, closes with a zero short and calls SendPackage with needWait. Since msgWriter is replaced
 * on each call, one request must be sent before another begins.
 */
using System.Net.Sockets;
using UnityEngine;
public class ActivityCGMessage : CGMessage
{
	public static void CG_Show_Activity( bool needWait = true )
	{
		// Ids here mostly step by two, but 10017, 10025 and 10026 break that pattern, so no id can
		// be derived from its neighbours.
		msgWriter = ObtainWriter( 10017 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Get_EvaluationSharing_ActivityReward( bool needWait = true )
	{
		msgWriter = ObtainWriter( 10005 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Get_EvaluationSharing_ActivityInfo( bool needWait = true )
	{
		msgWriter = ObtainWriter( 10007 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Get_EvaluationSharing_ActivitySaveState( bool needWait = true )
	{
		msgWriter = ObtainWriter( 10009 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_DayRechargeActivity( bool needWait = true )
	{
		msgWriter = ObtainWriter( 10011 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Show_DayRechargeActivityReward( bool needWait = true )
	{
		msgWriter = ObtainWriter( 10013 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_GetBoxReward( bool needWait = true )
	{
		msgWriter = ObtainWriter( 10015 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Show_SevenDaysActivity( bool needWait = true )
	{
		msgWriter = ObtainWriter( 10018 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Reward_SevenDaysActivity( int day, bool needWait = true )
	{
		msgWriter = ObtainWriter( 10020 );
		
		// property
		msgWriter.writeInt( (int) day ); 
		// The int field always comes before the closing zero short, as in every request in this
		// class.
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Show_DaySignInActivity( bool needWait = true )
	{
		msgWriter = ObtainWriter( 10022 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Reward_DaySignInActivity( int month, int day, bool needWait = true )
	{
		msgWriter = ObtainWriter( 10025 );
		
		// property
		msgWriter.writeInt( (int) month ); 
		// month is written before day; the body carries no field names, so this order alone tells
		// the two apart.
		msgWriter.writeInt( (int) day ); 
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Show_LuckShopInfo( bool needWait = true )
	{
		msgWriter = ObtainWriter( 10026 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Buy_LuckShop( int id, bool needWait = true )
	{
		msgWriter = ObtainWriter( 10028 );
		
		// property
		msgWriter.writeInt( (int) id ); 
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Show_LuckDrawInfo( bool needWait = true )
	{
		msgWriter = ObtainWriter( 10030 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Use_LuckDraw( int type, bool needWait = true )
	{
		msgWriter = ObtainWriter( 10032 );
		
		// property
		msgWriter.writeInt( (int) type ); 
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Reward_LuckDraw( bool needWait = true )
	{
		msgWriter = ObtainWriter( 10034 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Reward_LuckDrawCount( int count, bool needWait = true )
	{
		msgWriter = ObtainWriter( 10036 );
		
		// property
		msgWriter.writeInt( (int) count ); 
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Show_Card( bool needWait = true )
	{
		msgWriter = ObtainWriter( 10038 );
		
		// property
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
	public static void CG_Reward_Card( int type, bool needWait = true )
	{
		msgWriter = ObtainWriter( 10040 );
		
		// property
		msgWriter.writeInt( (int) type ); 
		msgWriter.writeShort( (short) 0 ); 

		msgWriter.SendPackage( needWait );
	}
}
