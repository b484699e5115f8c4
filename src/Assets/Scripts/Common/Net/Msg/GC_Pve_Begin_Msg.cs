/*
 * Decodes and encodes a feedback int, a mapId, then two count-prefixed lists in fixed order:
 * BattleLayoutInfo records and ShowItemInfo rewards, followed by the optional byte block. The
 * nested records consume and emit their own fields through the shared reader or writer, so each
 * list's count must be read right after the previous list ends.
 */
using System.Collections.Generic;

public class GC_Pve_Begin_Msg
{
    public int feedback;
    public int mapId;
    public List<BattleLayoutInfo> battleLayoutInfoList = new List<BattleLayoutInfo>();
    public List<ShowItemInfo> reward = new List<ShowItemInfo>();
    public short optionalSize;
    public byte[] optionalData;
    
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        mapId = reader.readInt();
        // A count of 3 makes the loop build three BattleLayoutInfo records in sequence. A count of
        // 0 or less builds none.
        int _battleLayoutInfoListLen = reader.readInt();
        for (int _battleLayoutInfoListIndex = 0; _battleLayoutInfoListIndex < _battleLayoutInfoListLen; _battleLayoutInfoListIndex++)
        {
            BattleLayoutInfo v;
            v = new BattleLayoutInfo();
            v.Read(reader);
            battleLayoutInfoList.Add(v);
        }
        // The reward count follows directly after the last layout record's bytes.
        int _rewardLen = reader.readInt();
        for (int _rewardIndex = 0; _rewardIndex < _rewardLen; _rewardIndex++)
        {
            ShowItemInfo v;
            v = new ShowItemInfo();
            v.Read(reader);
            reward.Add(v);
        }
        optionalSize = reader.readShort();
        if (optionalSize > 0) {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        writer.writeInt(mapId);
        int _battleLayoutInfoListLen = battleLayoutInfoList.Count;
        writer.writeInt(_battleLayoutInfoListLen);
        for (int _battleLayoutInfoListIndex = 0; _battleLayoutInfoListIndex < _battleLayoutInfoListLen; _battleLayoutInfoListIndex++)
        {
           battleLayoutInfoList[_battleLayoutInfoListIndex].Write(writer);
        }
        int _rewardLen = reward.Count;
        writer.writeInt(_rewardLen);
        for (int _rewardIndex = 0; _rewardIndex < _rewardLen; _rewardIndex++)
        {
           reward[_rewardIndex].Write(writer);
        }
        // Sends the block only when optionalSize is nonzero and equals optionalData.Length; any
        // other case writes a lone 0.
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize){
            writer.writeShort(0);
        }else{
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}
