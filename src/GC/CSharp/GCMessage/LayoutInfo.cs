/// <summary>
/// Places one layout item by long id, x and y coordinates, orientation and a battle flag, then an
/// optional byte tail, in identical Read and Write order.
/// </summary>
public class LayoutInfo
{
	//布局Id
	public long layoutid;																	//layoutid
	//坐标x
	public int x;																	//x
	//坐标y
	public int y;																	//y
	//方向
	public int orientation;																	//orientation
	//是否是战斗建筑
	public int isBattle;																	//isBattle
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public LayoutInfo()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		layoutid = reader.readLong();
		x = reader.readInt();
		y = reader.readInt();
		orientation = reader.readInt();
		isBattle = reader.readInt();

		// Negative or zero lengths read nothing, so the next field starts right after this short.
		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
		    optionalData = reader.readBytes(optionalSize);
		}

	}

	//写入
	public void Write(MsgWriter writer)
	{
		writer.writeLong(layoutid);
		writer.writeInt(x);
		writer.writeInt(y);
		writer.writeInt(orientation);
		writer.writeInt(isBattle);

		// The tail goes out only when size and array length match: size 1 with a 1-byte array
		// writes 1 and then that byte.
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
