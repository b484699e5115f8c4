/// <summary>
/// A message record of ints id and state followed by an optional byte block. The block is written
/// only when optionalSize is nonzero and equals optionalData's length; otherwise a zero size is
/// written.
/// </summary>
public class ActivityStateBean
{
	public int id;
	public int state;
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public ActivityStateBean()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		id = reader.readInt();
		state = reader.readInt();

		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
		    optionalData = reader.readBytes(optionalSize);
		}
	}

	//写入
	public void Write(MsgWriter writer)
	{
		writer.writeInt(id);
		writer.writeInt(state);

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
