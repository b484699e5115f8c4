/*
 * Carries a large opponent record: scalar ints, longs and strings, one int list, two lists of
 * nested objects, and the optional byte trailer. Read consumes the fields from a MsgReader and
 * Write emits them to a MsgWriter. Both follow the wire order, not the order in which the fields
 * are declared. Each nested BattleLayoutInfo and RewardBean reads and writes its own bytes in the
 * middle of the stream, so a layout change in either type shifts every field after it. Read only
 * appends to the lists, so it expects a freshly built instance.
 */
using UnityEngine;
using System.Collections.Generic;


public class  GC_SearchOpponent_Msg
{
    public int feedback;
    public long uid;
    public string name;
    public string image;
    public int tmpcup;
    public int tmpgold;
    public int gold;
    public int cup;
    public int hurt;
    public int attackExtraStone;
    public int attackExtraCount;
    public int blood;
    public int mapid;
    /// <summary>
    /// The list starts empty, so a message with a zero count leaves it empty rather than null.
    /// </summary>
    public List<int> crackList = new List<int>();
    public string aidkitPos;
    public int eatBloodBag;
    public List<BattleLayoutInfo> battleLayoutInfoList = new List<BattleLayoutInfo>();
    public List<RewardBean> rewardList = new List<RewardBean>();
    public int growupgold;
    public int stype;
    public short optionalSize;
    public byte[] optionalData;

        
    public GC_SearchOpponent_Msg(  )
    {
    }        

    public  void Read( MsgReader reader)
    {
		feedback  = reader.readInt();
		uid  = reader.readLong();
		name  = reader.readUTF();
		image  = reader.readUTF();
		tmpcup  = reader.readInt();
		tmpgold  = reader.readInt();
		gold  = reader.readInt();
		cup  = reader.readInt();
		hurt  = reader.readInt();
		attackExtraStone  = reader.readInt();
		attackExtraCount  = reader.readInt();
		blood  = reader.readInt();
		mapid  = reader.readInt();
        // Each list on the wire is an int count followed by that many items. A count of 3 here
        // reads three more ints into crackList.
        int crackListCount = reader.readInt();
        for (int crackListi = 0; crackListi < crackListCount; crackListi++)
        {
            int crackList_key = reader.readInt();
            crackList.Add(crackList_key);
        }
		aidkitPos  = reader.readUTF();
		eatBloodBag  = reader.readInt();
		// On the wire, growupgold and stype come right after eatBloodBag and before both object
		// lists, even though they are declared after them. Write keeps this same position.
		growupgold  = reader.readInt();
		stype  = reader.readInt();
        int battleLayoutInfoListCount = reader.readInt();
        for (int battleLayoutInfoListi = 0; battleLayoutInfoListi < battleLayoutInfoListCount; battleLayoutInfoListi++)
        {
            // Each element reads its own bytes from the shared reader, so the next read starts
            // exactly where this element stopped.
            BattleLayoutInfo battleLayoutInfoList_key = new BattleLayoutInfo();
            battleLayoutInfoList_key.Read( reader);
            battleLayoutInfoList.Add(battleLayoutInfoList_key);
        }
        int rewardListCount = reader.readInt();
        for (int rewardListi = 0; rewardListi < rewardListCount; rewardListi++)
        {
            RewardBean rewardList_key = new RewardBean();
            rewardList_key.Read( reader);
            rewardList.Add(rewardList_key);
        }
		// A size of zero or below reads no trailer bytes, and optionalData keeps its previous
		// value.
		optionalSize = reader.readShort();
		if (optionalSize > 0)
		{
			optionalData = reader.readBytes(optionalSize);
		}
    }

    public  void Write( MsgWriter writer)
    {
		writer.writeInt(feedback);
		writer.writeLong(uid);
		writer.writeUTF(name);
		writer.writeUTF(image);
		writer.writeInt(tmpcup);
		writer.writeInt(tmpgold);
		writer.writeInt(gold);
		writer.writeInt(cup);
		writer.writeInt(hurt);
		writer.writeInt(attackExtraStone);
		writer.writeInt(attackExtraCount);
		writer.writeInt(blood);
		writer.writeInt(mapid);
        // Counts are taken from the live lists, so every prefix matches the items that follow it.
        int crackListCount = crackList.Count;
        writer.writeInt(crackListCount);
        for (int crackListi = 0; crackListi < crackListCount; crackListi++)
        {
            writer.writeInt(crackList[crackListi]);
        }
		writer.writeUTF(aidkitPos);
		writer.writeInt(eatBloodBag);
		writer.writeInt(growupgold);
		writer.writeInt(stype);
        int battleLayoutInfoListCount = battleLayoutInfoList.Count;
        writer.writeInt(battleLayoutInfoListCount);
        for (int battleLayoutInfoListi = 0; battleLayoutInfoListi < battleLayoutInfoListCount; battleLayoutInfoListi++)
        {
            // Elements write themselves in list order, which Read relies on when it rebuilds them.
            battleLayoutInfoList[battleLayoutInfoListi].Write(writer);
        }
        int rewardListCount = rewardList.Count;
        writer.writeInt(rewardListCount);
        for (int rewardListi = 0; rewardListi < rewardListCount; rewardListi++)
        {
            rewardList[rewardListi].Write(writer);
        }
		// The trailer is emitted only when the size is non-zero and the array length matches it
		// exactly; otherwise only a 0 prefix is written.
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
