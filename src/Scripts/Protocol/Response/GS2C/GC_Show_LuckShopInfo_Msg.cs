/*
 * Carries a feedback code, a counted list of int ids and the optional byte trailer. Read and Write
 * use the same order: feedback, count, ids, then the size and its bytes.
 */
using UnityEngine;
using System.Collections.Generic;


public class  GC_Show_LuckShopInfo_Msg
{
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;

    public List<int> ids = new List<int>();

        
    public GC_Show_LuckShopInfo_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
        // The ids arrive as an int count followed by that many ints. Each id is appended, so an
        // instance that is read twice accumulates both sets.
        int idsCount = reader.readInt();
        for (int idsi = 0; idsi < idsCount; idsi++)
        {
            int ids_key = reader.readInt();
            ids.Add(ids_key);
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
        // The count written is the live list size, so the prefix and the ints that follow agree.
        int idsCount = ids.Count;
        writer.writeInt(idsCount);
        for (int idsi = 0; idsi < idsCount; idsi++)
        {
            writer.writeInt(ids[idsi]);
        }
		// Bytes are emitted only for a non-zero size that equals optionalData.Length; otherwise a
		// 0 prefix alone goes out.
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
