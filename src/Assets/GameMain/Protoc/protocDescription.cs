/*
 * Each type here is turned to and from a MsgReader or MsgWriter stream by a matching pair of Read
 * and Write methods that handle its fields one by one in a fixed order. Every type ends with the
 * same optional tail: a short length followed by that many raw bytes. Write sends a zero length
 * whenever the length and the array disagree. Lists go out as an int count followed by each
 * element, and nested records such as ElementInfo, DailyTaskInfo and DefenseInfo are encoded
 * inline by calling their own Read or Write at that point. Read and Write of one type must keep
 * the same field order and widths, because nothing in the stream marks where one field ends and
 * the next begins.
 */
using System.Collections.Generic;

/// <summary>
/// Has no fields of its own, so its whole encoding is the optional tail; a fresh instance writes a
/// single short zero.
/// </summary>
public class CG_UpdateAtt_Msg
{
    /// <summary>
    /// The declared length of optionalData on the wire; Write uses it only when it is nonzero and
    /// equals optionalData.Length.
    /// </summary>
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        // The length is read first so that Read knows how many raw bytes follow it.
        optionalSize = reader.readShort();
        // A length of zero or less reads nothing more and leaves optionalData as it was, which is
        // null on a new instance.
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        // Any mismatch becomes an empty tail so the length prefix always matches what follows. For
        // example, optionalSize 4 with a 3-byte array writes 0 and no bytes. A negative
        // optionalSize can never equal an array length, so it also writes 0.
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize)
        {
            writer.writeShort(0);
        }
        else
        {
            // Length first, then the bytes, which is the order Read consumes them.
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}

/// <summary>
/// Encodes one int, guideState, ahead of the optional tail.
/// </summary>
public class CG_UpdateGuideState_Msg
{
    public int guideState;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        // guideState must come before the length prefix in both methods, otherwise the peer would
        // read part of the int as the tail length.
        guideState = reader.readInt();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(guideState);
        // With optionalSize 0, the array is ignored even when it is non-null, and only the short 0
        // is written after guideState.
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
/// Encodes a single long, elementId, followed by the optional tail.
/// </summary>
public class CG_UpgradeElement_Msg
{
    public long elementId;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        // elementId is read with the long width, so Write must use writeLong. Any width mismatch
        // would shift every later field, including the tail length.
        elementId = reader.readLong();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeLong(elementId);
        // For example, optionalSize 2 with optionalData null writes elementId and then 0, and the
        // peer's Read leaves its optionalData untouched.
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
/// Encodes elementId as a long, then code as an int, then the optional tail.
/// </summary>
public class CG_UseSkin_Msg
{
    public long elementId;
    public int code;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        elementId = reader.readLong();
        // code follows elementId directly. Swapping these two reads in only one of the methods
        // would make the peer split the values at the wrong byte.
        code = reader.readInt();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeLong(elementId);
        writer.writeInt(code);
        // The tail check runs after both fixed fields have been written, so a rejected tail still
        // sends elementId and code in full.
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
/// Encodes one int, type, ahead of the optional tail.
/// </summary>
public class CG_Use_LuckDraw_Msg
{
    public int type;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        type = reader.readInt();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        // type is written before the tail, in the same position Read takes it from.
        writer.writeInt(type);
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
/// Has the same wire layout as CG_UpdateAtt_Msg, consisting only of the optional tail, so the bytes
/// alone do not tell the two apart.
/// </summary>
public class CG_UserDoubleCard_Msg
{
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        // On an empty instance optionalData is null, so this branch writes just the zero length.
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
/// Encodes uid as a long, star as an int, a counted list of byte steps, and then the optional tail.
/// </summary>
public class CG_WinBattle_Msg
{
    public long uid;
    public int star;
    public short optionalSize;
    public byte[] optionalData;
    /// <summary>
    /// steps starts empty and Read only appends to it. Decoding into an instance that already holds
    /// steps adds the new entries after the old ones.
    /// </summary>
    public List<byte> steps = new List<byte>();
    public void Read(MsgReader reader)
    {
        uid = reader.readLong();
        star = reader.readInt();
        {
            // The int count comes after star. A count of 0 skips the loop and moves straight on to
            // the tail length.
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                // Each step takes one readByte call, so it holds a value from 0 to 255.
                steps.Add(reader.readByte());
            }
        }
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeLong(uid);
        writer.writeInt(star);
        {
            // The count is taken from steps.Count at write time. For example, steps [3, 1] writes
            // 2 and then the bytes 3 and 1.
            int count = steps.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                writer.writeByte(steps[j]);
            }
        }
        // The tail follows the whole list, matching Read, which reads the list before the tail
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

/// <summary>
/// Encodes the two ints type and id, in that order, followed by the optional tail.
/// </summary>
public class ChargeBean
{
    public int type;
    public int id;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        // type must precede id in both methods; the two have the same width, so a swap would go
        // unnoticed by the stream and silently exchange the values.
        type = reader.readInt();
        id = reader.readInt();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(type);
        writer.writeInt(id);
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
/// A record of id, three strings, time, a counted string list and the optional tail.
/// GC_Chat_Refresh_Msg reads a list of these inline.
/// </summary>
public class ChatInfo
{
    public long id;
    public string name;
    public string pic;
    public string msg;
    public long time;
    public short optionalSize;
    public byte[] optionalData;
    /// <summary>
    /// Read appends to this list, so it accumulates across repeated Read calls on the same
    /// instance.
    /// </summary>
    public List<string> paramsList = new List<string>();
    public void Read(MsgReader reader)
    {
        id = reader.readLong();
        // The strings go through readUTF in the order name, pic, msg, and Write uses writeUTF in
        // the same order.
        name = reader.readUTF();
        pic = reader.readUTF();
        msg = reader.readUTF();
        // time is a long placed between the strings and the list count, and both methods keep it
        // in that position.
        time = reader.readLong();
        {
            // The list count is read only after time, so the string list sits at the end of the
            // record, just before the tail.
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                paramsList.Add(reader.readUTF());
            }
        }
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeLong(id);
        writer.writeUTF(name);
        writer.writeUTF(pic);
        writer.writeUTF(msg);
        writer.writeLong(time);
        {
            // For example, paramsList ["a", "b"] writes the count 2 followed by two UTF strings.
            int count = paramsList.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                writer.writeUTF(paramsList[j]);
            }
        }
        // This tail belongs to each ChatInfo. Inside a message list, every entry carries its own
        // length prefix before the next entry begins.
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
/// A record of four ints, taskid, status, param1 and param2, followed by the optional tail. It is
/// nested inline in GC_AchieveTask_FinishPush_Msg, GC_AchieveTask_List_Msg,
/// GC_AchieveTask_Reward_Msg and GC_DailyTaskFinishPush_Msg.
/// </summary>
public class DailyTaskInfo
{
    public int taskid;
    public int status;
    public int param1;
    public int param2;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        // The order taskid, status, param1, param2 must match Write. All four are ints, so a swap
        // would not misalign the stream but would exchange the values.
        taskid = reader.readInt();
        status = reader.readInt();
        param1 = reader.readInt();
        param2 = reader.readInt();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(taskid);
        writer.writeInt(status);
        writer.writeInt(param1);
        writer.writeInt(param2);
        // The nested tail is written before control returns to the parent, so the parent's next
        // field follows this record's tail.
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
/// A record of id, a counted int list solution, a counted list of LayoutInfo, and the optional
/// tail. GC_BuyGuard_Msg reads a list of these.
/// </summary>
public class DefenseInfo
{
    public int id;
    public short optionalSize;
    public byte[] optionalData;
    public List<int> solution = new List<int>();
    public List<LayoutInfo> layoutInfoList = new List<LayoutInfo>();
    public void Read(MsgReader reader)
    {
        id = reader.readInt();
        {
            // Each list sits in its own brace block so that both blocks can declare a local named
            // count without clashing.
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                // Each solution entry is one int, so a count of n consumes n ints before the
                // second count is read.
                solution.Add(reader.readInt());
            }
        }
        {
            // This count is read only after every solution int has been consumed. It gives the
            // number of LayoutInfo entries that follow.
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                // A new LayoutInfo is created for each entry, and its own Read consumes exactly
                // its part of the stream before the loop moves on.
                LayoutInfo info = new LayoutInfo();
                info.Read(reader);
                layoutInfoList.Add(info);
            }
        }
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(id);
        {
            // The solution count is written before its ints, mirroring Read. For example, solution
            // [5, 9] writes 2, 5, 9.
            int count = solution.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                writer.writeInt(solution[j]);
            }
        }
        {
            int count = layoutInfoList.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                // Each LayoutInfo writes itself in order, so the peer's Read rebuilds the list in
                // the same sequence.
                layoutInfoList[j].Write(writer);
            }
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
/// A flat record of two longs, two strings, nine ints, a long battleTime, three more ints, and the
/// optional tail, with no lists.
/// </summary>
public class DefenseRecordInfo
{
    public long id;
    public long uid;
    public string name;
    public string image;
    public int tmpcup;
    public int gold;
    public int cup;
    public int stone;
    public int diamond;
    public int start;
    public int canCounterattack;
    public long battleTime;
    public int status;
    public int deathTimes;
    public int leaveMessage;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        // id and uid are both longs, read back to back before the two strings.
        id = reader.readLong();
        uid = reader.readLong();
        name = reader.readUTF();
        image = reader.readUTF();
        // Nine ints follow the strings, from tmpcup through canCounterattack. All of them are
        // ints, so their order must match Write exactly.
        tmpcup = reader.readInt();
        gold = reader.readInt();
        cup = reader.readInt();
        stone = reader.readInt();
        diamond = reader.readInt();
        start = reader.readInt();
        canCounterattack = reader.readInt();
        // battleTime is the only long among the int fields, so both methods must use the long
        // width at exactly this position.
        battleTime = reader.readLong();
        // Three ints, status, deathTimes and leaveMessage, come after battleTime and just before
        // the tail length.
        status = reader.readInt();
        deathTimes = reader.readInt();
        leaveMessage = reader.readInt();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeLong(id);
        writer.writeLong(uid);
        writer.writeUTF(name);
        writer.writeUTF(image);
        writer.writeInt(tmpcup);
        writer.writeInt(gold);
        writer.writeInt(cup);
        writer.writeInt(stone);
        writer.writeInt(diamond);
        writer.writeInt(start);
        writer.writeInt(canCounterattack);
        writer.writeLong(battleTime);
        writer.writeInt(status);
        writer.writeInt(deathTimes);
        writer.writeInt(leaveMessage);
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
/// A record of long id, two ints, three longs, four ints and the optional tail. Several GC messages
/// nest it inline, either singly or in lists.
/// </summary>
public class ElementInfo
{
    public long id;
    public int code;
    public int lv;
    public long upgrades;
    public long upgradesTime;
    public long collectStartTime;
    public int useSkin;
    public int tmpResource;
    public int isVision;
    public int orderNumber;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        // id is a long, followed by the two ints code and lv.
        id = reader.readLong();
        code = reader.readInt();
        lv = reader.readInt();
        // upgrades, upgradesTime and collectStartTime are three longs in a row, and they must stay
        // together at this width.
        upgrades = reader.readLong();
        upgradesTime = reader.readLong();
        collectStartTime = reader.readLong();
        // Four ints follow, from useSkin through orderNumber, and then the tail length.
        useSkin = reader.readInt();
        tmpResource = reader.readInt();
        isVision = reader.readInt();
        orderNumber = reader.readInt();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeLong(id);
        writer.writeInt(code);
        writer.writeInt(lv);
        writer.writeLong(upgrades);
        writer.writeLong(upgradesTime);
        writer.writeLong(collectStartTime);
        writer.writeInt(useSkin);
        writer.writeInt(tmpResource);
        writer.writeInt(isVision);
        writer.writeInt(orderNumber);
        // Because ElementInfo is often nested, its tail is written here before the enclosing
        // message writes its own tail.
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
/// A record of id, type, modeid, title, a counted string list, content, accessory, status, two
/// longs, and the optional tail.
/// </summary>
public class Email
{
    public long id;
    public int type;
    public int modeid;
    public string title;
    public string content;
    public string accessory;
    public int status;
    public long expiretime;
    public long createtime;
    public short optionalSize;
    public byte[] optionalData;
    /// <summary>
    /// paramsList is declared after optionalData but travels on the wire directly after title. Read
    /// appends to it.
    /// </summary>
    public List<string> paramsList = new List<string>();
    public void Read(MsgReader reader)
    {
        id = reader.readLong();
        type = reader.readInt();
        modeid = reader.readInt();
        title = reader.readUTF();
        {
            // The list count sits between title and content, so these two strings are separated on
            // the wire by the whole list.
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                paramsList.Add(reader.readUTF());
            }
        }
        // content is read only after every list entry, then accessory, with both read as UTF
        // strings.
        content = reader.readUTF();
        accessory = reader.readUTF();
        status = reader.readInt();
        // expiretime and createtime are two longs in a row, and they end the fixed fields before
        // the tail.
        expiretime = reader.readLong();
        createtime = reader.readLong();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeLong(id);
        writer.writeInt(type);
        writer.writeInt(modeid);
        writer.writeUTF(title);
        {
            // For example, an empty paramsList writes the count 0, and content follows immediately
            // after it.
            int count = paramsList.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                writer.writeUTF(paramsList[j]);
            }
        }
        writer.writeUTF(content);
        writer.writeUTF(accessory);
        writer.writeInt(status);
        writer.writeLong(expiretime);
        writer.writeLong(createtime);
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
/// Encodes feedback as an int and aiInfo as a UTF string, followed by the optional tail. Every GC_
/// type in this document starts with an int feedback.
/// </summary>
public class GC_AIInfo_Msg
{
    public int feedback;
    public string aiInfo;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        // aiInfo is read after feedback, and Write keeps the same order.
        aiInfo = reader.readUTF();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        writer.writeUTF(aiInfo);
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
/// Encodes feedback followed by one ElementInfo inline, and then its own optional tail.
/// </summary>
public class GC_AccelerateUpgradeElement_Msg
{
    public int feedback;
    /// <summary>
    /// elementInfo is created at construction, so Read can fill it in place without allocating it
    /// first.
    /// </summary>
    public ElementInfo elementInfo = new ElementInfo();
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        // ElementInfo.Read consumes its fields and its own tail. The outer tail length is read
        // next, so two length prefixes appear back to back on the wire.
        elementInfo.Read(reader);
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        // The nested ElementInfo writes its tail before this method checks and writes the outer
        // tail.
        elementInfo.Write(writer);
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
/// Encodes feedback followed by one DailyTaskInfo inline, then the optional tail. Its layout
/// matches GC_DailyTaskFinishPush_Msg.
/// </summary>
public class GC_AchieveTask_FinishPush_Msg
{
    public int feedback;
    public DailyTaskInfo task = new DailyTaskInfo();
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        // task is filled in place. DailyTaskInfo.Read takes four ints and its own tail before the
        // outer tail length.
        task.Read(reader);
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        task.Write(writer);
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
/// Encodes feedback, maplv, a counted list of DailyTaskInfo, and the optional tail.
/// </summary>
public class GC_AchieveTask_List_Msg
{
    public int feedback;
    public int maplv;
    public List<DailyTaskInfo> taskList = new List<DailyTaskInfo>();
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        // maplv is read between feedback and the list count, and Write keeps it in that position.
        maplv = reader.readInt();
        {
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                // Each entry is a new DailyTaskInfo, so entries do not share state and each starts
                // with optionalData null.
                DailyTaskInfo info = new DailyTaskInfo();
                info.Read(reader);
                taskList.Add(info);
            }
        }
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        writer.writeInt(maplv);
        {
            // The count is taken from taskList.Count. For example, three tasks write 3 followed by
            // three full DailyTaskInfo encodings, each with its own tail.
            int count = taskList.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                taskList[j].Write(writer);
            }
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
/// Encodes feedback, a counted list of ShowItemInfo, a counted list of DailyTaskInfo, and the
/// optional tail.
/// </summary>
public class GC_AchieveTask_Reward_Msg
{
    public int feedback;
    public List<ShowItemInfo> itemInfoList = new List<ShowItemInfo>();
    public List<DailyTaskInfo> taskList = new List<DailyTaskInfo>();
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        {
            // The ShowItemInfo list comes first, and its count and entries are fully consumed
            // before the task count is read.
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                ShowItemInfo info = new ShowItemInfo();
                info.Read(reader);
                itemInfoList.Add(info);
            }
        }
        {
            // The second count gives the number of DailyTaskInfo entries, and each entry decodes
            // into a new instance.
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                DailyTaskInfo info = new DailyTaskInfo();
                info.Read(reader);
                taskList.Add(info);
            }
        }
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        {
            // Both lists are written in the same order Read uses, each with its count ahead of its
            // entries.
            int count = itemInfoList.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                itemInfoList[j].Write(writer);
            }
        }
        {
            int count = taskList.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                taskList[j].Write(writer);
            }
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
/// Encodes only an int feedback and the optional tail.
/// </summary>
public class GC_AgainBeginBattle_Msg
{
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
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
/// Encodes feedback, a counted list of short ids, and the optional tail.
/// </summary>
public class GC_Aync_Request_Msg
{
    public int feedback;
    public List<short> requestIdList = new List<short>();
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        {
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                // Each id takes a short width, and it must match writeShort in Write. The count
                // itself is still an int.
                requestIdList.Add(reader.readShort());
            }
        }
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        {
            int count = requestIdList.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                // For example, ids [7, 8] write the int 2 followed by two shorts.
                writer.writeShort(requestIdList[j]);
            }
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
/// Has the same layout as GC_AgainBeginBattle_Msg, consisting of feedback and the tail, so the
/// bytes alone do not distinguish them.
/// </summary>
public class GC_BeginBattle_Msg
{
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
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
/// Encodes feedback, one ElementInfo inline, a counted list of DefenseInfo, and the optional tail.
/// </summary>
public class GC_BuyGuard_Msg
{
    public int feedback;
    public ElementInfo elementInfo = new ElementInfo();
    public List<DefenseInfo> defenseInfoList = new List<DefenseInfo>();
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        // elementInfo is read before the list count, so the count follows the ElementInfo tail
        // directly.
        elementInfo.Read(reader);
        {
            // Each DefenseInfo in turn reads two counted lists and its own tail, so the LayoutInfo
            // entries sit three levels deep in this message.
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                DefenseInfo info = new DefenseInfo();
                info.Read(reader);
                defenseInfoList.Add(info);
            }
        }
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        elementInfo.Write(writer);
        {
            int count = defenseInfoList.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                // Each DefenseInfo writes its solution ints, its LayoutInfo entries and its tail
                // before the next one begins.
                defenseInfoList[j].Write(writer);
            }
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
/// Encodes only an int feedback and the optional tail.
/// </summary>
public class GC_BuyResource_Msg
{
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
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
/// Encodes feedback, shieldTime as a long, one BuyItemInfo inline, and the optional tail.
/// </summary>
public class GC_BuyShield_Msg
{
    public int feedback;
    public long shieldTime;
    public BuyItemInfo buyItemInfo = new BuyItemInfo();
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        // shieldTime is a long read before the nested record, and Write uses writeLong at the same
        // place.
        shieldTime = reader.readLong();
        // buyItemInfo is filled in place. Its Read consumes its own part before the outer tail
        // length.
        buyItemInfo.Read(reader);
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        writer.writeLong(shieldTime);
        buyItemInfo.Write(writer);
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
/// Encodes feedback, a counted int list skinList, a counted ElementInfo list, and the optional
/// tail.
/// </summary>
public class GC_BuySkin_Msg
{
    public int feedback;
    public List<int> skinList = new List<int>();
    /// <summary>
    /// Although the name is singular, this is a list, and Read appends a new ElementInfo to it for
    /// each counted entry.
    /// </summary>
    public List<ElementInfo> elementInfo = new List<ElementInfo>();
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        {
            // The skin count and its ints come first; the ElementInfo count is read only after all
            // of them.
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                skinList.Add(reader.readInt());
            }
        }
        {
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                ElementInfo info = new ElementInfo();
                info.Read(reader);
                elementInfo.Add(info);
            }
        }
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        {
            int count = skinList.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                writer.writeInt(skinList[j]);
            }
        }
        {
            // The ElementInfo list is written second, matching Read. For example, one skin and two
            // elements write 1, the skin int, 2, and then two ElementInfo encodings.
            int count = elementInfo.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                elementInfo[j].Write(writer);
            }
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
/// Encodes feedback, a counted list of ShowItemInfo, and the optional tail.
/// </summary>
public class GC_Buy_LuckShop_Msg
{
    public int feedback;
    public List<ShowItemInfo> rewardList = new List<ShowItemInfo>();
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        {
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                // A new ShowItemInfo is created for each entry, and its own Read consumes its part
                // of the stream.
                ShowItemInfo info = new ShowItemInfo();
                info.Read(reader);
                rewardList.Add(info);
            }
        }
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        {
            // rewardList.Count is written first so that the peer's Read knows how many
            // ShowItemInfo entries to decode.
            int count = rewardList.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                rewardList[j].Write(writer);
            }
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
/// Encodes feedback, an int type, a counted list of ChatInfo, and the optional tail.
/// </summary>
public class GC_Chat_Refresh_Msg
{
    public int feedback;
    public int type;
    public List<ChatInfo> msgs = new List<ChatInfo>();
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        // type sits between feedback and the list count in both methods.
        type = reader.readInt();
        {
            int count = reader.readInt();
            for (int j = 0; j < count; j++)
            {
                // Each ChatInfo reads its own strings, its counted string list and its tail, so
                // the message nests counted lists two levels deep.
                ChatInfo info = new ChatInfo();
                info.Read(reader);
                msgs.Add(info);
            }
        }
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        writer.writeInt(type);
        {
            int count = msgs.Count;
            writer.writeInt(count);
            for (int j = 0; j < count; j++)
            {
                // Each ChatInfo writes its full encoding, including its own tail, before the next
                // one starts.
                msgs[j].Write(writer);
            }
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
/// Encodes only an int feedback and the optional tail.
/// </summary>
public class GC_Chat_Send_Msg
{
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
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
/// Encodes only an int feedback and the optional tail; it shares that layout with GC_Chat_Send_Msg.
/// </summary>
public class GC_Check_OpenFunction_Msg
{
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        optionalSize = reader.readShort();
        if(optionalSize > 0)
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
/// Encodes feedback, an int count, one ElementInfo inline, and the optional tail.
/// </summary>
public class GC_CollectResources_Msg
{
    public int feedback;
    /// <summary>
    /// This field is a plain int on the wire and is unrelated to the local count variables used in
    /// the list blocks of other types.
    /// </summary>
    public int count;
    public ElementInfo elementInfo = new ElementInfo();
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        // count is read before elementInfo, so the nested record starts only after both ints.
        count = reader.readInt();
        elementInfo.Read(reader);
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        writer.writeInt(count);
        elementInfo.Write(writer);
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
/// Encodes feedback and one DailyTaskInfo inline, then the optional tail, the same layout as
/// GC_AchieveTask_FinishPush_Msg.
/// </summary>
public class GC_DailyTaskFinishPush_Msg
{
    public int feedback;
    public DailyTaskInfo dailyTask = new DailyTaskInfo();
    public short optionalSize;
    public byte[] optionalData;
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        // dailyTask is filled in place. Its four ints and its tail come before this message's tail
        // length.
        dailyTask.Read(reader);
        optionalSize = reader.readShort();
        if(optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        dailyTask.Write(writer);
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
