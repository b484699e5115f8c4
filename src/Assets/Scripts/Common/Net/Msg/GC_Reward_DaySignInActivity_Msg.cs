/*
 * Decodes and encodes a feedback int and a count-prefixed list of ShowItemInfo records, followed
 * by the optional byte block. Write emits exactly the sequence Read consumes, with each record
 * handling its own fields.
 */
using System.Collections.Generic;

public class GC_Reward_DaySignInActivity_Msg
{
    public int feedback;
    public List<ShowItemInfo> rewardList = new List<ShowItemInfo>();
    public short optionalSize;
    public byte[] optionalData;
    
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        int _rewardListLen = reader.readInt();
        for (int _rewardListIndex = 0; _rewardListIndex < _rewardListLen; _rewardListIndex++)
        {
            ShowItemInfo v;
            v = new ShowItemInfo();
            v.Read(reader);
            rewardList.Add(v);
        }
        // The block length is a short. Only a positive value causes bytes to be read, and zero or
        // a negative value leaves optionalData as it was.
        optionalSize = reader.readShort();
        if (optionalSize > 0) {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        int _rewardListLen = rewardList.Count;
        writer.writeInt(_rewardListLen);
        for (int _rewardListIndex = 0; _rewardListIndex < _rewardListLen; _rewardListIndex++)
        {
           rewardList[_rewardListIndex].Write(writer);
        }
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize){
            writer.writeShort(0);
        }else{
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}
