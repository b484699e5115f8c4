using System;
using System.Threading;
using UnityEngine;
using Xunit;

public class WireFormatTests
{
	[Fact]
	public void GcMessageWrittenAndDispatchedReadsBackTheSameFields()
	{
		GC_GetOtherDefenseRecordSolution_Msg sent = new GC_GetOtherDefenseRecordSolution_Msg();
		sent.feedback = -3;
		sent.aidkitPos = "3,4";
		sent.attackUid = 1234567890123L;
		sent.attackUname = "喵星人";
		sent.attackPic = sent.defendName = sent.defendPic = "";
		sent.battleTime = long.MinValue;
		sent.crackList.Add(7);
		sent.battleLayoutInfoList.Add(new BattleLayoutInfo { code = 101, lv = 2, skin = 601, x = 5, y = 6, orientation = 1, isVision = 1 });
		sent.optionalSize = 2;
		sent.optionalData = new byte[] { 9, 8 };
		GC_GetOtherDefenseRecordSolution_Msg got = null;
		WithHandler(13106, reader => { got = new GC_GetOtherDefenseRecordSolution_Msg(); got.Read(reader); }, () =>
		{
			MsgWriter writer = new MsgWriter(13106);
			sent.Write(writer);
			NetService.Dispatch(writer.GetPacket());
		});

		Assert.Equal(-3, got.feedback);
		Assert.Equal("3,4", got.aidkitPos);
		Assert.Equal(1234567890123L, got.attackUid);
		Assert.Equal("喵星人", got.attackUname);
		Assert.Equal(long.MinValue, got.battleTime);
		Assert.Equal(new[] { 7 }, got.crackList);
		BattleLayoutInfo layout = Assert.Single(got.battleLayoutInfoList);
		Assert.Equal((101, 2, 601, 5, 6, 1, 1), (layout.code, layout.lv, layout.skin, layout.x, layout.y, layout.orientation, layout.isVision));
		Assert.Equal(new byte[] { 9, 8 }, got.optionalData);
	}

	[Fact]
	public void WriteUtfIsLengthThenUtf8AndReadsBack()
	{
		MsgWriter writer = new MsgWriter(1);
		writer.writeUTF("猫ä");
		byte[] packet = writer.GetPacket();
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
		server.handlers[13018] = (reader, replies) => { CG_Loading_Role_Msg msg = new CG_Loading_Role_Msg(); msg.Read(reader); got = msg; };
		try
		{
			RoleCGMessage.CG_Loading_Role("head_3", "小猫", "cn", false);
			StepUntil(() => got != null);
		}
		finally
		{
			server.Stop();
		}

		Assert.Equal(("head_3", "小猫", "cn"), (got.image, got.name, got.area));
	}

	[Fact]
	public void HeartbeatComesBackAsHeartbeatAndSystemTimeToTheirHandlers()
	{
		GameServer server = GameTest.StartChannel();
		GC_Heartbeat_Msg heartbeat = null;
		GC_System_Time_Msg time = null;
		long before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		try
		{
			WithHandler(13091, reader => { heartbeat = new GC_Heartbeat_Msg(); heartbeat.Read(reader); }, () =>
				WithHandler(13001, reader => { time = new GC_System_Time_Msg(); time.Read(reader); }, () =>
				{
					CommonCGMessage.CG_Heartbeat(false);
					StepUntil(() => time != null);
				}));
		}
		finally
		{
			server.Stop();
		}

		Assert.Equal(0, heartbeat.feedback);
		Assert.InRange(time.time, before, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
	}


	private static void WithHandler(int id, GCMessage.SocketCallbackFunc handler, Action body)
	{
		GCMessage.SocketCallbackFunc old;
		GCMessage.dicMessageMethod.TryGetValue(id, out old);
		GCMessage.dicMessageMethod[id] = handler;
		try
		{
			body();
		}
		finally
		{
			if (old == null) GCMessage.dicMessageMethod.Remove(id); else GCMessage.dicMessageMethod[id] = old;
		}
	}

	private static void StepUntil(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			PlayerLoop.Step(0.02f);
			Thread.Sleep(10);
		}
	}
}
