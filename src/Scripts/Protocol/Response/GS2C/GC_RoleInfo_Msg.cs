/*
 * Holds one fixed-layout message of ints, longs and UTF strings, followed by an optional trailing
 * byte block. Read fills the public fields from a MsgReader and Write sends them to a MsgWriter in
 * exactly the same sequence, so any field added or moved must change in both methods together.
 */
using UnityEngine;


public class  GC_RoleInfo_Msg
{
    public int feedback;
    public long guildId;
    public int guildPic;
    public string guildName;
    public int badgeId;
    public string badgeName;
    public int maxCup;
    public long swipeGold;
    public int defendNum;
    public int defendSuccess;
    public short optionalSize;
    public byte[] optionalData;

        
    public GC_RoleInfo_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
		guildId  = reader.readLong();
		guildPic  = reader.readInt();
		guildName  = reader.readUTF();
		badgeId  = reader.readInt();
		badgeName  = reader.readUTF();
		maxCup  = reader.readInt();
		swipeGold  = reader.readLong();
		defendNum  = reader.readInt();
		defendSuccess  = reader.readInt();
		// The short prefix decides whether bytes follow. A value of zero or below reads nothing,
		// so optionalData stays null on a fresh instance.
		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
			optionalData = reader.readBytes(optionalSize);
		}
    }

    public  void Write( MsgWriter writer)
    {
		writer.writeInt(feedback);
		writer.writeLong(guildId);
		writer.writeInt(guildPic);
		writer.writeUTF(guildName);
		writer.writeInt(badgeId);
		writer.writeUTF(badgeName);
		writer.writeInt(maxCup);
		writer.writeLong(swipeGold);
		writer.writeInt(defendNum);
		writer.writeInt(defendSuccess);
		// Bytes are sent only when the size and the array length agree. For example, optionalSize
		// 4 with a 3-byte array writes a 0 prefix and no bytes.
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
