/// <summary>
/// One alliance entry holding id, name, avatar, member count, trophies, description and an applied
/// flag, then an optional byte tail, serialized field by field in a fixed order.
/// </summary>
public class GuildInfo
{
	//联盟id
	public long id;																	//id
	//联盟名
	public string name;																	//name
	//联盟头像
	public string pic;																	//pic
	//人数
	public int num;																	//num
	//奖杯数
	public int cup;																	//cup
	//联盟简介
	public string desc;																	//desc
	//是否申请过，1-申请过，0-未申请
	public int isApply;																	//isApply
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public GuildInfo()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		id = reader.readLong();
		name = reader.readUTF();
		pic = reader.readUTF();
		num = reader.readInt();
		cup = reader.readInt();
		desc = reader.readUTF();
		isApply = reader.readInt();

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
		writer.writeLong(id);
		writer.writeUTF(name);
		writer.writeUTF(pic);
		writer.writeInt(num);
		writer.writeInt(cup);
		writer.writeUTF(desc);
		writer.writeInt(isApply);

		// With optionalSize 2 and a 2-byte array, the short 2 is written and then both bytes
		// follow.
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
