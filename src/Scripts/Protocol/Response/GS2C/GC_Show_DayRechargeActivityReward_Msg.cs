/*
 * Carries a feedback code, a counted list of ShowItemInfo objects and the optional byte trailer.
 * Each ShowItemInfo reads and writes its own fields between the count and the trailer, so Read and
 * Write stay symmetric only while that type's layout does.
 */
using UnityEngine;
using System.Collections.Generic;


public class  GC_Show_DayRechargeActivityReward_Msg
{
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;


    public List<ShowItemInfo> rewardList = new List<ShowItemInfo>();

        
    public GC_Show_DayRechargeActivityReward_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
        // The int count sets how many ShowItemInfo objects are read. Zero leaves rewardList empty,
        // and new entries are appended to existing ones.
        int rewardListCount = reader.readInt();
        for (int rewardListi = 0; rewardListi < rewardListCount; rewardListi++)
        {
            ShowItemInfo rewardList_key = new ShowItemInfo();
            rewardList_key.Read( reader);
            rewardList.Add(rewardList_key);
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
        // The list's Count becomes the prefix, so it always matches the items that follow.
        int rewardListCount = rewardList.Count;
        writer.writeInt(rewardListCount);
        for (int rewardListi = 0; rewardListi < rewardListCount; rewardListi++)
        {
            rewardList[rewardListi].Write(writer);
        }
		// A 0 size is sent unless optionalData exists and its length equals the non-zero
		// optionalSize, which keeps the reader from expecting missing bytes.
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
