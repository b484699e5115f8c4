/*
 * Decodes and encodes one large message with a fixed run of int, long and string fields, four
 * count-prefixed int or long lists, and three count-prefixed lists of nested records, followed by
 * the optional byte block. Read and Write are exact mirrors. Write emits fields in the order Read
 * consumes them, and nested ElementInfo, DefenseInfo and BuyItemInfo records read and write their
 * own fields through the same reader or writer. The position in the stream is the only thing
 * telling fields apart.
 */
using System.Collections.Generic;

public class GC_Loading_Role_Msg
{
    public int feedback;
    public long uid;
    public string name;
    public string image;
    public int lv;
    public int maplv;
    public int mapid;
    public int layout;
    public int diamond;
    public int growupgold;
    public int systemgold;
    public int smallFish;
    public int bigFish;
    public int lottery;
    public int stone;
    public int cup;
    public long shieldTime;
    public int guideState;
    public int useThread;
    public int maxThread;
    public int doubleCard;
    public long doubleCardEndTime;
    public long battleId;
    /// <summary>
    /// Like every list in this class, it is created once and only appended to by Read, so a reused
    /// instance accumulates entries across reads.
    /// </summary>
    public List<int> skinList = new List<int>();
    public int replaceElementCount;
    public long yellowStartTime;
    public long yellowEndTime;
    public long violetStartTime;
    public long violetEndTime;
    public List<long> remindList = new List<long>();
    public int maxCup;
    public long swipeGold;
    public int defendNum;
    public int defendSuccess;
    public int renameCount;
    public List<int> purchase = new List<int>();
    public List<int> masonry = new List<int>();
    public int noteRedPoint;
    public int buyBlueElves;
    public int mandatoryLayoutStatus;
    public long guild;
    public List<ElementInfo> elementInfoList = new List<ElementInfo>();
    public List<DefenseInfo> defenseInfoList = new List<DefenseInfo>();
    public List<BuyItemInfo> buyItemInfoList = new List<BuyItemInfo>();
    /// <summary>
    /// This is the length of optionalData as sent. Read takes bytes only when it is positive, and
    /// Write sends it only when it equals optionalData.Length.
    /// </summary>
    public short optionalSize;
    public byte[] optionalData;
    
    public void Read(MsgReader reader)
    {
        // Fields have no tags, so inserting, removing or reordering a line here shifts every later
        // field unless Write changes in the same way.
        feedback = reader.readInt();
        uid = reader.readLong();
        name = reader.readUTF();
        image = reader.readUTF();
        lv = reader.readInt();
        maplv = reader.readInt();
        mapid = reader.readInt();
        layout = reader.readInt();
        diamond = reader.readInt();
        growupgold = reader.readInt();
        systemgold = reader.readInt();
        smallFish = reader.readInt();
        bigFish = reader.readInt();
        lottery = reader.readInt();
        stone = reader.readInt();
        cup = reader.readInt();
        shieldTime = reader.readLong();
        guideState = reader.readInt();
        useThread = reader.readInt();
        maxThread = reader.readInt();
        doubleCard = reader.readInt();
        doubleCardEndTime = reader.readLong();
        battleId = reader.readLong();
        // Each list starts with an int count. A count of 2 makes the loop read exactly two more
        // ints, and a count of 0 or less reads none and leaves the list as it was.
        int _skinListLen = reader.readInt();
        for (int _skinListIndex = 0; _skinListIndex < _skinListLen; _skinListIndex++)
        {
            int v;
            v = reader.readInt();
            skinList.Add(v);
        }
        replaceElementCount = reader.readInt();
        yellowStartTime = reader.readLong();
        yellowEndTime = reader.readLong();
        violetStartTime = reader.readLong();
        violetEndTime = reader.readLong();
        // These elements use readLong, not readInt, to stay in step with writeLong in Write.
        // Mixing the two would misalign everything after this list.
        int _remindListLen = reader.readInt();
        for (int _remindListIndex = 0; _remindListIndex < _remindListLen; _remindListIndex++)
        {
            long v;
            v = reader.readLong();
            remindList.Add(v);
        }
        maxCup = reader.readInt();
        swipeGold = reader.readLong();
        defendNum = reader.readInt();
        defendSuccess = reader.readInt();
        renameCount = reader.readInt();
        int _purchaseLen = reader.readInt();
        for (int _purchaseIndex = 0; _purchaseIndex < _purchaseLen; _purchaseIndex++)
        {
            int v;
            v = reader.readInt();
            purchase.Add(v);
        }
        int _masonryLen = reader.readInt();
        for (int _masonryIndex = 0; _masonryIndex < _masonryLen; _masonryIndex++)
        {
            int v;
            v = reader.readInt();
            masonry.Add(v);
        }
        noteRedPoint = reader.readInt();
        buyBlueElves = reader.readInt();
        mandatoryLayoutStatus = reader.readInt();
        guild = reader.readLong();
        // Each ElementInfo consumes its own fields from the shared reader, so the next element, or
        // the defenseInfoList count, starts exactly where that Read stopped.
        int _elementInfoListLen = reader.readInt();
        for (int _elementInfoListIndex = 0; _elementInfoListIndex < _elementInfoListLen; _elementInfoListIndex++)
        {
            ElementInfo v;
            v = new ElementInfo();
            v.Read(reader);
            elementInfoList.Add(v);
        }
        int _defenseInfoListLen = reader.readInt();
        for (int _defenseInfoListIndex = 0; _defenseInfoListIndex < _defenseInfoListLen; _defenseInfoListIndex++)
        {
            DefenseInfo v;
            v = new DefenseInfo();
            v.Read(reader);
            defenseInfoList.Add(v);
        }
        int _buyItemInfoListLen = reader.readInt();
        for (int _buyItemInfoListIndex = 0; _buyItemInfoListIndex < _buyItemInfoListLen; _buyItemInfoListIndex++)
        {
            BuyItemInfo v;
            v = new BuyItemInfo();
            v.Read(reader);
            buyItemInfoList.Add(v);
        }
        // The trailing block is a short length, then that many bytes when the length is positive.
        // For zero or a negative value no bytes are read, and optionalData keeps whatever it held
        // before, which is null on a fresh instance.
        optionalSize = reader.readShort();
        if (optionalSize > 0) {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        writer.writeLong(uid);
        writer.writeUTF(name);
        writer.writeUTF(image);
        writer.writeInt(lv);
        writer.writeInt(maplv);
        writer.writeInt(mapid);
        writer.writeInt(layout);
        writer.writeInt(diamond);
        writer.writeInt(growupgold);
        writer.writeInt(systemgold);
        writer.writeInt(smallFish);
        writer.writeInt(bigFish);
        writer.writeInt(lottery);
        writer.writeInt(stone);
        writer.writeInt(cup);
        writer.writeLong(shieldTime);
        writer.writeInt(guideState);
        writer.writeInt(useThread);
        writer.writeInt(maxThread);
        writer.writeInt(doubleCard);
        writer.writeLong(doubleCardEndTime);
        writer.writeLong(battleId);
        // The count is captured once and written as the prefix, so the number of elements the loop
        // emits equals the number the reader will loop over.
        int _skinListLen = skinList.Count;
        writer.writeInt(_skinListLen);
        for (int _skinListIndex = 0; _skinListIndex < _skinListLen; _skinListIndex++)
        {
           writer.writeInt(skinList[_skinListIndex]);
        }
        writer.writeInt(replaceElementCount);
        writer.writeLong(yellowStartTime);
        writer.writeLong(yellowEndTime);
        writer.writeLong(violetStartTime);
        writer.writeLong(violetEndTime);
        // These elements are written as longs to match the readLong calls in Read.
        int _remindListLen = remindList.Count;
        writer.writeInt(_remindListLen);
        for (int _remindListIndex = 0; _remindListIndex < _remindListLen; _remindListIndex++)
        {
           writer.writeLong(remindList[_remindListIndex]);
        }
        writer.writeInt(maxCup);
        writer.writeLong(swipeGold);
        writer.writeInt(defendNum);
        writer.writeInt(defendSuccess);
        writer.writeInt(renameCount);
        int _purchaseLen = purchase.Count;
        writer.writeInt(_purchaseLen);
        for (int _purchaseIndex = 0; _purchaseIndex < _purchaseLen; _purchaseIndex++)
        {
           writer.writeInt(purchase[_purchaseIndex]);
        }
        int _masonryLen = masonry.Count;
        writer.writeInt(_masonryLen);
        for (int _masonryIndex = 0; _masonryIndex < _masonryLen; _masonryIndex++)
        {
           writer.writeInt(masonry[_masonryIndex]);
        }
        writer.writeInt(noteRedPoint);
        writer.writeInt(buyBlueElves);
        writer.writeInt(mandatoryLayoutStatus);
        writer.writeLong(guild);
        // Nested records serialize themselves through their own Write, mirroring the v.Read calls
        // above in the same list order.
        int _elementInfoListLen = elementInfoList.Count;
        writer.writeInt(_elementInfoListLen);
        for (int _elementInfoListIndex = 0; _elementInfoListIndex < _elementInfoListLen; _elementInfoListIndex++)
        {
           elementInfoList[_elementInfoListIndex].Write(writer);
        }
        int _defenseInfoListLen = defenseInfoList.Count;
        writer.writeInt(_defenseInfoListLen);
        for (int _defenseInfoListIndex = 0; _defenseInfoListIndex < _defenseInfoListLen; _defenseInfoListIndex++)
        {
           defenseInfoList[_defenseInfoListIndex].Write(writer);
        }
        int _buyItemInfoListLen = buyItemInfoList.Count;
        writer.writeInt(_buyItemInfoListLen);
        for (int _buyItemInfoListIndex = 0; _buyItemInfoListIndex < _buyItemInfoListLen; _buyItemInfoListIndex++)
        {
           buyItemInfoList[_buyItemInfoListIndex].Write(writer);
        }
        // The block goes out only when optionalSize is nonzero, optionalData is present and its
        // length equals optionalSize; otherwise a single short 0 is written. For example,
        // optionalSize 4 with a 3-byte array yields just the 0 and no bytes, and Read then sees no
        // block. A negative optionalSize can never equal an array length, so it also writes 0.
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize){
            writer.writeShort(0);
        }else{
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}
