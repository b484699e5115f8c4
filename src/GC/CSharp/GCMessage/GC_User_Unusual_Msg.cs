/// <summary>
/// Carries one int feedback code followed by a short-prefixed optional byte tail, read and written
/// in the same order.
/// </summary>
public class GC_User_Unusual_Msg
{
	public int feedback;																	//feedback
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public GC_User_Unusual_Msg()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		feedback = reader.readInt();

		optionalSize = reader.readShort();
		// A zero or negative length reads no bytes and leaves optionalData as it was.
		if (optionalSize > 0)
		{
		    optionalData = reader.readBytes(optionalSize);
		}

	}

	//写入
	public void Write(MsgWriter writer)
	{
		writer.writeInt(feedback);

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
