/// <summary>
/// Reads and writes a long, two ints and a nested DefenseInfo that encodes itself, then the
/// optional byte block.
/// </summary>
public class CG_ReplaceElement_Msg {
	public long elementId;
	public int code;
	public int type;
	public DefenseInfo defenseInfoList = new DefenseInfo();
	public short optionalSize;
	public byte[] optionalData;

	public CG_ReplaceElement_Msg() {
	}

	public void Read(MsgReader reader) {
		elementId = reader.readLong();
		code = reader.readInt();
		type = reader.readInt();
		// Reading the nested object here, between type and the trailer length, keeps Read aligned
		// with the order Write uses.
		defenseInfoList.Read(reader);
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeLong(elementId);
		writer.writeInt(code);
		writer.writeInt(type);
		defenseInfoList.Write(writer);
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
