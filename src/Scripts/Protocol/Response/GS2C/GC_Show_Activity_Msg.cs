/*
 * Carries a feedback code, a counted list of Activity objects and the optional byte trailer. Read
 * rebuilds the list by letting each Activity read its own bytes, and Write emits them in the same
 * order, so both sides depend on Activity keeping a matching layout.
 */
using UnityEngine;
using System.Collections.Generic;


public class  GC_Show_Activity_Msg
{
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;


    public List<Activity> activityList = new List<Activity>();

        
    public GC_Show_Activity_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
        // The count prefix controls how many Activity objects are built. Zero leaves the list
        // empty, and entries are appended to any already present.
        int activityListCount = reader.readInt();
        for (int activityListi = 0; activityListi < activityListCount; activityListi++)
        {
            Activity activityList_key = new Activity();
            activityList_key.Read( reader);
            activityList.Add(activityList_key);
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
        // The list's current Count is sent as the prefix, so it always agrees with the objects
        // written after it.
        int activityListCount = activityList.Count;
        writer.writeInt(activityListCount);
        for (int activityListi = 0; activityListi < activityListCount; activityListi++)
        {
            activityList[activityListi].Write(writer);
        }
		// Writes a 0 size and no bytes whenever optionalSize is zero or optionalData is missing or
		// of a different length.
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
