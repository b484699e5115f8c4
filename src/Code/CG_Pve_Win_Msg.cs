/*
 * Reads and writes three ints, an int-counted list of single bytes and the short-prefixed optional
 * block, always in that order.
 */
using System.Collections.Generic;

public class CG_Pve_Win_Msg {
	public int type;
	public int id;
	public int star;
	public List<byte> steps = new List<byte>();
	public short optionalSize;
	public byte[] optionalData;

	public CG_Pve_Win_Msg() {
	}

	public void Read(MsgReader reader) {
		type = reader.readInt();
		id = reader.readInt();
		star = reader.readInt();
		// Read appends to steps without clearing it, so a second Read on the same object keeps the
		// earlier entries. A count of zero or less adds none.
		int stepsLen = reader.readInt();
		for (int i = 0; i < stepsLen; i++) {
			steps.Add(reader.readByte());
		}
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeInt(type);
		writer.writeInt(id);
		writer.writeInt(star);
		int stepsLen = steps.Count;
		writer.writeInt(stepsLen);
		for (int i = 0; i < stepsLen; i++) {
			writer.writeByte(steps[i]);
		}
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
