/// <summary>
/// Holds only a nested DefenseInfo and the optional trailer. The nested object encodes itself
/// first, then the short length and the bytes follow.
/// </summary>
public class CG_SaveModifyMapId_Msg {
	public DefenseInfo defenseInfoList = new DefenseInfo();
	public short optionalSize;
	public byte[] optionalData;

	public CG_SaveModifyMapId_Msg() {
	}

	public void Read(MsgReader reader) {
		defenseInfoList.Read(reader);
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			// Nothing is read here for a size of 0 or less.
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		defenseInfoList.Write(writer);
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
