/*
 * Serializable record of one game server's id, name, address, port, group and status flags, with
 * no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class GameServerConfig
{
    public int ID;
	public string serverName;
	public string ip;
	public int port;
    public int platform;
    public int status;
	public string groupName;
    public string serverDate;
    public bool isNewServer;
    public int isHotServer;
    public int isReCommend;
}
