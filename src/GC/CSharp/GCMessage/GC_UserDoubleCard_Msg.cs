/// <summary>
/// Carries the doubling reply as three ints, then a short length and an optional byte tail. Read
/// and Write use the same field order, so changing one means changing the other.
/// </summary>
public class GC_UserDoubleCard_Msg
{
	public int feedback;																	//feedback
	//翻倍倍数
	public int mul;																	//mul
	//翻倍获得金币
	public int addGold;																	//addGold
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public GC_UserDoubleCard_Msg()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		feedback = reader.readInt();
		mul = reader.readInt();
		addGold = reader.readInt();

		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
		    optionalData = reader.readBytes(optionalSize);
		}

	}

	//写入
	public void Write(MsgWriter writer)
	{
		writer.writeInt(feedback);
		writer.writeInt(mul);
		writer.writeInt(addGold);

		// Writes a zero length unless size and array agree: optionalSize 3 with a 2-byte array
		// sends 0 and drops the bytes.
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
