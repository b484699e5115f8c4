/// <summary>
/// Reads and writes one string through readUTF/writeUTF, then the optional block of a short length
/// and that many bytes.
/// </summary>
public class CG_Sync_Newguide_Msg {
	public string step;
	public short optionalSize;
	public byte[] optionalData;

	public CG_Sync_Newguide_Msg() {
	}

	public void Read(MsgReader reader) {
		step = reader.readUTF();
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeUTF(step);
		// Mismatched or missing data is sent as length 0 with no bytes.
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
