/*
 * Decodes and encodes a feedback int, a count-prefixed list of ChargeBean records and the optional
 * byte block, in matching order for Read and Write. Read only appends to chargeBean, so a reused
 * instance keeps its older entries.
 */
using System.Collections.Generic;

public class GC_Push_Recharge_Msg
{
    public int feedback;
    public List<ChargeBean> chargeBean = new List<ChargeBean>();
    public short optionalSize;
    public byte[] optionalData;
    
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        int _chargeBeanLen = reader.readInt();
        for (int _chargeBeanIndex = 0; _chargeBeanIndex < _chargeBeanLen; _chargeBeanIndex++)
        {
            ChargeBean v;
            v = new ChargeBean();
            v.Read(reader);
            chargeBean.Add(v);
        }
        optionalSize = reader.readShort();
        if (optionalSize > 0) {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        int _chargeBeanLen = chargeBean.Count;
        writer.writeInt(_chargeBeanLen);
        for (int _chargeBeanIndex = 0; _chargeBeanIndex < _chargeBeanLen; _chargeBeanIndex++)
        {
           chargeBean[_chargeBeanIndex].Write(writer);
        }
        // Writes 0 instead of the block whenever the size is zero, the data is null or the lengths
        // differ, so Read never expects bytes that were not sent.
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize){
            writer.writeShort(0);
        }else{
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}
