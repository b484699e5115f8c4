/// <summary>
/// Carries a feedback int, a UTF string name, a renameCount int and the optional byte block. Read
/// and Write share this order, and Write replaces a block whose size and data disagree with a
/// single 0.
/// </summary>
public class GC_Rename_Msg
{
    public int feedback;
    public string name;
    public int renameCount;
    public short optionalSize;
    public byte[] optionalData;
    
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        name = reader.readUTF();
        renameCount = reader.readInt();
        optionalSize = reader.readShort();
        if (optionalSize > 0) {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        writer.writeUTF(name);
        writer.writeInt(renameCount);
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize){
            writer.writeShort(0);
        }else{
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}
