/*
 * Decodes and encodes a message made of a feedback int, a count-prefixed list of OpenFunctionBean
 * records and an optional trailing byte block, using MsgReader and MsgWriter. Read and Write walk
 * the fields in the same order with no tags. Any change to one must be mirrored in the other, or
 * every later field is misread.
 */
using System.Collections.Generic;

public class GC_Load_OpenFunction_Msg
{
    public int feedback;
    /// <summary>
    /// Read appends to this list and never clears it, so reading twice into one instance keeps the
    /// entries from the first read.
    /// </summary>
    public List<OpenFunctionBean> openFunctionList = new List<OpenFunctionBean>();
    public short optionalSize;
    public byte[] optionalData;
    
    public void Read(MsgReader reader)
    {
        feedback = reader.readInt();
        int _openFunctionListLen = reader.readInt();
        for (int _openFunctionListIndex = 0; _openFunctionListIndex < _openFunctionListLen; _openFunctionListIndex++)
        {
            OpenFunctionBean v;
            v = new OpenFunctionBean();
            v.Read(reader);
            openFunctionList.Add(v);
        }
        optionalSize = reader.readShort();
        if (optionalSize > 0) {
            optionalData = reader.readBytes(optionalSize);
        }
    }
    public void Write(MsgWriter writer)
    {
        writer.writeInt(feedback);
        int _openFunctionListLen = openFunctionList.Count;
        writer.writeInt(_openFunctionListLen);
        for (int _openFunctionListIndex = 0; _openFunctionListIndex < _openFunctionListLen; _openFunctionListIndex++)
        {
           openFunctionList[_openFunctionListIndex].Write(writer);
        }
        // The block is sent only when its size is nonzero and matches the array; otherwise a lone
        // 0 goes out, which Read takes as no block.
        if (optionalSize == 0 || optionalData == null || optionalData.Length != optionalSize){
            writer.writeShort(0);
        }else{
            writer.writeShort(optionalSize);
            writer.writeBytes(optionalData);
        }
    }
}
