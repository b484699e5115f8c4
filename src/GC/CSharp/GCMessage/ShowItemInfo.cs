/// <summary>
/// One displayed item holding type, id, count and a percentage-display flag, then an optional byte
/// tail. The four ints are read and written in the same sequence.
/// </summary>
public class ShowItemInfo
{
	//道具类型
	public int itemType;																	//itemType
	//道具Id
	public int itemId;																	//itemId
	//数量
	public int itemNum;																	//itemNum
	//小数显示
	public int isPercentage;																	//isPercentage
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public ShowItemInfo()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		itemType = reader.readInt();
		itemId = reader.readInt();
		itemNum = reader.readInt();
		isPercentage = reader.readInt();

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
		writer.writeInt(itemId);
		writer.writeInt(itemNum);
		writer.writeInt(isPercentage);

		// Size 4 with a 4-byte array writes 4 and the bytes, while size 4 with 6 bytes writes only
		// 0.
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
