/// <summary>
/// Reads and writes one long key followed by the short-prefixed optional byte block.
/// </summary>
public class CG_Receive_Annex_Msg {
	public long key;
	public short optionalSize;
	public byte[] optionalData;

	public CG_Receive_Annex_Msg() {
	}

	public void Read(MsgReader reader) {
		key = reader.readLong();
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeLong(key);
		// Null data, zero size or a length mismatch all send length 0, so the reader sees no
		// trailer.
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
