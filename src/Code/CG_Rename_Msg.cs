/// <summary>
/// Reads and writes one string through readUTF/writeUTF, then the optional block of a short length
/// plus bytes.
/// </summary>
public class CG_Rename_Msg {
	public string name;
	public short optionalSize;
	public byte[] optionalData;

	public CG_Rename_Msg() {
	}

	public void Read(MsgReader reader) {
		name = reader.readUTF();
		optionalSize = reader.readShort();
		// A size of zero or less leaves optionalData as it was before this call.
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeUTF(name);
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
