/// <summary>
/// Reads and writes an int type and a long id, then the short-prefixed optional byte block.
/// </summary>
public class CG_SearchOpponent_Msg {
	public int type;
	public long id;
	public short optionalSize;
	public byte[] optionalData;

	public CG_SearchOpponent_Msg() {
	}

	public void Read(MsgReader reader) {
		type = reader.readInt();
		id = reader.readLong();
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeInt(type);
		writer.writeLong(id);
		// A zero or negative size, null data or a length mismatch all produce a 0 length.
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
