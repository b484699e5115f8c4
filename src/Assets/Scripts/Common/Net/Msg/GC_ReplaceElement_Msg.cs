/// <summary>
/// Carries a feedback int, one ElementInfo, one DefenseInfo (neither count-prefixed) and the
/// optional byte block. Read fills the two existing nested instances in place, in that order, and
/// Write emits them in the same order.
/// </summary>
public class GC_ReplaceElement_Msg
{
    public int feedback;
    public ElementInfo elementInfo = new ElementInfo();
    public DefenseInfo defenseInfoList = new DefenseInfo();
    public short optionalSize;
    public byte[] optionalData;
    
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        elementInfo.Read(reader);
        defenseInfoList.Read(reader);
        optionalSize = reader.readShort();
        if (optionalSize > 0) {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        elementInfo.Write(writer);
        defenseInfoList.Write(writer);
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize){
            writer.writeShort(0);
        }else{
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}
