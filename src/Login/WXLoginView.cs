/*
 * Login panel that maps each login button to a ReLoginType and switches between two states:
 * showing the login choices, or showing a logging-in tip. A click starts the matching LoginBase
 * subclass. A successful reply sets waitUser, and Update then polls LoginServerTest for a user id
 * and closes the panel once one arrives. OtherLogin and TestLogin reuse the same two states while
 * entering the game server or refreshing server data, and return to the choices on failure.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 登录界面
/// </summary>
public class WXLoginView : APanelBase
{
    public static WXLoginView Instance
    {
        get { return Singleton<WXLoginView>.Instance; }
    }

    GameObject Button_Server;
    UILabel Label_ServerName;
    UILabel label_tips;
    /// <summary>
    /// Each login button maps to the login type it starts. OnClick and RefreshContent both look
    /// buttons up here, so a new login method needs an entry in Init.
    /// </summary>
    Dictionary<GameObject, ReLoginType> loginButtons = new Dictionary<GameObject, ReLoginType>();
    /// <summary>
    /// True while a request is in flight; OnClick ignores every click then, and the tip label shows
    /// the in-progress text.
    /// </summary>
    bool logging;
    /// <summary>
    /// Set when SendToLogin reports success; Update then waits for the user id before closing.
    /// </summary>
    bool waitUser;

    public override void Init()
    {
        base.Init();
        Button_Server = Control("Button_Server");
        Label_ServerName = GetComponent<UILabel>("Label_ServerName");
        label_tips = GetComponent<UILabel>("label_tips");
        loginButtons[Control("Button_UUID")] = ReLoginType.UUID;
        loginButtons[Control("Button_PCLogin")] = ReLoginType.PCLogin;
        loginButtons[Control("Button_MPhone")] = ReLoginType.MPhone;
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Server, OnClick);
        foreach (GameObject button in loginButtons.Keys)
        {
            UIUtility.BindClickEvent(button, OnClick);
        }
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Server);
        foreach (GameObject button in loginButtons.Keys)
        {
            UIUtility.RemoveClickEvent(button);
        }
    }

    public override void Refresh()
    {
        base.Refresh();
        RefreshServerName();
    }

    //显示登录选项(true)或登录中(false)
    public void RefreshContent(bool showLogin)
    {
        logging = !showLogin;
        //回到登录选项时没有进行中的登录(账号登录的错误不再当作游客)
        if (showLogin)
        {
            ReLoginMgr.LoginType = ReLoginType.None;
        }
        // A button is shown only if its type is in config entry 1's LonginList; entry 1 must exist
        // in id_taskDic or the indexer throws.
        List<ReLoginType> offered = ConfigServerInfo.id_taskDic[1].LonginList;
        foreach (KeyValuePair<GameObject, ReLoginType> pair in loginButtons)
        {
            pair.Key.SetActive(showLogin && offered.Contains(pair.Value));
        }
        // The server choice button appears only with the login options and only when the test UI
        // flag is on.
        Button_Server.SetActive(showLogin && BuildMgr.Instance.IsShowTestUI);
        RefreshLabel();
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref label_tips, StrUtil.GetText(logging ? "正在登录..." : "请选择登录方式"));
    }

    public void RefreshServerName()
    {
        UIUtility.Safe_NGUI(ref Label_ServerName, BuildMgr.Instance.GetNameByType(BuildType.None));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick() || logging)
        {
            return;
        }
        if (obj.Equals(Button_Server))
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ServerSelectView);
        }
        else if (loginButtons.ContainsKey(obj))
        {
            Login(loginButtons[obj]);
        }
    }

    void Login(ReLoginType type)
    {
        ReLoginMgr.LoginType = type;
        // Clearing the id first keeps Update from closing on an id left by an earlier login.
        LoginServerTest.Instance.userID = string.Empty;
        RefreshContent(false);
        // UUID and MPhone get their own classes; every other type, PCLogin included, uses PCLogin.
        LoginBase login = type == ReLoginType.UUID ? new UULogin() : type == ReLoginType.MPhone ? (LoginBase)new PhoneLogin() : new PCLogin();
        login.SendToLogin(state =>
        {
            // Any state other than Succeed brings back the options. Success leaves the panel in
            // the logging state until Update sees a user id.
            waitUser = state == CheckState.Succeed;
            if (!waitUser)
            {
                RefreshContent(true);
            }
        });
    }

    //登录服确认用户后,标题界面显示服务器列表和开始
    public override void Update()
    {
        base.Update();
        // This is polled each frame because the user id arrives apart from the SendToLogin
        // callback. waitUser is cleared before CloseUI so the close runs once.
        if (waitUser && !string.IsNullOrEmpty(LoginServerTest.Instance.userID))
        {
            waitUser = false;
            CloseUI();
        }
    }

    //进入游戏服,加载玩家数据
    public void OtherLogin()
    {
        RefreshContent(false);
        // On failure the server's reason is shown and the options come back; on success
        // OnEnterGame runs.
        LoginServerTest.Instance.EnterGameServer(LoginServerTest.isFirstLogin, OnEnterGame, (code, why) =>
        {
            DebugManager.AlertMsg(why);
            RefreshContent(true);
        });
    }

    void OnEnterGame()
    {
        GameManager.instance.StartHeart();
        // The calls run in sequence: start the heartbeat, load the role with head url, nickname
        // and country code, then request all activities, then preload the TitleToHome panel.
        Singleton<NetMsgControl>.Instance.RequestLoadingRole(Singleton<ReLoginMgr>.Instance.GetHeadUrl(), Singleton<ReLoginMgr>.Instance.GetNickName(),
            IPConnector.GetInstance().CurCountryCode, () => Singleton<NetMsgControl>.Instance.RequestAllActive(() =>
            MonoSingleton<PreLoadMgr>.Instance.PreLoadPanel(Singleton<GuideModel>.Instance.TitleToHome)));
    }

    //换服后重新获取中心数据
    public void TestLogin()
    {
        RefreshContent(false);
        //新服没应答时不再用旧服的地址
        LoginServerTest.loginServerInfo = string.Empty;
        // The success and failure callbacks both return to the login options.
        LoginServerTest.Instance.UpdateDownLoadServerUrl(() => RefreshContent(true), () => RefreshContent(true));
    }
}
