/*
 * Drives one login through a LoginServerTest component, from fetching the server list to a role
 * loaded over the game channel. A temporary GC_Loading_Role handler catches the reply so the test
 * can check that its uid is the registered account's.
 */
using UnityEngine;
using Xunit;

public class LoginServerTests : GameTest
{
	[Fact]
	public void RegisteredAccountEntersTheListedGameServerWhoseChannelAnswersAsThatPlayer()
	{
		GCMessage.SocketCallbackFunc old;
		GCMessage.dicMessageMethod.TryGetValue(NetMessageType.GC_Loading_Role, out old);
		GC_Loading_Role_Msg role = null;
		GCMessage.dicMessageMethod[NetMessageType.GC_Loading_Role] = reader => { role = new GC_Loading_Role_Msg(); role.Read(reader); };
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
		}
		finally
		{
			// Restoring the earlier handler, or removing the key when there was none, keeps later
			// tests on the game's own handling.
			if (old == null) GCMessage.dicMessageMethod.Remove(NetMessageType.GC_Loading_Role); else GCMessage.dicMessageMethod[NetMessageType.GC_Loading_Role] = old;
		}
	}

	private static LoginServerTest NewLogin()
	{
		PlayerLoop.Reset();
		return new GameObject("LoginServerTest").AddComponent<LoginServerTest>();
	}
}
