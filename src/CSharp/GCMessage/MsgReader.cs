/*
 * Reads big-endian values from a copy of a received buffer, moving a private position forward
 * after each read.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

//大端读取
public class MsgReader
{
	public MemoryStream ms = new MemoryStream();
	private int pos = 0;

	public MsgReader(byte[] buff)
	{
		ms.Write(buff, 0, buff.Length);
	}

	public void ClearStream()
	{
		ms.SetLength(0);
		pos = 0;
	}

	private ReadOnlySpan<byte> Next(int count)
	{
		// Reading past the written length throws ArgumentOutOfRangeException before pos moves.
		ReadOnlySpan<byte> span = new ReadOnlySpan<byte>(ms.GetBuffer(), 0, (int)ms.Length).Slice(pos, count);
		pos += count;
		return span;
	}

	public int readInt()
	{
		return BinaryPrimitives.ReadInt32BigEndian(Next(4));
	}

	public long readLong()
	{
		return BinaryPrimitives.ReadInt64BigEndian(Next(8));
	}

	public short readShort()
	{
		return BinaryPrimitives.ReadInt16BigEndian(Next(2));
	}

	public byte readByte()
	{
		return Next(1)[0];
	}

	public byte[] readBytes(int count)
	{
		return Next(count).ToArray();
	}

	public string readUTF()
	{
		// The length prefix is taken as unsigned 16-bit, so 0xFFFF means 65535 bytes, not -1.
		return Encoding.UTF8.GetString(Next((ushort)readShort()));
	}
}
