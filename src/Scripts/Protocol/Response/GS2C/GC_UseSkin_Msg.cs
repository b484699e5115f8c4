/*
 * Carries a feedback code, one nested ElementInfo and the optional byte trailer. On the wire,
 * feedback comes first and elementInfo second, even though elementInfo is declared first.
 */
using UnityEngine;


public class GC_UseSkin_Msg
{
    public ElementInfo elementInfo = new ElementInfo();
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;

        
    public GC_UseSkin_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
		// elementInfo is filled in place after feedback, with no count prefix. Write keeps the
		// same order.
		elementInfo.Read( reader);
		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
			optionalData = reader.readBytes(optionalSize);
		}
    }

    public  void Write( MsgWriter writer)
    {
		writer.writeInt(feedback);
		elementInfo.Write(writer);
		// The trailer is written only when the size is non-zero and equals the array length;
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
