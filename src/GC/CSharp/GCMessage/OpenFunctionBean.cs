/// <summary>
/// Wraps one open-function id followed by an optional byte tail, serialized in the same order both
/// ways.
/// </summary>
public class OpenFunctionBean
{
	public int openFunctionId;																	//openFunctionId
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public OpenFunctionBean()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		openFunctionId = reader.readInt();

		// Only a positive length reads bytes, and the array holds exactly that many.
		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
		    optionalData = reader.readBytes(optionalSize);
		}

	}

	//写入
	public void Write(MsgWriter writer)
	{
		writer.writeInt(openFunctionId);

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
