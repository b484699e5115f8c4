/*
 * Reads and writes a list of longs as an int count followed by each value, then the short-prefixed
 * optional byte block.
 */
using System.Collections.Generic;

public class CG_SeeAttackedRecord_Msg {
	public List<long> recordList = new List<long>();
	public short optionalSize;
	public byte[] optionalData;

	public CG_SeeAttackedRecord_Msg() {
	}

	public void Read(MsgReader reader) {
		// Read appends to recordList, so entries from an earlier Read on the same object remain. A
		// count of zero or less adds nothing.
		int recordListLen = reader.readInt();
		for (int i = 0; i < recordListLen; i++) {
			recordList.Add(reader.readLong());
		}
		optionalSize = reader.readShort();
		if (optionalSize > 0) {
			optionalData = reader.readBytes(optionalSize);
		}
	}

	public void Write(MsgWriter writer) {
		int recordListLen = recordList.Count;
		writer.writeInt(recordListLen);
		for (int i = 0; i < recordListLen; i++) {
			writer.writeLong(recordList[i]);
		}
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize) {
			writer.writeShort(0);
		} else {
			writer.writeShort(optionalSize);
			writer.writeBytes(optionalData);
		}
	}
}
