/// <summary>
/// Reads and writes an int map value, then a nested DefenseInfo through its own Read and Write,
/// then the optional byte block.
/// </summary>
public class CG_SaveLayout_Msg {
	public int mapid;
	public DefenseInfo defenseInfoList = new DefenseInfo();
	public short optionalSize;
	public byte[] optionalData;

	public CG_SaveLayout_Msg() {
	}

	public void Read(MsgReader reader) {
		mapid = reader.readInt();
		// Placed between mapid and the trailer length to match the order Write uses.
		defenseInfoList.Read(reader);
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeInt(mapid);
		defenseInfoList.Write(writer);
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
