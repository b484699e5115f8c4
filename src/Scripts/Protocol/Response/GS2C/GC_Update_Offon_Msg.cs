/*
 * Carries a feedback code, one nested OffOnBean and the optional byte trailer. The bean reads and
 * writes itself between feedback and the trailer in both directions.
 */
using UnityEngine;


public class  GC_Update_Offon_Msg
{
    public int feedback;
    public OffOnBean offOnDataList = new OffOnBean();
    public short optionalSize;
    public byte[] optionalData;

        
    public GC_Update_Offon_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
		// offOnDataList is a single object with no count prefix. It fills the pre-built instance
		// in place from the shared reader.
		offOnDataList.Read( reader);
		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
			optionalData = reader.readBytes(optionalSize);
		}
    }

    public  void Write( MsgWriter writer)
    {
		writer.writeInt(feedback);
		offOnDataList.Write(writer);
		// The trailer bytes are sent only when their length matches a non-zero optionalSize;
		// otherwise a 0 prefix alone is sent.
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
