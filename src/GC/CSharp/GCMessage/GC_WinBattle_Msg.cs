/// <summary>
/// Carries the battle-win reply as feedback, a long log id and a star count, then an optional byte
/// tail, in matching Read and Write order.
/// </summary>
public class GC_WinBattle_Msg
{
	public int feedback;																	//feedback
	//战报记录日志id
	public long logId;																	//logId
	//1颗星，2颗星，3颗星
	public int stars;																	//stars
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public GC_WinBattle_Msg()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		feedback = reader.readInt();
		logId = reader.readLong();
		stars = reader.readInt();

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
		writer.writeLong(logId);
		writer.writeInt(stars);

		// Only a positive size matching the array length writes the tail: a null array with
		// optionalSize 4 writes 0.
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
