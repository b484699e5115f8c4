/// <summary>
/// A switch entry pairing an int id with an int flag, then an optional byte tail, read and written
/// in the same order.
/// </summary>
public class OffOnBean
{
	public int offOnId;																	//offOnId
	public int offOnFlag;																	//offOnFlag
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public OffOnBean()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		offOnId = reader.readInt();
		offOnFlag = reader.readInt();

		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
		    optionalData = reader.readBytes(optionalSize);
		}

	}

	//写入
	public void Write(MsgWriter writer)
	{
		writer.writeInt(offOnId);
		writer.writeInt(offOnFlag);

		// A mismatched or missing array writes length 0, so no stale tail bytes reach the stream.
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
