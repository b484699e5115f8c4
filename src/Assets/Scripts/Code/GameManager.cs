/*
 * Boots the client, then runs the heartbeat, the back key and the beginner guide. Awake builds the
 * NGUI root, cameras, guide overlay and manager objects, and Start loads tables, registers network
 * observers, chains the preloads and shows login. Update polls the heartbeat, which StartHeart
 * arms and StopValue disarms. The guide code reads GuideModel.curStep, loads that step's mode or
 * view, then binds one trigger whose firing invokes a ConfigGuideFunc method by name through
 * reflection. DoNextGuide moves to the next entry and reloads.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using UnityEngine;

/// <summary>
/// 启动:创建UI根节点和各管理器,加载配置,显示登录;心跳、返回键和新手引导
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager instance;
    /// <summary>
    /// Used as UIRoot.manualHeight in Awake.
    /// </summary>
    public static int RootHeight = 720;
    public static bool IsIPX;

    public bool IsIOS;
    public bool IsConnect;
    public bool BeginHeart;
    public bool showSystemMsg;
    public bool showGuide = true;

    public int guideIndex;
    public bool guideChangingFlag;
    public bool guideShutDownFlag;
    public ConfigDataGuideInfo curGuideInfo;
    public GameObject curDragArrow;

    //超过该时间无心跳或请求回包则断线
    const float ReplyWait = 15f;
    /// <summary>
    /// Seconds between heartbeat requests; SetHeartTime replaces it.
    /// </summary>
    float heartTime = GlobalDefine.HEART_BEAT_CD;
    /// <summary>
    /// Realtime at which the next heartbeat is sent.
    /// </summary>
    float nextHeart;
    /// <summary>
    /// Realtime of the last heartbeat reply, or of StartHeart.
    /// </summary>
    float lastReply;
    /// <summary>
    /// Realtime since which a reply has been awaited, or -1 while nothing is awaited.
    /// </summary>
    float waitSince = -1f;

    ConfigGuideFunc guideFunc;
    GameObject guideTips;
    GameObject guideArrow;
    UILabel guideLabel;
    /// <summary>
    /// boundBtn and boundClick keep the button taken over by a click trigger and its original
    /// handler, so that ResetDisableBtn can restore it.
    /// </summary>
    GameObject boundBtn;
    UIEventListener.VoidDelegate boundClick;
    /// <summary>
    /// Guard whose callbacks the current step set; ClearGuideEvents clears them.
    /// </summary>
    Gard boundGard;
    /// <summary>
    /// Clicked object handed to a guide method that takes a GameObject.
    /// </summary>
    GameObject guideTarget;
    /// <summary>
    /// Step that guideIndex belongs to. It is compared with GuideModel.curStep to tell a new step
    /// from the same one.
    /// </summary>
    int guideStep;

    //登录后续上的引导 -> 先播放其第一步的部分(8、9点击守卫,11进攻按钮),或进入的部分(12-14的战斗已不在)
    static readonly Dictionary<int, int> resumeFrom = new Dictionary<int, int> { { 8, 7 }, { 9, 7 }, { 11, 10 }, { 12, 15 }, { 13, 15 }, { 14, 15 } };

    void Awake()
    {
        instance = this;
        // guideFunc sits on this object, so CallGuideFunc can invoke its methods and
        // ClearGuideEvents can cancel its invokes.
        guideFunc = gameObject.AddComponent<ConfigGuideFunc>();

        GameObject root = new GameObject("UI Root");
        root.AddComponent<UIRoot>().manualHeight = RootHeight;
        GameObject uiCamera = new GameObject("Camera");
        uiCamera.transform.SetParent(root.transform);
        uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<UICamera>();
        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        //俯视地图
        mainCamera.transform.position = new Vector3(0f, 20f, 0f);
        mainCamera.transform.eulerAngles = new Vector3(90f, 0f, 0f);

        NGUITools.AddChild(root, Resources.Load<GameObject>("Prefabs/UI/Alert"));
        new GameObject("DebugManager").AddComponent<DebugManager>();
        // The overlay's children are looked up once here, and the overlay stays hidden until
        // PlayGuide shows it.
        guideTips = NGUITools.AddChild(root, Resources.Load<GameObject>("Prefabs/UI/GuideTips"));
        guideLabel = guideTips.transform.Find("TopTipLabel").GetComponent<UILabel>();
        guideArrow = guideTips.transform.Find("GuideArrow").gameObject;
        curDragArrow = guideTips.transform.Find("DragArrow").gameObject;
        guideTips.SetActive(false);

        //HTTP请求地址
        new GameObject("DataManager").AddComponent<DataManager>().url = BuildMgr.Instance.GetIpByType().TrimEnd('/');
        GameObject views = new GameObject("ViewManager");
        views.transform.SetParent(root.transform);
        views.AddComponent<ViewManager>().dialogWindowPrefab = Resources.Load<GameObject>("Prefabs/UI/DialogWindow");
        new GameObject("LoginServerTest").AddComponent<LoginServerTest>();
        new GameObject("EffectManager").AddComponent<EffectManager>();
        GameObject tags = new GameObject("UITagManager");
        tags.transform.SetParent(root.transform);
        tags.AddComponent<UITagManager>();
        new GameObject("GamePool").AddComponent<GamePool>();
        new GameObject("PreLoadMgr").AddComponent<PreLoadMgr>();
        new GameObject("ScreenCapture").AddComponent<ScreenCapture>();
        // Reading SoundsManager.instance runs its getter during startup; GC.KeepAlive only
        // consumes the value.
        GC.KeepAlive(SoundsManager.instance);
    }

    void Start()
    {
        ConfigDataBase.LoadAll();
        Singleton<TCommonErrorManager>.Instance.GetAllItem();
        Singleton<TCommonConstantHorizManager>.Instance.GetAllItem();
        GCMessage[] handlers =
        {
            new RoleGCMessage(), new CommonGCMessage(), new ActivityGCMessage(), new AchievetaskGCMessage(), new CdkGCMessage(),
            new ChargeGCMessage(), new ChatGCMessage(), new DailytaskGCMessage(), new EmailGCMessage(), new GayfriendGCMessage(),
            new GuildGCMessage(), new NewguideGCMessage(), new OffonGCMessage(), new AamacrosGCMessage()
        };
        foreach (GCMessage handler in handlers)
        {
            handler.GetObservers();
        }
        NetMsgControl.InitNetMsg();
        NetMsgControl.InitMsg();
        GC.KeepAlive(Singleton<UIMgr>.Instance);
        Singleton<GuideModel>.Instance.Init();
        // The three preloads run one after another, each started from the previous one's callback.
        PreLoadMgr loader = MonoSingleton<PreLoadMgr>.Instance;
        //PreLoadPanel预显示的界面此时还没有数据
        loader.PreLoadUI(() => loader.PreLoadEntity(() => loader.PreLoadSkin(null)));
        // Login is shown right away without waiting. OnServerData or OnNeedFix arrive later
        // through the callbacks.
        LoginServerTest.Instance.UpdateDownLoadServerUrl(OnServerData, null, OnNeedFix);
        ShowLogin();
    }

    //标题界面和登录界面
    void ShowLogin()
    {
        ViewManager.instance.ShowView(ViewType.TitleView);
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.WXLoginView, p => WXLoginView.Instance.RefreshContent(true), null, true, false);
    }

    void OnServerData()
    {
        LoginServerTest.Instance.DownloadServerNotice(notice =>
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NoticeView, p => NoticeView.Instance.RefreshContent(notice), null, false);
        });
    }

    //版本不同:下载打开更新地址,取消退出
    void OnNeedFix()
    {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HotFixTipView, p => HotFixTipView.Instance.RefreshContent(string.Empty,
            () => Application.OpenURL(LoginServerTest.Instance.UpdateFixUrl), Application.Quit), null, false);
    }

    void Update()
    {
        // UIMgr is ticked from here every frame.
        Singleton<UIMgr>.Instance.Update();
        float now = Time.realtimeSinceStartup;
        if (BeginHeart)
        {
            // There are two timeouts of ReplyWait each. With lastReply at 100, the link drops
            // after 115 even while heartbeats keep going out, and a wait begun at 200 drops it
            // after 215.
            if (now - lastReply > ReplyWait || waitSince >= 0f && now - waitSince > ReplyWait)
            {
                // StopValue clears BeginHeart, so the disconnect view is raised only once.
                StopValue();
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.DisConnectView, null, null, false);
            }
            else if (now >= nextHeart)
            {
                // Scheduling from now rather than from the old nextHeart means a long frame does
                // not cause a burst of requests.
                nextHeart = now + heartTime;
                // Only a reply moves lastReply forward.
                Singleton<NetMsgControl>.Instance.RequestHeart(() => lastReply = Time.realtimeSinceStartup, null, false);
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape) && ModeManager.instant.currentMode != null && !QuitView.Instance.IsOpen)
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.QuitView, null, null, false);
        }
    }

    //进入游戏服,开始心跳
    public void StartHeart()
    {
        IsConnect = BeginHeart = true;
        lastReply = Time.realtimeSinceStartup;
        // The first heartbeat goes out heartTime after connecting.
        nextHeart = lastReply + heartTime;
        waitSince = -1f;
    }

    public void SetHeartTime(int seconds)
    {
        heartTime = seconds;
        // A shorter interval takes effect at once, while a longer one waits for the beat already
        // scheduled. At time 100 with nextHeart 108, SetHeartTime(5) gives 105, but
        // SetHeartTime(20) keeps 108.
        nextHeart = Math.Min(nextHeart, Time.realtimeSinceStartup + seconds);
    }

    //等待回包的请求发出(true)或收到回包(false)
    public void SetConnectState(bool waiting)
    {
        // A new request made while already waiting keeps the earlier start, so the timeout counts
        // from the oldest wait.
        if (!waiting || waitSince < 0f)
        {
            // On a reply the timer restarts from now if NetMsgControl.MsgTypeTempDict still holds
            // entries; otherwise waiting ends.
            waitSince = waiting || NetMsgControl.MsgTypeTempDict.Count > 0 ? Time.realtimeSinceStartup : -1f;
        }
    }

    public void StopValue()
    {
        IsConnect = BeginHeart = false;
        waitSince = -1f;
        NetMsgControl.InitNetMsg();
    }

    //断线后回到登录:退出当前模式,清空数据和界面
    public void ShowGameConnect()
    {
        // Stopping first keeps Update from raising the disconnect view during teardown.
        StopValue();
        ModeBase mode = ModeManager.instant.currentMode;
        if (mode != null)
        {
            // The mode's entities are deleted and the mode is deactivated before currentMode is
            // cleared.
            mode.DeleteAllEntity();
            mode.gameObject.SetActive(false);
            ModeManager.instant.currentMode = null;
        }
        Singleton<MailModel>.Instance.Clear();
        //引导在登录后从保存的步骤重新开始
        Singleton<GuideModel>.Instance.curStep = 0;
        DoResetGuide();
        Singleton<UIMgr>.Instance.CloseAllUI(true);
        ViewManager.instance.DestoryAllUI();
        ShowLogin();
    }

    public void Register()
    {
        // The account name is user followed by the current tick count modulo 100000000.
        PlayerPrefs.SetString("newaccount", "user" + DateTime.Now.Ticks % 100000000);
    }

    public void OnRegister()
    {
        Register();
        string account = PlayerPrefs.GetString("newaccount");
        PlayerPrefs.SetString("DefaultAccount", account);
        string pwd = NewPassword();
        PlayerPrefs.SetString("DefaultPwd", pwd);
        LoginServerTest.Instance.RegistAccountNormal(account, pwd, "10000000000");
    }

    //每个账号生成自己的随机密码(与原格式相同的6位数字)
    static string NewPassword()
    {
        byte[] bytes = new byte[4];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
        {
            rng.GetBytes(bytes);
        }
        // Four bytes from the cryptographic generator become a uint reduced to 0-999999 and
        // zero-padded, e.g. 42 gives 000042.
        return (BitConverter.ToUInt32(bytes, 0) % 1000000).ToString("D6");
    }

    #region 新手引导
    //播放当前引导步骤,引导结束则回主城
    public void LoadGuide()
    {
        GuideModel guide = Singleton<GuideModel>.Instance;
        ClearGuideTips();
        ClearGuideEvents();
        ResetDisableBtn();
        // If the guide is off or the saved step has no entries, the guide state is reset and the
        // player goes to the home map.
        if (!guide.showGuide || !ConfigDataGuideInfo.type_guideDic.ContainsKey(guide.curStep))
        {
            guideIndex = 0;
            curGuideInfo = null;
            Singleton<MapModel>.Instance.InitHomeMap();
            DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
            return;
        }
        ModeBase mode = ModeManager.instant.currentMode;
        //新的引导从第一步开始(14直接进入15),登录后(还没有模式)也是
        if (guideStep != guide.curStep || mode == null)
        {
            guideIndex = 0;
        }
        //登录后:12-14的战斗已不在,进入15;8、9、11先播放重建界面的一步(序号-1,之后进入本部分第一步)
        int part;
        // Once a mode exists, or when the step is not in resumeFrom, the part played is the saved
        // step itself.
        if (mode != null || !resumeFrom.TryGetValue(guide.curStep, out part))
        {
            part = guide.curStep;
        }
        else if (part > guide.curStep)
        {
            // Steps 12, 13 and 14 map to 15, so the saved step jumps to 15 and its first entry
            // plays.
            guide.curStep = part;
        }
        else
        {
            // Steps 8, 9 and 11 map to an earlier part, and index -1 plays that part's first entry
            // through the clamp below. DoNextGuide then raises the index to 0, and once a mode
            // exists LoadGuide plays entry 0 of the saved step.
            guideIndex = -1;
        }
        guideStep = guide.curStep;
        curGuideInfo = ConfigDataGuideInfo.type_guideDic[part][Math.Max(guideIndex, 0)];
        guideChangingFlag = false;
        if (curGuideInfo.modeLoadArg1.Length > 0)
        {
            // A non-empty modeLoadArg1 must be a number, because int.Parse throws otherwise.
            DataManager.instant.guideLoadedMapId = int.Parse(curGuideInfo.modeLoadArg1);
        }
        string modeType = curGuideInfo.modeType;
        string viewType = curGuideInfo.viewType;
        //登录后没有指定模式的一步先回主城
        if (mode == null && modeType.Length == 0)
        {
            modeType = ModeType.homeMode.ToString();
            viewType = ViewType.HomeView.ToString();
        }
        // The mode is switched only when the entry asks to reload, no mode exists yet, or the
        // current mode differs. PlayGuide runs after the transition.
        if (modeType.Length > 0 && (curGuideInfo.reloadMode || mode == null || mode.modeType.ToString() != modeType))
        {
            //主城和编辑显示自己的地图
            if (modeType == ModeType.homeMode.ToString() || modeType == ModeType.editMode.ToString())
            {
                Singleton<MapModel>.Instance.InitHomeMap();
            }
            guide.GuideTransformMode(Parse<ModeType>(modeType), Parse<ViewType>(viewType), PlayGuide);
        }
        else if (curGuideInfo.viewType.Length > 0)
        {
            // When the mode stays, only the view is shown before PlayGuide.
            guide.showGuideView(Parse<ViewType>(curGuideInfo.viewType), PlayGuide);
        }
        else
        {
            PlayGuide();
        }
    }

    static T Parse<T>(string name) where T : struct
    {
        // Names must match enum members exactly, since Enum.Parse is case-sensitive here and
        // throws on unknown names.
        return (T)Enum.Parse(typeof(T), name);
    }

    //显示提示和箭头,等待触发条件执行引导方法
    void PlayGuide()
    {
        ConfigDataGuideInfo info = curGuideInfo;
        guideTips.SetActive(true);
        // topTip_dialog takes priority over topTip when it is set.
        guideLabel.text = StrUtil.GetText(info.topTip_dialog.Length > 0 ? info.topTip_dialog : info.topTip);
        GameObject target = info.arrowTarget.Length > 0 ? GameObject.Find(info.arrowTarget) : null;
        // The arrow is shown only if arrowTarget names an object found in the scene.
        guideArrow.SetActive(target != null);
        if (target != null)
        {
            guideArrow.transform.position = target.transform.position;
            guideArrow.GetComponent<UISprite>().spriteName = "arrow_" + info.arrowDirection;
        }
        curDragArrow.SetActive(info.dragArrow_from.Length > 0);
        string trigger = info.trgArg1 == null ? string.Empty : info.trgArg1.ToString();
        switch (info.trigger)
        {
            case ConfigDataGuideInfo.TRIGGER_TYPE.CLICK:
            case ConfigDataGuideInfo.TRIGGER_TYPE.CLICK_BTN:
                // The button named by trgArg1 has its onClick saved and replaced, so this click
                // goes only to the guide. ResetDisableBtn then puts the original handler back.
                boundBtn = GameObject.Find(trigger);
                UIEventListener listener = UIEventListener.Get(boundBtn);
                boundClick = listener.onClick;
                listener.onClick = go =>
                {
                    ResetDisableBtn();
                    RunGuideFunc(go);
                };
                break;
            case ConfigDataGuideInfo.TRIGGER_TYPE.CLICK_GARD:
                boundGard = GameObject.Find(trigger).GetComponent<Gard>();
                boundGard.OnClick = RunGuideFunc;
                break;
            case ConfigDataGuideInfo.TRIGGER_TYPE.LONGCLICK:
                boundGard = GameObject.Find(trigger).GetComponent<Gard>();
                boundGard.OnLongClick = RunGuideFunc;
                break;
            case ConfigDataGuideInfo.TRIGGER_TYPE.DRAG_GARD:
                //拖动守卫到dragArrow_to(x*100+y)
                boundGard = GameObject.Find(trigger).GetComponent<Gard>();
                int spot = int.Parse(info.dragArrow_to);
                // The spot splits as x = spot/100 and y = spot%100, e.g. 305 gives (3, 5, 0).
                boundGard.dragDownPositon = new Vector3(spot / 100, spot % 100, 0f);
                boundGard.OnDragDown = RunGuideFunc;
                break;
            case ConfigDataGuideInfo.TRIGGER_TYPE.TIMER:
                // trgArg1 holds the delay in seconds.
                Invoke("RunGuideFunc", float.Parse(trigger));
                break;
            case ConfigDataGuideInfo.TRIGGER_TYPE.ATTACK_FINISH:
                // Each of these mode instances that exists, plus NewResultView, gets the same
                // callback.
                if (CheckMode.instant != null)
                {
                    CheckMode.instant.OnAttackSuccess = RunGuideFunc;
                }
                if (GuideAttackMode.instant != null)
                {
                    GuideAttackMode.instant.OnAttackSuccess = RunGuideFunc;
                }
                if (GuideReplayMode.instant != null)
                {
                    GuideReplayMode.instant.OnAttackSuccess = RunGuideFunc;
                }
                NewResultView.Instance.OnAttackSuccess = RunGuideFunc;
                break;
            case ConfigDataGuideInfo.TRIGGER_TYPE.NONE:
                // NONE still waits curGuideInfo.delay, because the delay is applied in
                // RunGuideFunc.
                RunGuideFunc();
                break;
        }
        if (info.function == "Unlock")
        {
            //开门动画结束后进入下一步
            NewUnlockView.Instance.GuideUnLockCall = () =>
            {
                // A late unlock callback is ignored once the guide has moved on to another entry.
                if (curGuideInfo == info)
                {
                    guideFunc.NextGuide();
                }
            };
        }
    }

    void RunGuideFunc()
    {
        RunGuideFunc(null);
    }

    //延时执行引导方法,带GameObject参数的传入点击的物体
    void RunGuideFunc(GameObject go)
    {
        // Click triggers store the clicked object here; timer and attack triggers store null.
        guideTarget = go;
        Invoke("CallGuideFunc", curGuideInfo.delay);
    }

    void CallGuideFunc()
    {
        //重建界面的一步只执行紧接的上一部分的方法(9点击守卫只要培养菜单,升级已完成)
        string name = curGuideInfo.function.Length > 0 && curGuideInfo.type + 1 >= guideStep ? curGuideInfo.function : "NextGuide";
        // The parameterless overload is used when it exists; otherwise the GameObject overload
        // receives guideTarget.
        MethodInfo plain = typeof(ConfigGuideFunc).GetMethod(name, Type.EmptyTypes);
        if (plain != null)
        {
            plain.Invoke(guideFunc, null);
        }
        else
        {
            typeof(ConfigGuideFunc).GetMethod(name, new Type[] { typeof(GameObject) }).Invoke(guideFunc, new object[] { guideTarget });
        }
    }

    //服务器保存后进入下一步
    public void DoNextGuide()
    {
        // On the same step the next entry plays. If the saved step changed, the new step starts at
        // entry 0.
        guideIndex = guideStep == Singleton<GuideModel>.Instance.curStep ? guideIndex + 1 : 0;
        LoadGuide();
    }

    public void DoResetGuide()
    {
        ClearGuideTips();
        ClearGuideEvents();
        ResetDisableBtn();
        guideShutDownFlag = false;
    }

    public void ClearGuideTips()
    {
        guideTips.SetActive(false);
    }

    public void ClearGuideEvents()
    {
        // Cancels pending RunGuideFunc and CallGuideFunc timers on this object and any pending
        // invokes in guideFunc.
        CancelInvoke();
        guideFunc.CancelInvoke();
        if (boundGard != null)
        {
            boundGard.OnClick = null;
            boundGard.OnLongClick = null;
            boundGard.OnDragDown = null;
            boundGard = null;
        }
        if (CheckMode.instant != null)
        {
            CheckMode.instant.OnAttackSuccess = null;
        }
        if (GuideAttackMode.instant != null)
        {
            GuideAttackMode.instant.OnAttackSuccess = null;
        }
        if (GuideReplayMode.instant != null)
        {
            GuideReplayMode.instant.OnAttackSuccess = null;
        }
        NewResultView.Instance.OnAttackSuccess = null;
    }

    //恢复按钮原来的点击事件
    public void ResetDisableBtn()
    {
        if (boundBtn != null)
        {
            UIEventListener.Get(boundBtn).onClick = boundClick;
            boundBtn = null;
        }
    }

    public void ClearArrow(Action callback)
    {
        // Both arrows are hidden before callback runs, and callback must not be null.
        guideArrow.SetActive(false);
        curDragArrow.SetActive(false);
        callback();
    }
    #endregion
}
