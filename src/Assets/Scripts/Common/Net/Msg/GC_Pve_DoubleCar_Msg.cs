/// <summary>
/// Carries a feedback int, two further ints (mul and addGold) and the optional byte block. Read and
/// Write use the same field order, and Write drops the block to a single 0 when its size and data
/// disagree.
/// </summary>
public class GC_Pve_DoubleCar_Msg
{
    public int feedback;
    public int mul; // 表示加倍倍数
    public int addGold;
    public short optionalSize;
    public byte[] optionalData;
    
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        mul = reader.readInt();
        addGold = reader.readInt();
        optionalSize = reader.readShort();
        if (optionalSize > 0) {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        writer.writeInt(mul);
        writer.writeInt(addGold);
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize){
            writer.writeShort(0);
        }else{
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}
