/// <summary>
/// One ranking row holding player id, name, avatar, value, rank and alliance id, then an optional
/// byte tail. Each direction walks the fields in the same order.
/// </summary>
public class RankingInfo
{
	//玩家id
	public long uid;																	//uid
	//玩家名
	public string name;																	//name
	//头像
	public string image;																	//image
	//数据值
	public int value;																	//value
	//排名
	public int ranking;																	//ranking
	//联盟id
	public long guildId;																	//guildId
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public RankingInfo()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		uid = reader.readLong();
		name = reader.readUTF();
		image = reader.readUTF();
		value = reader.readInt();
		ranking = reader.readInt();
		// The alliance id is the last fixed field, and the tail length follows straight after it.
		guildId = reader.readLong();

		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
		    optionalData = reader.readBytes(optionalSize);
		}

	}

	//写入
	public void Write(MsgWriter writer)
	{
		writer.writeLong(uid);
		writer.writeUTF(name);
		writer.writeUTF(image);
		writer.writeInt(value);
		writer.writeInt(ranking);
		writer.writeLong(guildId);

		// Writes 0 unless the array length equals optionalSize, for example size 3 with a null
		// array writes 0.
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
