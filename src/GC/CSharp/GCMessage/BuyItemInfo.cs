/// <summary>
/// Serializes one purchase record as an int code, a long time and a short-length-prefixed optional
/// byte block. Read and Write use the same field order, so both ends must agree on it.
/// </summary>
public class BuyItemInfo
{
	public int code;
	public long lastBuyTime;
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public BuyItemInfo()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		code = reader.readInt();
		lastBuyTime = reader.readLong();

		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
		    optionalData = reader.readBytes(optionalSize);
		}
	}

	//写入
	public void Write(MsgWriter writer)
	{
		writer.writeInt(code);
		writer.writeLong(lastBuyTime);

		// A zero size, a null array or a size that differs from the array length is written as
		// length 0 with no bytes, which keeps the following fields aligned for Read.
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
