/// <summary>
/// Reads and writes one int code followed by the short-prefixed optional byte block.
/// </summary>
public class CG_SaveLongPress_Msg {
	public int code;
	public short optionalSize;
	public byte[] optionalData;

	public CG_SaveLongPress_Msg() {
	}

	public void Read(MsgReader reader) {
		code = reader.readInt();
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeInt(code);
		// Example: optionalSize 2 with a 2-byte array writes 2 and both bytes. Any other pairing
		// writes 0.
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
