/// <summary>
/// An item change carrying its type and new count, followed by an optional byte tail, serialized in
/// the same order both ways.
/// </summary>
public class UpdateItemInfo
{
	//道具类型
	public int itemType;																	//itemType
	//道具数量
	public int itemNum;																	//itemNum
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public UpdateItemInfo()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		itemType = reader.readInt();
		itemNum = reader.readInt();

		// The length is read even when it is zero, and only a positive value consumes bytes.
		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
		    optionalData = reader.readBytes(optionalSize);
		}

	}

	//写入
	public void Write(MsgWriter writer)
	{
		writer.writeInt(itemType);
		writer.writeInt(itemNum);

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
