/*
 * Carries a counted list of ints, then a feedback code, then the optional byte trailer. Unlike
 * most messages here, the list comes before feedback on the wire, and Read and Write both keep
 * that order.
 */
using UnityEngine;
using System.Collections.Generic;


public class  GC_SeeSolution_Msg
{
    public List<int> stepList = new List<int>();
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;

        
    public GC_SeeSolution_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
        // The stream opens with the step count, not with feedback. For example, a count of 2 reads
        // two ints before feedback is read.
        int stepListCount = reader.readInt();
        for (int stepListi = 0; stepListi < stepListCount; stepListi++)
        {
            int stepList_key = reader.readInt();
            stepList.Add(stepList_key);
        }
		feedback  = reader.readInt();
		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
			optionalData = reader.readBytes(optionalSize);
		}
    }

    public  void Write( MsgWriter writer)
    {
        int stepListCount = stepList.Count;
        writer.writeInt(stepListCount);
        for (int stepListi = 0; stepListi < stepListCount; stepListi++)
        {
            writer.writeInt(stepList[stepListi]);
        }
		writer.writeInt(feedback);
		// The trailer bytes are written only when their length matches the non-zero optionalSize.
		// Any mismatch sends just a 0 prefix.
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
