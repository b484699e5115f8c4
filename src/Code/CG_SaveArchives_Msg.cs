/*
 * Reads and writes a long, three ints, an int-counted list of ints and the short-prefixed optional
 * block in one fixed order. The list is sent as its count, then each value.
 */
using System.Collections.Generic;

public class CG_SaveArchives_Msg {
	public long uid;
	public int attackLeftLife;
	public int attackExtraStone;
	public int eatBloodBag;
	public List<int> steps = new List<int>();
	public short optionalSize;
	public byte[] optionalData;

	public CG_SaveArchives_Msg() {
	}

	public void Read(MsgReader reader) {
		uid = reader.readLong();
		attackLeftLife = reader.readInt();
		attackExtraStone = reader.readInt();
		eatBloodBag = reader.readInt();
		int stepsLen = reader.readInt();
		// Entries are appended, not replaced, so reusing an object for Read adds to any steps
		// already present. A count of 0 or less adds nothing.
		for (int i = 0; i < stepsLen; i++) {
			steps.Add(reader.readInt());
		}
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		writer.writeLong(uid);
		writer.writeInt(attackLeftLife);
		writer.writeInt(attackExtraStone);
		writer.writeInt(eatBloodBag);
		int stepsLen = steps.Count;
		writer.writeInt(stepsLen);
		for (int i = 0; i < stepsLen; i++) {
			writer.writeInt(steps[i]);
		}
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
