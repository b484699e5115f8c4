/*
 * Defines one class per message type, and each class decodes and encodes that message through
 * MsgReader and MsgWriter. Read fills the public fields from the stream in a fixed sequence, and
 * Write emits the same fields in the same sequence with matching types, so bytes produced by Write
 * decode with Read. Every message starts with an int feedback and ends with a trailer: a short
 * length followed by that many bytes. Lists travel as an int count followed by their elements, and
 * nested record types (RankingInfo, Email, GuildInfo and others) read and write their own part of
 * the stream. The wire order is the order of the Read calls, not the order in which fields are
 * declared, and in several classes the two differ.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the wire, all scalars come first, with battleTime right after crackDiamond, followed by the
/// two counted lists and then the trailer. To add a field, put it at the same position in both Read
/// and Write, or every later field will decode from the wrong bytes.
/// </summary>
public class GC_GetOtherDefenseRecordSolution_Msg
{   	
public int feedback;
public int defendMapid;
public string aidkitPos;
public long attackUid;
public string attackUname;
public string attackPic;
public int attackMeowLv;
public int attackMeowSkin;
public int attackMeowStephurt;
public int attackCup;
public long defendUid;
public string defendName;
public string defendPic;
public int defendCup;
public int defendMapLV;
public int defendDoorLv;
public int defendGrowpGold;
public int canGold;
public int canGup;
public int winGold;
public int winCup;
public int loseGold;
public int loseCup;
public int attackExtraStone;
public int attackExtraStoneTimes;
public int crackDiamond;
/// <summary>
/// Created at construction so that Read can Add without a null check. Read appends to this list and
/// does not replace it, so calling Read twice on one instance leaves the entries of both messages
/// in the list.
/// </summary>
public List<int> crackList = new List<int>();
public long battleTime;
public List<BattleLayoutInfo> battleLayoutInfoList = new List<BattleLayoutInfo>();
/// <summary>
/// Length of the trailing byte block. As a short, it cannot describe more than 32767 bytes, and
/// Read treats zero or negative values as "no bytes".
/// </summary>
public short optionalSize;
/// <summary>
/// Read leaves this untouched unless optionalSize is positive, so it stays null for an empty
/// trailer. Write sends it only when its length equals optionalSize.
/// </summary>
public byte[] optionalData;
/// <summary>
/// Consumes the stream strictly in wire order, and each read takes the next value of the exact type
/// that Write emitted at the same step. If a readInt were swapped for a readLong, every field after
/// it would decode from the wrong bytes.
/// </summary>
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    defendMapid = reader.readInt();
    aidkitPos = reader.readUTF();
    attackUid = reader.readLong();
    attackUname = reader.readUTF();
    attackPic = reader.readUTF();
    attackMeowLv = reader.readInt();
    attackMeowSkin = reader.readInt();
    attackMeowStephurt = reader.readInt();
    attackCup = reader.readInt();
    defendUid = reader.readLong();
    defendName = reader.readUTF();
    defendPic = reader.readUTF();
    defendCup = reader.readInt();
    defendMapLV = reader.readInt();
    defendDoorLv = reader.readInt();
    defendGrowpGold = reader.readInt();
    canGold = reader.readInt();
    canGup = reader.readInt();
    winGold = reader.readInt();
    winCup = reader.readInt();
    loseGold = reader.readInt();
    loseCup = reader.readInt();
    attackExtraStone = reader.readInt();
    attackExtraStoneTimes = reader.readInt();
    crackDiamond = reader.readInt();
    battleTime = reader.readLong();
    // Count prefix for crackList. For example, a count of 3 is followed by three ints. A count of
    // 0 or below runs the loop zero times, so no ints are consumed and the list keeps whatever it
    // already held.
    int size = reader.readInt();
    for(int i = 0; i < size; ++i)
    {
        crackList.Add(reader.readInt());
    }
    // size is reused for the layout list. Each element decodes through BattleLayoutInfo.Read, so
    // this loop stays aligned only if that Read consumes exactly what BattleLayoutInfo.Write
    // produces.
    size = reader.readInt();
    for(int i = 0; i < size; ++i)
    {
        BattleLayoutInfo item = new BattleLayoutInfo();
        item.Read(reader);
        battleLayoutInfoList.Add(item);
    }
    // Trailer: a short length, then bytes only when the length is positive. For example, 5 reads
    // five bytes into optionalData, 0 reads nothing, and −2 also reads nothing but leaves
    // optionalSize at −2.
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
/// <summary>
/// Mirrors Read field for field. The fixed scalars come first, then battleTime, the two counted
/// lists and the trailer.
/// </summary>
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    writer.writeInt(defendMapid);
    writer.writeUTF(aidkitPos);
    writer.writeLong(attackUid);
    writer.writeUTF(attackUname);
    writer.writeUTF(attackPic);
    writer.writeInt(attackMeowLv);
    writer.writeInt(attackMeowSkin);
    writer.writeInt(attackMeowStephurt);
    writer.writeInt(attackCup);
    writer.writeLong(defendUid);
    writer.writeUTF(defendName);
    writer.writeUTF(defendPic);
    writer.writeInt(defendCup);
    writer.writeInt(defendMapLV);
    writer.writeInt(defendDoorLv);
    writer.writeInt(defendGrowpGold);
    writer.writeInt(canGold);
    writer.writeInt(canGup);
    writer.writeInt(winGold);
    writer.writeInt(winCup);
    writer.writeInt(loseGold);
    writer.writeInt(loseCup);
    writer.writeInt(attackExtraStone);
    writer.writeInt(attackExtraStoneTimes);
    writer.writeInt(crackDiamond);
    writer.writeLong(battleTime);
    // The count comes from the list's current Count, so the prefix and the number of elements
    // written always agree, whatever was added or removed before Write.
    int size1 = crackList.Count;
    writer.writeInt(size1);
    for(int i = 0; i < size1; ++i)
    {
        writer.writeInt(crackList[i]);
    }
    int size = battleLayoutInfoList.Count;
    writer.writeInt(size);
    for(int i = 0; i < size; ++i)
    {
        battleLayoutInfoList[i].Write(writer);
    }
    // Sends the trailer only when size and bytes agree. For example, optionalSize 4 with a 4-byte
    // array writes short 4 and then the 4 bytes. A 6-byte array, a null array, or a negative
    // optionalSize such as −2 writes only short 0, so a reader never sees a length that disagrees
    // with the bytes that follow.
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

/// <summary>
/// roleRankingInfo is declared first but travels after rankType and rankAtt. The wire order is
/// feedback, rankType, rankAtt, roleRankingInfo, the ranking list, the season list and the trailer.
/// </summary>
public class GC_GetRanking_Msg
{   	
public int feedback;
/// <summary>
/// Created up front so Read can fill it in place. Write calls Write on it without a check, so it
/// must stay non-null or Write throws a NullReferenceException.
/// </summary>
public RankingInfo roleRankingInfo = new RankingInfo();
public int rankType;
public int rankAtt;
public List<RankingInfo> rankingInfoList = new List<RankingInfo>();
public List<RankingInfo> seasonRankingInfoList = new List<RankingInfo>();
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    rankType = reader.readInt();
    rankAtt = reader.readInt();
    roleRankingInfo.Read(reader);
    int rankingInfoListSize = reader.readInt();
    for(int i = 0; i < rankingInfoListSize; ++i)
    {
        RankingInfo item = new RankingInfo();
        item.Read(reader);
        rankingInfoList.Add(item);
    }
    // Each list has its own count, so an empty ranking list still sends a zero count before this
    // one. For example, counts 0 and 2 decode as no ranking entries and two season entries.
    int seasonRankingInfoListSize = reader.readInt();
    for(int i = 0; i < seasonRankingInfoListSize; ++i)
    {
        RankingInfo item = new RankingInfo();
        item.Read(reader);
        seasonRankingInfoList.Add(item);
    }
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    writer.writeInt(rankType);
    writer.writeInt(rankAtt);
    roleRankingInfo.Write(writer);
    int size = rankingInfoList.Count;
    writer.writeInt(size);
    for(int i = 0; i < size; ++i)
    {
        rankingInfoList[i].Write(writer);
    }
    // size is reused from the first list. It is recomputed from seasonRankingInfoList.Count, so
    // the second prefix matches the second list.
    size = seasonRankingInfoList.Count;
    writer.writeInt(size);
    for(int i = 0; i < size; ++i)
    {
        seasonRankingInfoList[i].Write(writer);
    }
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

/// <summary>
/// Wire layout: feedback, the email count, each Email in turn, then the trailer.
/// </summary>
public class GC_Get_Email_List_Msg
{   	
public int feedback;
public List<Email> getEmailList = new List<Email>();
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    // Each element decodes through Email.Read, so this loop stays in step with the stream only if
    // Email.Read consumes exactly what Email.Write emits.
    int getEmailListSize = reader.readInt();
    for(int i = 0; i < getEmailListSize; ++i)
    {
        Email item = new Email();
        item.Read(reader);
        getEmailList.Add(item);
    }
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    int size = getEmailList.Count;
    writer.writeInt(size);
    for(int i = 0; i < size; ++i)
    {
        getEmailList[i].Write(writer);
    }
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

/// <summary>
/// Five ints in fixed order followed by the trailer. Because there are no lists, the fixed part of
/// the message always has the same shape.
/// </summary>
public class GC_Get_EvaluationSharing_ActivityInfo_Msg
{   	
public int feedback;
public int activityId;
public int state;
public int pushState;
public int value;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    activityId = reader.readInt();
    state = reader.readInt();
    pushState = reader.readInt();
    value = reader.readInt();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    writer.writeInt(activityId);
    writer.writeInt(state);
    writer.writeInt(pushState);
    writer.writeInt(value);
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

/// <summary>
/// Wire layout: feedback, the reward count, each ShowItemInfo, then the trailer.
/// </summary>
public class GC_Get_EvaluationSharing_ActivityReward_Msg
{   	
public int feedback;
public List<ShowItemInfo> globalRewardList = new List<ShowItemInfo>();
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    // A count of 0 or below leaves globalRewardList unchanged. Read appends, so use a fresh
    // instance for each incoming message.
    int globalRewardListSize = reader.readInt();
    for(int i = 0; i < globalRewardListSize; ++i)
    {
        ShowItemInfo item = new ShowItemInfo();
        item.Read(reader);
        globalRewardList.Add(item);
    }
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    int size = globalRewardList.Count;
    writer.writeInt(size);
    for(int i = 0; i < size; ++i)
    {
        globalRewardList[i].Write(writer);
    }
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

/// <summary>
/// The smallest shape in this file: feedback and the trailer only. Several classes further down
/// share this exact layout.
/// </summary>
public class GC_Get_EvaluationSharing_ActivitySaveState_Msg
{   	
public int feedback;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
/// <summary>
/// With no payload fields, Write consists of feedback followed by the trailer guard, so the trailer
/// sits immediately after the first int.
/// </summary>
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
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

/// <summary>
/// elementList is declared before defendNum and defendSuccess, but those two ints travel ahead of
/// the list on the wire.
/// </summary>
public class GC_Get_RoleInfo_Msg
{   	
public int feedback;
public long roleId;
public string pic;
public string name;
public int cup;
public int mapLv;
public long guildId;
public int guildPic;
public string guildName;
public int badgeId;
public string badgeName;
public int maxCup;
public long swipeGold;
public List<ElementInfo> elementList = new List<ElementInfo>();
public int defendNum;
public int defendSuccess;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    // roleId, guildId and swipeGold are longs and the other numbers are ints. Each read type must
    // match the type written at the same step in Write, or the fields that follow will misalign.
    roleId = reader.readLong();
    pic = reader.readUTF();
    name = reader.readUTF();
    cup = reader.readInt();
    mapLv = reader.readInt();
    guildId = reader.readLong();
    guildPic = reader.readInt();
    guildName = reader.readUTF();
    badgeId = reader.readInt();
    badgeName = reader.readUTF();
    maxCup = reader.readInt();
    swipeGold = reader.readLong();
    defendNum = reader.readInt();
    defendSuccess = reader.readInt();
    // Elements decode through ElementInfo.Read and are appended. A zero or negative count adds
    // none.
    int elementListSize = reader.readInt();
    for(int i = 0; i < elementListSize; ++i)
    {
        ElementInfo item = new ElementInfo();
        item.Read(reader);
        elementList.Add(item);
    }
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    writer.writeLong(roleId);
    writer.writeUTF(pic);
    writer.writeUTF(name);
    writer.writeInt(cup);
    writer.writeInt(mapLv);
    writer.writeLong(guildId);
    writer.writeInt(guildPic);
    writer.writeUTF(guildName);
    writer.writeInt(badgeId);
    writer.writeUTF(badgeName);
    writer.writeInt(maxCup);
    writer.writeLong(swipeGold);
    writer.writeInt(defendNum);
    writer.writeInt(defendSuccess);
    int size = elementList.Count;
    writer.writeInt(size);
    for(int i = 0; i < size; ++i)
    {
        elementList[i].Write(writer);
    }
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

/// <summary>
/// Same shape as GC_Get_EvaluationSharing_ActivitySaveState_Msg: feedback, then the trailer.
/// </summary>
public class GC_GiveUpBattle_Msg
{   	
public int feedback;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    // A negative length read here skips the byte read, and Write later sends it as short 0 because
    // no array length equals a negative number.
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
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

/// <summary>
/// Wire layout: feedback, the long id, then the trailer.
/// </summary>
public class GC_Guild_Apply_Msg
{   	
public int feedback;
public long id;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    id = reader.readLong();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    writer.writeLong(id);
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

/// <summary>
/// Carries only feedback and the trailer.
/// </summary>
public class GC_Guild_Appoint_Msg
{   	
public int feedback;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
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

/// <summary>
/// roleList is declared before the scalars but travels after them. The wire order is feedback,
/// integral, level, state, nextTime, the role count, the roles and the trailer.
/// </summary>
public class GC_Guild_BoxInfo_Msg
{   	
public int feedback;
public List<GuildRoleInfo> roleList = new List<GuildRoleInfo>();
public int integral;
public int level;
public int state;
public long nextTime;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    integral = reader.readInt();
    level = reader.readInt();
    state = reader.readInt();
    nextTime = reader.readLong();
    // The role count follows the four scalars. Each GuildRoleInfo decodes through its own Read and
    // is appended.
    int roleListSize = reader.readInt();
    for(int i = 0; i < roleListSize; ++i)
    {
        GuildRoleInfo item = new GuildRoleInfo();
        item.Read(reader);
        roleList.Add(item);
    }
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    writer.writeInt(integral);
    writer.writeInt(level);
    writer.writeInt(state);
    writer.writeLong(nextTime);
    int size = roleList.Count;
    writer.writeInt(size);
    for(int i = 0; i < size; ++i)
    {
        roleList[i].Write(writer);
    }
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

/// <summary>
/// Wire layout: feedback, the item count, each ShowItemInfo, then the trailer.
/// </summary>
public class GC_Guild_BoxReward_Msg
{   	
public int feedback;
public List<ShowItemInfo> itemList = new List<ShowItemInfo>();
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    // A count of 0 or below consumes no elements, and Read then goes straight to the trailer
    // length.
    int itemListSize = reader.readInt();
    for(int i = 0; i < itemListSize; ++i)
    {
        ShowItemInfo item = new ShowItemInfo();
        item.Read(reader);
        itemList.Add(item);
    }
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    int size = itemList.Count;
    writer.writeInt(size);
    for(int i = 0; i < size; ++i)
    {
        itemList[i].Write(writer);
    }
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

/// <summary>
/// Wire layout: feedback, the role count, each GuildRoleInfo, then the trailer.
/// </summary>
public class GC_Guild_CheckList_Msg
{   	
public int feedback;
public List<GuildRoleInfo> roleList = new List<GuildRoleInfo>();
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    int roleListSize = reader.readInt();
    for(int i = 0; i < roleListSize; ++i)
    {
        GuildRoleInfo item = new GuildRoleInfo();
        item.Read(reader);
        roleList.Add(item);
    }
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    // The prefix is taken from roleList.Count at write time, so it always matches the number of
    // roles written after it.
    int size = roleList.Count;
    writer.writeInt(size);
    for(int i = 0; i < size; ++i)
    {
        roleList[i].Write(writer);
    }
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

/// <summary>
/// Carries feedback and the trailer with no other payload.
/// </summary>
public class GC_Guild_Check_Msg
{   	
public int feedback;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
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

/// <summary>
/// Wire layout: feedback, the long guildId, then the trailer.
/// </summary>
public class GC_Guild_Create_Msg
{   	
public int feedback;
public long guildId;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    guildId = reader.readLong();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    writer.writeLong(guildId);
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

/// <summary>
/// Wire layout: feedback, the nested GuildInfo, the role count, each GuildRoleInfo, then the
/// trailer.
/// </summary>
public class GC_Guild_Info_Msg
{   	
public int feedback;
/// <summary>
/// Created at construction so Read can fill it in place. Write calls Write on it without a check,
/// so it must remain non-null.
/// </summary>
public GuildInfo info = new GuildInfo();
public List<GuildRoleInfo> roleList = new List<GuildRoleInfo>();
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    info.Read(reader);
    int roleListSize = reader.readInt();
    for(int i = 0; i < roleListSize; ++i)
    {
        GuildRoleInfo item = new GuildRoleInfo();
        item.Read(reader);
        roleList.Add(item);
    }
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    info.Write(writer);
    int size = roleList.Count;
    writer.writeInt(size);
    for(int i = 0; i < size; ++i)
    {
        roleList[i].Write(writer);
    }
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

/// <summary>
/// Carries only feedback and the trailer.
/// </summary>
public class GC_Guild_Out_Msg
{   	
public int feedback;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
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

/// <summary>
/// Wire layout: feedback, a count, that many raw ints, then the trailer.
/// </summary>
public class GC_Guild_PicList_Msg
{   	
public int feedback;
public List<int> picList = new List<int>();
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    // Each entry is a plain int read directly, with no nested Read. For example, a count of 2
    // consumes exactly two ints before the trailer length.
    int picListSize = reader.readInt();
    for(int i = 0; i < picListSize; ++i)
    {
        picList.Add(reader.readInt());
    }
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    int size = picList.Count;
    writer.writeInt(size);
    for(int i = 0; i < size; ++i)
    {
        writer.writeInt(picList[i]);
    }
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

/// <summary>
/// Despite its singular name, info is a counted list of GuildInfo records, unlike the single nested
/// GuildInfo in GC_Guild_Search_Msg.
/// </summary>
public class GC_Guild_Recommend_Msg
{   	
public int feedback;
public List<GuildInfo> info = new List<GuildInfo>();
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    // Each GuildInfo decodes through its own Read and is appended to info. A count of 0 or below
    // adds nothing.
    int infoSize = reader.readInt();
    for(int i = 0; i < infoSize; ++i)
    {
        GuildInfo item = new GuildInfo();
        item.Read(reader);
        info.Add(item);
    }
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    int size = info.Count;
    writer.writeInt(size);
    for(int i = 0; i < size; ++i)
    {
        info[i].Write(writer);
    }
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

/// <summary>
/// Carries only feedback and the trailer.
/// </summary>
public class GC_Guild_Rename_Msg
{   	
public int feedback;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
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

public class GC_Guild_RoleChange_Msg
{   	
public int feedback;
public long id;
public int position;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    id = reader.readLong();
    position = reader.readInt();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    writer.writeLong(id);
    writer.writeInt(position);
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

/// <summary>
/// Wire layout: feedback, one nested GuildInfo that is always present, then the trailer.
/// </summary>
public class GC_Guild_Search_Msg
{   	
public int feedback;
public GuildInfo info = new GuildInfo();
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    info.Read(reader);
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    info.Write(writer);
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

/// <summary>
/// Wire layout: three ints after feedback, in the order type, cup, renameCount, then the trailer.
/// </summary>
public class GC_Guild_Setting_Msg
{   	
public int feedback;
public int type;
public int cup;
public int renameCount;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    type = reader.readInt();
    cup = reader.readInt();
    renameCount = reader.readInt();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    writer.writeInt(type);
    writer.writeInt(cup);
    writer.writeInt(renameCount);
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

/// <summary>
/// Carries only feedback and the trailer.
/// </summary>
public class GC_Guild_UpdateInfo_Msg
{   	
public int feedback;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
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

/// <summary>
/// Carries only feedback and the trailer.
/// </summary>
public class GC_Guild_UpdatePic_Msg
{   	
public int feedback;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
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

/// <summary>
/// Carries only feedback and the trailer. Its Read and Write have the same layout as
/// GC_Guild_UpdatePic_Msg.
/// </summary>
public class GC_Heartbeat_Msg
{   	
public int feedback;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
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

/// <summary>
/// Carries only feedback and the trailer.
/// </summary>
public class GC_LeaveMessage_Msg
{   	
public int feedback;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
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

/// <summary>
/// Wire layout: feedback, the string step, then the trailer.
/// </summary>
public class GC_Load_Newguide_Msg
{   	
public int feedback;
public string step;
public short optionalSize;
public byte[] optionalData;
public void Read(MsgReader reader)
{
    feedback = reader.readInt();
    step = reader.readUTF();
    optionalSize = reader.readShort();
    if (optionalSize > 0)
    {
        optionalData = reader.readBytes(optionalSize);
    }
}
public void Write(MsgWriter writer)
{
    writer.writeInt(feedback);
    writer.writeUTF(step);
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
