/// <summary>
/// Reads and writes two ints, then the optional byte block. Its short length comes first, and the
/// bytes follow only when the length is positive.
/// </summary>
public class CG_Pve_Plan_Msg {
	public int type;
	public int id;
	public short optionalSize;
	public byte[] optionalData;

	public CG_Pve_Plan_Msg() {
	}

	public void Read(MsgReader reader) {
		type = reader.readInt();
		id = reader.readInt();
		optionalSize = reader.readShort();
		// No bytes are read for a size of zero or less.
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeInt(type);
		writer.writeInt(id);
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
