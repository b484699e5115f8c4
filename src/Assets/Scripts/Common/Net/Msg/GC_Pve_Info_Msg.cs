/*
 * Decodes and encodes a feedback int, a type int, a count-prefixed int list starList, a totalStar
 * int and a count-prefixed int list rewardList, then the optional byte block. Write mirrors Read
 * exactly. Nothing here checks that totalStar relates to starList's contents; each value is
 * carried as sent.
 */
using System.Collections.Generic;

public class GC_Pve_Info_Msg
{
    public int feedback;
    public int type;
    public List<int> starList = new List<int>();
    public int totalStar;
    public List<int> rewardList = new List<int>();
    public short optionalSize;
    public byte[] optionalData;
    
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        type = reader.readInt();
        // Each list is an int count followed by that many ints. A count of 0 or less reads none,
        // and entries are appended to whatever the list already held.
        int _starListLen = reader.readInt();
        for (int _starListIndex = 0; _starListIndex < _starListLen; _starListIndex++)
        {
            int v;
            v = reader.readInt();
            starList.Add(v);
        }
        totalStar = reader.readInt();
        // This count is read only after totalStar, so the two lists are separated by that single
        // int.
        int _rewardListLen = reader.readInt();
        for (int _rewardListIndex = 0; _rewardListIndex < _rewardListLen; _rewardListIndex++)
        {
            int v;
            v = reader.readInt();
            rewardList.Add(v);
        }
        optionalSize = reader.readShort();
        if (optionalSize > 0) {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        writer.writeInt(type);
        int _starListLen = starList.Count;
        writer.writeInt(_starListLen);
        for (int _starListIndex = 0; _starListIndex < _starListLen; _starListIndex++)
        {
           writer.writeInt(starList[_starListIndex]);
        }
        // totalStar is written between the two lists to keep the position Read expects.
        writer.writeInt(totalStar);
        int _rewardListLen = rewardList.Count;
        writer.writeInt(_rewardListLen);
        for (int _rewardListIndex = 0; _rewardListIndex < _rewardListLen; _rewardListIndex++)
        {
           writer.writeInt(rewardList[_rewardListIndex]);
        }
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize){
            writer.writeShort(0);
        }else{
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}
