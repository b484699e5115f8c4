/// <summary>
/// One alliance member entry holding id, name, avatar, trophies, position and online state, plus an
/// optional byte tail. Read and Write must keep the same field order.
/// </summary>
public class GuildRoleInfo
{
	//联盟成员id
	public long id;																	//id
	//联盟成员名字
	public string name;																	//name
	//联盟成员头像
	public string pic;																	//pic
	//联盟成员奖杯
	public int cup;																	//cup
	//职位，0-盟主，1-副盟主，2-长老，3-精英，4-成员
	public int position;																	//position
	//是否在线
	public int online;																	//online
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public GuildRoleInfo()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		id = reader.readLong();
		name = reader.readUTF();
		pic = reader.readUTF();
		cup = reader.readInt();
		position = reader.readInt();
		online = reader.readInt();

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
		writer.writeInt(cup);
		writer.writeInt(position);
		writer.writeInt(online);

		// Sends 0 for a null or mismatched array: size 5 with a 3-byte array emits only the zero
		// length.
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
