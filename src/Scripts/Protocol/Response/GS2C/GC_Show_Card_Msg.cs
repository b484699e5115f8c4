/*
 * Carries a feedback code, a long endTime, a counted list of ActivityStateBean objects and the
 * optional byte trailer. Read and Write share this exact sequence, and each bean serializes itself
 * inside the stream.
 */
using UnityEngine;
using System.Collections.Generic;


public class  GC_Show_Card_Msg
{
    public int feedback;
    public long endTime;
    public short optionalSize;
    public byte[] optionalData;


    public List<ActivityStateBean> beans = new List<ActivityStateBean>();

        
    public GC_Show_Card_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
		endTime  = reader.readLong();
        // The bean list follows endTime. Its int count sets how many beans are created, and each
        // bean is appended after any earlier entries.
        int beansCount = reader.readInt();
        for (int beansi = 0; beansi < beansCount; beansi++)
        {
            ActivityStateBean beans_key = new ActivityStateBean();
            beans_key.Read( reader);
            beans.Add(beans_key);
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
		writer.writeLong(endTime);
        // The prefix is taken from beans.Count, so it matches the number of beans written below.
        int beansCount = beans.Count;
        writer.writeInt(beansCount);
        for (int beansi = 0; beansi < beansCount; beansi++)
        {
            beans[beansi].Write(writer);
        }
		// The trailer is sent only when the size is non-zero and equals the array length;
		// otherwise a 0 prefix alone is written.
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
