/*
 * Carries a feedback code and a single long time value, followed by the optional byte trailer.
 * Read and Write handle these fields in the same order.
 */
using UnityEngine;


public class  GC_System_Time_Msg
{
    public int feedback;
    public long time;
    public short optionalSize;
    public byte[] optionalData;

        
    public GC_System_Time_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
		time  = reader.readLong();
		// A size of zero or below reads no bytes, so optionalData stays null on a fresh instance.
		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
			optionalData = reader.readBytes(optionalSize);
		}
    }

    public  void Write( MsgWriter writer)
    {
		writer.writeInt(feedback);
		writer.writeLong(time);
		// Writes a 0 size unless optionalData exists and its length equals the non-zero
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
