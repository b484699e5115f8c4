/// <summary>
/// One friend entry holding id, name, avatar, trophies and the alliance id, name and icon, followed
/// by an optional byte tail. Read and Write walk the fields in the same order.
/// </summary>
public class GayfriendInfo
{
	//好友id
	public long id;																	//id
	//好友名
	public string name;																	//name
	//头像
	public string pic;																	//pic
	//奖杯数
	public int cup;																	//cup
	//联盟id
	public long guildId;																	//guildId
	//联盟名
	public string guildName;																	//guildName
	//联盟头像
	public int guildPic;																	//guildPic
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public GayfriendInfo()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		id = reader.readLong();
		// Fields come off the stream one after another, so moving any line here misaligns every
		// field after it.
		name = reader.readUTF();
		pic = reader.readUTF();
		cup = reader.readInt();
		guildId = reader.readLong();
		guildName = reader.readUTF();
		guildPic = reader.readInt();

		// On a reused object a zero length keeps the old optionalData, but Write still sends 0
		// because the array length no longer equals optionalSize.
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
		writer.writeLong(guildId);
		writer.writeUTF(guildName);
		writer.writeInt(guildPic);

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
