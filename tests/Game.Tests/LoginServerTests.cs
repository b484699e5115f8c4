using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class LoginServerTests
{
	[Fact]
	public void RegisteredAccountEntersTheListedGameServerWhoseChannelAnswersAsThatPlayer()
	{
		int port;
		GameServer server = StartServer(out port);
		GCMessage.SocketCallbackFunc old;
		GCMessage.dicMessageMethod.TryGetValue(13019, out old);
		GC_Loading_Role_Msg role = null;
		GCMessage.dicMessageMethod[13019] = reader => { role = new GC_Loading_Role_Msg(); role.Read(reader); };
		try
		{
			LoginServerTest login = NewLogin();
			login.UpdateDownLoadServerUrl();
			StepUntil(() => login.ConfigGameServers != null);
			login.RegistAccountNormal("tester", "secret", "13000000000");
			StepUntil(() => !string.IsNullOrEmpty(login.userID));
			bool entered = false;
			login.EnterGameServer(true, () => entered = true);
			StepUntil(() => entered);
			RoleCGMessage.CG_Loading_Role("", "Tom", "1", false);
			StepUntil(() => role != null);

			Assert.Equal(port, login.CurGameServer.port);
			Assert.Equal(login.userID, role.uid.ToString());
			Assert.Equal("Tom", role.name);
		}
		finally
		{
			if (old == null) GCMessage.dicMessageMethod.Remove(13019); else GCMessage.dicMessageMethod[13019] = old;
			StopServer(server);
		}
	}

	[Fact]
	public void CenterAnnouncingAnotherVersionThanTheBuildsAsksForTheFix()
	{
		GameServer server = StartServer(out _);
		server.version = "9.9.9";
		try
		{
			LoginServerTest login = NewLogin();
			bool loaded = false;
			bool needFix = false;
			login.UpdateDownLoadServerUrl(() => loaded = true, null, () => needFix = true);
			StepUntil(() => loaded);

			Assert.NotEqual("9.9.9", MonoSingleton<BuildMgr>.Instance.GetVersion());
			Assert.True(needFix);
		}
		finally
		{
			StopServer(server);
		}
	}

	private static LoginServerTest NewLogin()
	{
		PlayerLoop.Reset();
		return new GameObject("LoginServerTest").AddComponent<LoginServerTest>();
	}

	// A stand-in server on a free port, which BuildMgr's GAME_SERVER setting points the center address at
	private static GameServer StartServer(out int port)
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		GameServer server = new GameServer();
		server.Start(port);
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port + "/");
		return server;
	}

	private static void StopServer(GameServer server)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		server.Stop();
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
