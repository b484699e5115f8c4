/// <summary>
/// Reads and writes one int followed by the short-prefixed optional byte block, in that order.
/// </summary>
public class CG_Pve_Info_Msg {
	public int type;
	public short optionalSize;
	public byte[] optionalData;

	public CG_Pve_Info_Msg() {
	}

	public void Read(MsgReader reader) {
		type = reader.readInt();
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeInt(type);
		// A negative optionalSize can never equal an array length, so it also yields a zero
		// length.
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
