/*
 * Holds one activity-detail message and moves it to and from a MsgReader/MsgWriter stream. Read
 * and Write walk the same field order: six scalar fields, a count-prefixed ActivityItemBean list,
 * a count-prefixed ShowItemInfo list, then a short size followed by that many optional bytes. Any
 * change to the order must be made in both methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class GC_Show_ActivityDetail_Msg {
    public int feedback;
    public int activityId;
    public long startTime;
    public long endTime;
    public int curDay;
    public List<ActivityItemBean> activityItemBeanList = new List<ActivityItemBean>();
    public int globalRewardState;
    public List<ShowItemInfo> globalRewardList = new List<ShowItemInfo>();

    public short optionalSize;
    public byte[] optionalData;

    public GC_Show_ActivityDetail_Msg() {
        feedback = 0;
        activityId = 0;
        startTime = 0;
        endTime = 0;
        curDay = 0;
        globalRewardState = 0;
        optionalSize = 0;
        optionalData = null;
    }

    /// <summary>
    /// Adds to the lists without clearing them, so reading into an instance that already holds
    /// entries keeps the old ones.
    /// </summary>
    public void Read(MsgReader reader) {
        feedback=reader.readInt();
        activityId=reader.readInt();
        startTime=reader.readLong();
        endTime=reader.readLong();
        curDay=reader.readInt();
        globalRewardState=reader.readInt();
        // The count comes before the entries; a count of zero or below reads no entries.
        int len1 = reader.readInt();
        int i;
        for(i=0;i<len1;i++)
        {
            ActivityItemBean activityItemBean = new ActivityItemBean();
            activityItemBean.Read(reader);
            activityItemBeanList.Add(activityItemBean);
        }
        int len2 = reader.readInt();
        int j;
        for(j=0;j<len2;j++)
        {
            ShowItemInfo globalReward = new ShowItemInfo();
            globalReward.Read(reader);
            globalRewardList.Add(globalReward);
        }
        optionalSize = reader.readShort();
        // A size of zero or below reads no bytes and leaves optionalData null.
        if (optionalSize > 0)
        {
            optionalData = reader.readBytes(optionalSize);
        }
    }

    public void Write(MsgWriter writer) {
        writer.writeInt(this.feedback);
        writer.writeInt(this.activityId);
        writer.writeLong(this.startTime);
        writer.writeLong(this.endTime);
        writer.writeInt(this.curDay);
        writer.writeInt(this.globalRewardState);
        int len1=activityItemBeanList.Count;
        writer.writeInt(len1);
        int i;
        for(i=0;i<len1;i++)
        {
            activityItemBeanList[i].Write(writer);
        }
        int len2=globalRewardList.Count;
        writer.writeInt(len2);
        int j;
        for(j=0;j<len2;j++)
        {
            globalRewardList[j].Write(writer);
        }
        // Size 0 is written unless the array length equals optionalSize exactly; for example
        // optionalSize 4 with a 3-byte array writes 0 and no bytes, so Read never expects bytes
        // that were not written.
        if(optionalSize==0 || optionalData == null || optionalData.Length!=optionalSize)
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
