/// <summary>
/// Reads and writes three strings through readUTF/writeUTF, then a short-prefixed optional byte
/// block, in the same order both ways.
/// </summary>
public class CG_Loading_Role_Msg {
	public string image;
	public string name;
	public string area;
	public short optionalSize;
	public byte[] optionalData;

	public CG_Loading_Role_Msg() {
	}

	public void Read(MsgReader reader) {
		image = reader.readUTF();
		name = reader.readUTF();
		area = reader.readUTF();
		optionalSize = reader.readShort();
		// A zero or negative size reads nothing and leaves optionalData as it was before this
		// Read.
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeUTF(image);
		writer.writeUTF(name);
		writer.writeUTF(area);
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
