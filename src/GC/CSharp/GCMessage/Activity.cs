/// <summary>
/// A message record read and written as ints id, isOpen and red, then a long endTime, then a
/// short-prefixed optional block. On write, the block is sent only when optionalSize matches the
/// length of a non-null optionalData; otherwise a size of zero is written.
/// </summary>
public class Activity
{
	public int id;
	public int isOpen;
	public int red;
	public long endTime;
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public Activity()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		id = reader.readInt();
		isOpen = reader.readInt();
		red = reader.readInt();
		endTime = reader.readLong();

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
		writer.writeInt(isOpen);
		writer.writeInt(red);
		writer.writeLong(endTime);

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
