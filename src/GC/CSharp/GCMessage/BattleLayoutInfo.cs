/// <summary>
/// A layout entry of seven ints in fixed order (code, lv, skin, x, y, orientation, isVision) plus
/// an optional byte block, and Read and Write keep the same order. Read takes the block only for a
/// positive size. Write sends it only when optionalSize is nonzero and matches the array length,
/// and writes size 0 otherwise.
/// </summary>
public class BattleLayoutInfo
{
	public int code;
	public int lv;
	public int skin;
	public int x;
	public int y;
	public int orientation;
	public int isVision;
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public BattleLayoutInfo()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		code = reader.readInt();
		lv = reader.readInt();
		skin = reader.readInt();
		x = reader.readInt();
		y = reader.readInt();
		orientation = reader.readInt();
		isVision = reader.readInt();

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
		writer.writeInt(lv);
		writer.writeInt(skin);
		writer.writeInt(x);
		writer.writeInt(y);
		writer.writeInt(orientation);
		writer.writeInt(isVision);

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
