/// <summary>
/// Reads and writes one int and two longs, then a short-length-prefixed optional byte block, in the
/// same fixed order both ways.
/// </summary>
public class CG_LeaveMessage_Msg {
	public int leaveMessage;
	public long logId;
	public long targetId;
	public short optionalSize;
	public byte[] optionalData;

	public CG_LeaveMessage_Msg() {
	}

	public void Read(MsgReader reader) {
		leaveMessage = reader.readInt();
		logId = reader.readLong();
		targetId = reader.readLong();
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeInt(leaveMessage);
		writer.writeLong(logId);
		writer.writeLong(targetId);
		// Bytes go out only when the array length equals optionalSize. A mismatch, null data or
		// zero size writes length 0 instead.
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
