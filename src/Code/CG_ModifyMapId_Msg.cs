/// <summary>
/// Carries only the optional trailer: a short length and, when that length is positive, that many
/// bytes.
/// </summary>
public class CG_ModifyMapId_Msg {
	public short optionalSize;
	public byte[] optionalData;

	public CG_ModifyMapId_Msg() {
	}

	public void Read(MsgReader reader) {
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		// Example: optionalSize 3 with a 4-byte array writes just a 0 length.
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
