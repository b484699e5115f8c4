/// <summary>
/// Reads and writes two ints, month then day, followed by the short-prefixed optional byte block.
/// </summary>
public class CG_Reward_DaySignInActivity_Msg {
	public int month;
	public int day;
	public short optionalSize;
	public byte[] optionalData;

	public CG_Reward_DaySignInActivity_Msg() {
	}

	public void Read(MsgReader reader) {
		month = reader.readInt();
		day = reader.readInt();
		optionalSize = reader.readShort();
		// Only a positive size reads bytes. For zero or negative, nothing further is consumed.
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeInt(month);
		writer.writeInt(day);
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
