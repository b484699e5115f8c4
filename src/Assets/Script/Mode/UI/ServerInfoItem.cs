/*
 * One row of a server list. setObj finds the name label and the "Bg" object, AddEventListener
 * makes Bg clickable, Refresh keeps the GameServerConfig it is given and shows its name, and a
 * click passes that stored config to CallBack. CallBack must be set by the owner before clicks
 * arrive.
 */
using UnityEngine;
using System;

public class ServerInfoItem : AItemBase
{
    public UILabel server_name;
    public GameServerConfig GameServer;
    public GameObject ctr;
    public Action<GameServerConfig> CallBack;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        server_name = UIUtility.GetComponent<UILabel>(Trans, "server_name");
        ctr = UIUtility.Control("Bg", m_gameobj);

    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(ctr, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(ctr);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        // Data that is not a GameServerConfig gives null here, and the label keeps its previous
        // text.
        GameServer = data as GameServerConfig;
        if (GameServer != null)
        {
            server_name.text = GameServer.serverName;
        }
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(ctr))
        {
            CallBack(GameServer);
        }
    }

}
