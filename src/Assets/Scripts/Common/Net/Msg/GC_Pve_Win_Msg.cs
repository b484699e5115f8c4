/*
 * Decodes and encodes a feedback int, a star int and a count-prefixed list of ShowItemInfo
 * rewards, followed by the optional byte block. Each reward reads and writes its own fields
 * through the shared reader or writer.
 */
using System.Collections.Generic;

public class GC_Pve_Win_Msg
{
    public int feedback;
    public int star;
    public List<ShowItemInfo> reward = new List<ShowItemInfo>();
    public short optionalSize;
    public byte[] optionalData;
    
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        star = reader.readInt();
        // A count of 0 or less leaves reward untouched. Otherwise that many records are appended
        // after any existing ones.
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
        writer.writeInt(star);
        int _rewardLen = reward.Count;
        writer.writeInt(_rewardLen);
        for (int _rewardIndex = 0; _rewardIndex < _rewardLen; _rewardIndex++)
        {
           reward[_rewardIndex].Write(writer);
        }
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize){
            writer.writeShort(0);
        }else{
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}
