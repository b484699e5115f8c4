/*
 * Carries a feedback code, a counted list of DefenseRecordInfo objects and the optional byte
 * trailer. Read and Write use the same order, and each record serializes itself through the shared
 * reader or writer between the count and the trailer.
 */
using UnityEngine;
using System.Collections.Generic;


public class  GC_SeeAttackedRecord_Msg
{
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;


    public List<DefenseRecordInfo> attackedPromptList = new List<DefenseRecordInfo>();

        
    public GC_SeeAttackedRecord_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
        // The int count says how many records follow. Each record consumes its own bytes before
        // the next one starts, and new records are appended to any already in the list.
        int attackedPromptListCount = reader.readInt();
        for (int attackedPromptListi = 0; attackedPromptListi < attackedPromptListCount; attackedPromptListi++)
        {
            DefenseRecordInfo attackedPromptList_key = new DefenseRecordInfo();
            attackedPromptList_key.Read( reader);
            attackedPromptList.Add(attackedPromptList_key);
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
        // Writing the list's own Count keeps the prefix equal to the number of records that Write
        // then emits.
        int attackedPromptListCount = attackedPromptList.Count;
        writer.writeInt(attackedPromptListCount);
        for (int attackedPromptListi = 0; attackedPromptListi < attackedPromptListCount; attackedPromptListi++)
        {
            attackedPromptList[attackedPromptListi].Write(writer);
        }
		// Sends a 0 size unless optionalData exists and its length equals the non-zero
		// optionalSize.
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
