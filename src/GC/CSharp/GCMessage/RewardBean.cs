/// <summary>
/// Holds the trophy and gold amounts of a reward, then an optional byte tail, in matching Read and
/// Write order.
/// </summary>
public class RewardBean
{
	public int cup;																	//cup
	public int gold;																	//gold
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public RewardBean()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		cup = reader.readInt();
		gold = reader.readInt();

		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
		    optionalData = reader.readBytes(optionalSize);
		}

	}

	//写入
	public void Write(MsgWriter writer)
	{
		writer.writeInt(cup);
		writer.writeInt(gold);

		// A zero size, a null array or a length mismatch all collapse to a written length of 0.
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
