/// <summary>
/// Carries a feedback int, then one DefenseInfo (a single record with no count prefix, despite the
/// field's name), then the optional byte block. Read fills the existing DefenseInfo instance in
/// place, and Write mirrors Read's order.
/// </summary>
public class GC_OnekeyLayout_Msg
{
    public int feedback;
    public DefenseInfo defenseInfoList = new DefenseInfo();
    public short optionalSize;
    public byte[] optionalData;
    
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        defenseInfoList.Read(reader);
        optionalSize = reader.readShort();
        if (optionalSize > 0) {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        defenseInfoList.Write(writer);
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize){
            writer.writeShort(0);
        }else{
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}
