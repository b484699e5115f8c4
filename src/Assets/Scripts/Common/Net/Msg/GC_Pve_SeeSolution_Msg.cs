/*
 * Decodes and encodes a count-prefixed int list stepList, then a feedback int, then the optional
 * byte block. Unlike the sibling messages, the list comes before feedback, and Read and Write both
 * keep that order.
 */
using System.Collections.Generic;

public class GC_Pve_SeeSolution_Msg
{
    public List<int> stepList = new List<int>();
    public int feedback;
    public short optionalSize;
    public byte[] optionalData;
    
    public void Read(MsgReader reader)
    {
        int _stepListLen = reader.readInt();
        for (int _stepListIndex = 0; _stepListIndex < _stepListLen; _stepListIndex++)
        {
            int v;
            v = reader.readInt();
            stepList.Add(v);
        }
        // feedback sits after the last step, so its position depends on the step count read above.
        feedback = reader.readInt();
        optionalSize = reader.readShort();
        if (optionalSize > 0) {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        int _stepListLen = stepList.Count;
        writer.writeInt(_stepListLen);
        for (int _stepListIndex = 0; _stepListIndex < _stepListLen; _stepListIndex++)
        {
           writer.writeInt(stepList[_stepListIndex]);
        }
        writer.writeInt(feedback);
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize){
            writer.writeShort(0);
        }else{
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}
