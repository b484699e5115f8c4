/*
 * Carries a feedback code, a list of ints and the optional byte trailer. Read and Write walk the
 * same order: feedback, an int count with that many ints, then a short size with its bytes.
 */
using UnityEngine;
using System.Collections.Generic;


public class  GC_SaveLongPress_Msg
{
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;


    public List<int> longPressList = new List<int>();

        
    public GC_SaveLongPress_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
        // The list is preceded by its int count. Each value is appended to longPressList, so
        // reading into an instance already in use keeps the old entries.
        int longPressListCount = reader.readInt();
        for (int longPressListi = 0; longPressListi < longPressListCount; longPressListi++)
        {
            int longPressList_key = reader.readInt();
            longPressList.Add(longPressList_key);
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
        // The count comes from the list itself, so the prefix always matches the number of ints
        // written after it.
        int longPressListCount = longPressList.Count;
        writer.writeInt(longPressListCount);
        for (int longPressListi = 0; longPressListi < longPressListCount; longPressListi++)
        {
            writer.writeInt(longPressList[longPressListi]);
        }
		// A 0 prefix goes out unless optionalSize is non-zero and optionalData has exactly that
		// length, so a reader never expects bytes that are absent.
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
