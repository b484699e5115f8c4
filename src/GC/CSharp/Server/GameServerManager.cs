/*
 * Two plain data holders: one server's id, address, port, state and HTTPS settings, and a
 * previously logged-in server paired with level, head icon and name.
 */
using UnityEngine;

/// <summary>
/// 服务器服务
/// </summary>

public class GameServerVO
{
	public int serverID;
	public string serverName;
	public string url;
	public string port;
	public int serverState;
	public int serverWorking;
	public int showServerID;
	public int linkServerId;

	public int isHttps;
	public string httpsServerAddress;
}

public class GameServerEverLogedVO
{
	public GameServerVO serverVOInfo = null;
	public int level;
	public int headIcon;
	public string name;
}
