/// <summary>
/// Reads and writes a single int count followed by the optional byte block.
/// </summary>
public class CG_Reward_LuckDrawCount_Msg {
	public int count;
	public short optionalSize;
	public byte[] optionalData;

	public CG_Reward_LuckDrawCount_Msg() {
	}

	public void Read(MsgReader reader) {
		count = reader.readInt();
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeInt(count);
		// Any inconsistency between optionalSize and optionalData is written as an empty trailer
		// of length 0.
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
