/// <summary>
/// Reads and writes an int, two longs, two strings and another long, then the optional byte block.
/// Read and Write must keep this field order identical for a message to round-trip.
/// </summary>
public class CG_Report_Msg {
	public int code;
	public long reportedUid;
	public long beReportedUid;
	public string reportedType;
	public string report;
	public long logId;
	public short optionalSize;
	public byte[] optionalData;

	public CG_Report_Msg() {
	}

	public void Read(MsgReader reader) {
		code = reader.readInt();
		reportedUid = reader.readLong();
		beReportedUid = reader.readLong();
		reportedType = reader.readUTF();
		report = reader.readUTF();
		logId = reader.readLong();
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeInt(code);
		writer.writeLong(reportedUid);
		writer.writeLong(beReportedUid);
		writer.writeUTF(reportedType);
		writer.writeUTF(report);
		writer.writeLong(logId);
		// Example: optionalSize 5 with a 5-byte array writes 5, then the bytes. With null data it
		// writes 0 alone.
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
