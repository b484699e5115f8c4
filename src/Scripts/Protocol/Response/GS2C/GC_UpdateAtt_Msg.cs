/*
 * Carries a feedback code and a flat run of int counters and long start/end pairs, followed by the
 * optional byte trailer. Read and Write process these fields in one identical sequence, so the
 * ints and longs must keep their exact positions. Swapping an int with a long would shift every
 * later field by four bytes.
 */
using UnityEngine;


public class  GC_UpdateAtt_Msg
{
    public int feedback;
    public long shieldTime;
    public int replaceElementCount;
    public int useThread;
    public int maxThread;
    public long yellowStartTime;
    public long yellowEndTime;
    public long violetStartTime;
    public long violetEndTime;
    public int doubleCard;
    public long doubleCardEndTime;
    public short optionalSize;
    public byte[] optionalData;

        
    public GC_UpdateAtt_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
		shieldTime  = reader.readLong();
		replaceElementCount  = reader.readInt();
		useThread  = reader.readInt();
		maxThread  = reader.readInt();
		// The two start/end pairs are read as consecutive longs, start before end, and Write keeps
		// that same order.
		yellowStartTime  = reader.readLong();
		yellowEndTime  = reader.readLong();
		violetStartTime  = reader.readLong();
		violetEndTime  = reader.readLong();
		// The doubleCard int comes before its long end time, so the mix of 4-byte and 8-byte
		// fields here must match on both sides.
		doubleCard  = reader.readInt();
		doubleCardEndTime  = reader.readLong();
		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
			optionalData = reader.readBytes(optionalSize);
		}
    }

    public  void Write( MsgWriter writer)
    {
		writer.writeInt(feedback);
		writer.writeLong(shieldTime);
		writer.writeInt(replaceElementCount);
		writer.writeInt(useThread);
		writer.writeInt(maxThread);
		writer.writeLong(yellowStartTime);
		writer.writeLong(yellowEndTime);
		writer.writeLong(violetStartTime);
		writer.writeLong(violetEndTime);
		writer.writeInt(doubleCard);
		writer.writeLong(doubleCardEndTime);
		// The trailer is written only when the size is non-zero and the array length equals it
		// exactly; otherwise only a 0 prefix is sent.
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
