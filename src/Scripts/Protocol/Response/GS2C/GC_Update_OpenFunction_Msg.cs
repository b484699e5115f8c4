/*
 * Carries a feedback code, a counted list of OpenFunctionBean objects and the optional byte
 * trailer. Read creates each bean and lets it consume its own bytes, and Write emits the beans in
 * list order, so the bean layout must match on both sides.
 */
using UnityEngine;
using System.Collections.Generic;


public class  GC_Update_OpenFunction_Msg
{
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;


    public List<OpenFunctionBean> openFunctionList = new List<OpenFunctionBean>();

        
    public GC_Update_OpenFunction_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
        // The int count sets how many beans are read. Zero leaves the list empty, and new beans
        // are appended after any already present.
        int openFunctionListCount = reader.readInt();
        for (int openFunctionListi = 0; openFunctionListi < openFunctionListCount; openFunctionListi++)
        {
            OpenFunctionBean openFunctionList_key = new OpenFunctionBean();
            openFunctionList_key.Read( reader);
            openFunctionList.Add(openFunctionList_key);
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
        // The prefix comes from the list's Count, so it matches the beans written after it.
        int openFunctionListCount = openFunctionList.Count;
        writer.writeInt(openFunctionListCount);
        for (int openFunctionListi = 0; openFunctionListi < openFunctionListCount; openFunctionListi++)
        {
            openFunctionList[openFunctionListi].Write(writer);
        }
		// Sends a 0 size and no bytes unless optionalSize is non-zero and optionalData has exactly
		// that length.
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
