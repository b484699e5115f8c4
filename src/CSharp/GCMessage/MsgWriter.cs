/*
 * Builds one packet: a 2-byte id and a 4-byte length placeholder, then big-endian fields in call
 * order. GetPacket fills in the length.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

//包: short id, int 长度, 包体 (大端)
public class MsgWriter
{
	private MemoryStream ms = new MemoryStream();

	public MsgWriter(int id)
	{
		writeShort(id);
		writeInt(0);
	}

	private void write(long value, int size)
	{
		// Bytes go most significant first, e.g. writeShort(0x0102) writes 01 then 02; bits above
		// the size are dropped.
		for (int shift = 8 * (size - 1); shift >= 0; shift -= 8)
		{
			ms.WriteByte((byte)(value >> shift));
		}
	}

	public void writeInt(int value)
	{
		write(value, 4);
	}

	public void writeLong(long value)
	{
		write(value, 8);
	}

	public void writeShort(int value)
	{
		write(value, 2);
	}

	public void writeByte(byte value)
	{
		ms.WriteByte(value);
	}

	public void writeBytes(byte[] value)
	{
		ms.Write(value, 0, value.Length);
	}

	public void writeUTF(string value)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(value);
		// The prefix is the UTF-8 byte count, not the character count.
		writeShort(bytes.Length);
		writeBytes(bytes);
	}

	//填好长度的包
	public byte[] GetPacket()
	{
		byte[] packet = ms.ToArray();
		// The length counts only the body after the 6-byte header, e.g. a 10-byte packet stores 4.
		BinaryPrimitives.WriteInt32BigEndian(new Span<byte>(packet, 2, 4), packet.Length - 6);
		return packet;
	}

	public void SendPackage(bool needWait)
	{
		NetService.instance.Send(GetPacket());
	}
}
