/*
 * Decodes and encodes a feedback int followed by a count-prefixed list of OffOnBean records and
 * the optional byte block. Write emits the same sequence Read consumes, and each OffOnBean reads
 * or writes its own fields in between.
 */
using System.Collections.Generic;

public class GC_Offon_Msg
{
    public int feedback;
    public List<OffOnBean> offOnDataList = new List<OffOnBean>();
    public short optionalSize;
    public byte[] optionalData;
    
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        int _offOnDataListLen = reader.readInt();
        for (int _offOnDataListIndex = 0; _offOnDataListIndex < _offOnDataListLen; _offOnDataListIndex++)
        {
            OffOnBean v;
            v = new OffOnBean();
            v.Read(reader);
            offOnDataList.Add(v);
        }
        // A positive short is followed by that many bytes. Zero or a negative value reads nothing
        // and leaves optionalData untouched.
        optionalSize = reader.readShort();
        if (optionalSize > 0) {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        int _offOnDataListLen = offOnDataList.Count;
        writer.writeInt(_offOnDataListLen);
        for (int _offOnDataListIndex = 0; _offOnDataListIndex < _offOnDataListLen; _offOnDataListIndex++)
        {
           offOnDataList[_offOnDataListIndex].Write(writer);
        }
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize){
            writer.writeShort(0);
        }else{
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}
