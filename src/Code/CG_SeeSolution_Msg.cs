/// <summary>
/// Reads and writes one long followed by the short-prefixed optional byte block.
/// </summary>
public class CG_SeeSolution_Msg {
	public long logId;
	public short optionalSize;
	public byte[] optionalData;

	public CG_SeeSolution_Msg() {
	}

	public void Read(MsgReader reader) {
		logId = reader.readLong();
		optionalSize = reader.readShort();
		// Zero or negative sizes read no bytes and leave optionalData unchanged.
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeLong(logId);
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
