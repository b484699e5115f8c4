/*
 * Carries a feedback code, four int and long figures, a counted list of UpdateItemInfo objects and
 * the optional byte trailer. Read fills the scalar fields first, then rebuilds the list by letting
 * each UpdateItemInfo read its own bytes from the shared reader. Write emits the same sequence, so
 * both methods and the element type must keep one shared layout.
 */
using UnityEngine;
using System.Collections.Generic;


public class  GC_UpdateItemInfoList_Msg
{
    public int feedback;
    public int maxCup;
    public long swipeGold;
    public int defendNum;
    public int defendSuccess;
    public short optionalSize;
    public byte[] optionalData;


    public List<UpdateItemInfo> UpdateItemInfoList = new List<UpdateItemInfo>();

        
    public GC_UpdateItemInfoList_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
		maxCup  = reader.readInt();
		// swipeGold is a long between two ints, so it takes eight bytes here. Reading it as an int
		// would misplace every following field.
		swipeGold  = reader.readLong();
		defendNum  = reader.readInt();
		defendSuccess  = reader.readInt();
        // The list follows the scalar figures as an int count plus that many elements. Elements
        // are appended to any already in the list, so a fresh instance is expected.
        int UpdateItemInfoListCount = reader.readInt();
        for (int UpdateItemInfoListi = 0; UpdateItemInfoListi < UpdateItemInfoListCount; UpdateItemInfoListi++)
        {
            UpdateItemInfo UpdateItemInfoList_key = new UpdateItemInfo();
            UpdateItemInfoList_key.Read( reader);
            UpdateItemInfoList.Add(UpdateItemInfoList_key);
        }
		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
			optionalData = reader.readBytes(optionalSize);
		}
    }

    public  void Write( MsgWriter writer)
    {
		writer.writeInt(feedback);
		writer.writeInt(maxCup);
		writer.writeLong(swipeGold);
		writer.writeInt(defendNum);
		writer.writeInt(defendSuccess);
        // Using the list's own Count keeps the prefix equal to the number of elements written.
        int UpdateItemInfoListCount = UpdateItemInfoList.Count;
        writer.writeInt(UpdateItemInfoListCount);
        for (int UpdateItemInfoListi = 0; UpdateItemInfoListi < UpdateItemInfoListCount; UpdateItemInfoListi++)
        {
            UpdateItemInfoList[UpdateItemInfoListi].Write(writer);
        }
		// A 0 size is sent unless optionalData exists and has exactly optionalSize bytes, with
		// optionalSize non-zero.
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize)
		{
			writer.writeShort(0);
		}
		else
		{
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
    }
}
