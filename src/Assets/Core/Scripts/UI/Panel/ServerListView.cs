/*
 * Shows the game servers from LoginServerTest's config as a grid and lets the player pick one.
 * Init binds the close button and grid once. The close-click binding is added when the panel opens
 * and removed when it hides. Refresh fills the grid and gives each item OnSelect as its callback.
 * Choosing a server stores it as current, shows its name on the title view and closes the panel.
 */
using Message;
using System;
using UnityEngine;
public class ServerListView : APanelBase
{
    // 注册引用
    public GameObject ButtonClose;
    public UIActionGridGroup<ServerInfoItem> Grid_ServerList;
    public UIScrollView ScrollView;

    public ServerListView()
    {
    }
    public static ServerListView Instance
    {
        get
        {
            return Singleton<ServerListView>.Instance;
        }
    }

    /// <summary>
    /// 每次这个UI打开时 只会执行一次
    /// </summary>
    public override void Init()
    {
        base.Init();
        // 绑定引用
        ButtonClose = UIUtility.Control("Button_Close", m_gameobj);
        Grid_ServerList = new UIActionGridGroup<ServerInfoItem>();
        Grid_ServerList.setObj(UIUtility.Control("Grid_Item", m_gameobj));
    }

    /// <summary>
    /// 每次这个UI打开时 都会执行一次
    /// </summary>
    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(ButtonClose, OnClick);
    }

    /// <summary>
    /// 每次这个UI隐藏时 都会执行一次 和addevent对应
    /// </summary>
    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(ButtonClose);
    }

    /// <summary>
    /// 刷新界面 只会执行一次
    /// </summary>
    public override void Refresh()
    {
        base.Refresh();
        // If no server config has been loaded yet, the grid refresh is skipped.
        if (LoginServerTest.Instance.ConfigGameServers != null)
        {
            Grid_ServerList.Refresh(LoginServerTest.Instance.ConfigGameServers, delegate (ServerInfoItem item, GameServerConfig info)
            {
                item.CallBack = new Action<GameServerConfig>(this.OnSelect);
            }, null);
        }

    }
    private void OnSelect(GameServerConfig info)
    {
        // The choice is stored on LoginServerTest, so it stays available after this panel closes.
        LoginServerTest.Instance.CurGameServer = info;
        // 更新界面
        TitleView.instance.Label_ServerName.text = info.serverName;
        CloseUI();
    }

    /// <summary>
    /// Only the close button is bound to this handler, so every click routed here closes the panel.
    /// </summary>
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        CloseUI();
    }
}
