/*
 * Reads and writes an activity item as two ints, a count-prefixed list of ShowItemInfo, then an
 * optional byte block with a short size.
 */
using System.Collections.Generic;

public class ActivityItemBean
{
	public int activityItemId;
	public int rewardState;
	/// <summary>
	/// Read appends to this list, so reading twice into one object doubles the entries.
	/// </summary>
	public List<ShowItemInfo> itemRewardList = new List<ShowItemInfo>();
	public short optionalSize = 0;
	public byte[] optionalData = null;

	public ActivityItemBean()
	{
	}

	//读取
	public void Read(MsgReader reader)
	{
		activityItemId = reader.readInt();
		rewardState = reader.readInt();
		int itemRewardListCount = reader.readInt();
		for (int i = 0; i < itemRewardListCount; i++)
		{
			ShowItemInfo itemRewardList_key = new ShowItemInfo();
			itemRewardList_key.Read(reader);
			itemRewardList.Add(itemRewardList_key);
		}

		optionalSize = reader.readShort();
		// A zero or negative size reads no bytes and leaves optionalData as it was.
		if (optionalSize > 0)
		{
		    optionalData = reader.readBytes(optionalSize);
		}
	}

	//写入
	public void Write(MsgWriter writer)
	{
		writer.writeInt(activityItemId);
		writer.writeInt(rewardState);
		// The count is written before the items so the reader knows how many ShowItemInfo records
		// follow.
		writer.writeInt(itemRewardList.Count);
		for (int i = 0; i < itemRewardList.Count; i++)
		{
			itemRewardList[i].Write(writer);
		}

		// A size that disagrees with the data, e.g. optionalSize 4 with 3 bytes, writes size 0 and
		// no bytes.
		if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize)
		{
		    writer.writeShort(0);
		}
		else
		{
		    writer.writeShort(optionalSize);
		    writer.writeBytes(optionalData);
		}
	}
}
