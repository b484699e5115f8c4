using Xunit;

public class WireFormatTests
{
	// The bytes as the server reads them (big-endian, writeUTF's two-byte length): the game and the stand-in share
	// MsgWriter and MsgReader, so no job would show another order
	[Fact]
	public void WriteUtfIsLengthThenUtf8AndReadsBack()
	{
		MsgWriter writer = new MsgWriter(1);
		writer.writeUTF("猫ä");
		byte[] packet = writer.GetPacket();
		// Id 1, then length 7 for what follows: 2 bytes of UTF length 5, plus 猫 in 3 bytes and ä
		// in 2.
		Assert.Equal(new byte[] { 0, 1, 0, 0, 0, 7, 0, 5, 0xE7, 0x8C, 0xAB, 0xC3, 0xA4 }, packet);

		MsgReader reader = new MsgReader(packet);
		Assert.Equal(1, reader.readShort());
		Assert.Equal(7, reader.readInt());
		Assert.Equal("猫ä", reader.readUTF());
	}

	[Fact]
	public void CgHelperWritesItsIdAndFieldsInTheOrderTheCgMsgReads()
	{
		GameServer server = GameTest.StartChannel();
		CG_Loading_Role_Msg got = null;
		// The handler parses with the CG message's own Read, so the test checks that both sides
		// use the same field order.
		server.handlers[NetMessageType.CG_Loading_Role] = (reader, replies) => { CG_Loading_Role_Msg msg = new CG_Loading_Role_Msg(); msg.Read(reader); got = msg; };
		try
		{
			RoleCGMessage.CG_Loading_Role("head_3", "小猫", "cn", false);
			GameTest.StepUntil(() => got != null);
		}
		finally
		{
			// Stopped in finally so the channel closes even if the wait fails.
			server.Stop();
		}

		Assert.Equal(("head_3", "小猫", "cn"), (got.image, got.name, got.area));
	}
}
