/*
 * Routes request and reply traffic between the game client and its server, one message type at a
 * time. Each Request method stores any context its reply will need in a static field. It then
 * registers a static reply handler and optional success and failure callbacks through AddMsgCall
 * and RegisterDefaultCB. It sends the outgoing message when AddMsgCall accepts a waiting request
 * or the caller does not wait. When a reply arrives, HandleOnMsg reads its feedback code and
 * either runs the handler and success callback, or shows an error and runs the failure callback.
 * Waiting requests are tracked per type so the connection-wait state in GameManager is raised on
 * send and lowered when the matching reply comes back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Singleton that holds every request sender and reply handler. Most of its state is static, so the
/// pending tables and saved request context are shared by all callers, whether they go through
/// Instance or call static members directly.
/// </summary>
public class NetMsgControl : Singleton<NetMsgControl>
{
    #region 容错处理
    /// <summary>
    /// Handler signature for a reply of type T. Handlers are stored as plain Delegate values keyed
    /// by typeof(T) and later invoked by reflection with the received message as their only
    /// argument.
    /// </summary>
    public delegate void MsgHandler<T>(T arg1);
    /// <summary>
    /// Types of waiting requests that have no reply yet; a key here means the client is in its
    /// connection-wait state for that type. AddMsgCall adds a key only when waiting is asked for
    /// and the type is not one of the excluded kinds, and HandleOnMsg removes it when a reply of
    /// that type arrives, success or failure.
    /// </summary>
    public static Dictionary<Type, Delegate> MsgTypeTempDict;
    int waitTimer = 15;
    /// <summary>
    /// Failure callbacks per message type, run by CheckMessage when a reply carries a negative
    /// feedback code. Unlike success callbacks, an entry is not removed after it runs. It stays
    /// until RegisterDefaultCB replaces or clears it, or until InitNetMsg recreates the dictionary.
    /// </summary>
    public static Dictionary<Type, Action> defaultCallB;
    /// <summary>
    /// Types that AddMsgCall lets through even while a waiting request of the same type is still
    /// open; filled once by AddRepetition from the static constructor.
    /// </summary>
    public static List<Type> CanRepetition;//预留存储重复消息
    #endregion

    /// <summary>
    /// Holds the wait flag of the latest AddMsgCall that passed its duplicate check, and is what
    /// that method returns. HandleOnMsg resets it to false after any reply that has a stored
    /// handler.
    /// </summary>
    public static bool Limit = false;//是否是等待请求的消息

    static int timeflag;

    public Type CurMessageType;

    /// <summary>
    /// One-shot success callbacks per type. The newest request of a type replaces the previous
    /// callback. HandleOnMsg calls it once after the handler on success and drops it on failure. An
    /// entry whose reply never arrives stays until the next request of that type replaces it.
    /// </summary>
    static Dictionary<Type, Action> CallBackDic = new Dictionary<Type, Action>();

    static float _reqTime = 0;
    static Type _reqType;
    static Type _msgType;

    /// <summary>
    /// Reply handlers per message type, consulted by HandleOnMsg. Resigster overwrites entries,
    /// while AddMsgCall only fills an empty slot. So for a type that already has a handler, the
    /// stored one keeps running even when a request passes a different method.
    /// </summary>
    static Dictionary<Type, Delegate> _dicMsgHandleDic = new Dictionary<Type, Delegate>();
    /// <summary>
    /// Latest attacked-reminder list from the server. It is replaced by OnMsgSampleRecord and
    /// OnMsgLoadingRoleData and sent back as it is by RequestBeAttackTip.
    /// </summary>
    public static List<long> beAttacklist = new List<long>();

    /// <summary>
    /// The static fields from here on carry request arguments to the static reply handlers, which
    /// only receive the server message. Each field holds one value, so a second request of the same
    /// kind, sent before the first reply, overwrites what the first reply will read.
    /// </summary>
    static CollectResType collectType;
    static int _accelerateType;
    static int buyResType;
    static int log_Type = 0;
    /// <summary>
    /// Public copy of the map id from the latest advance-map reply, kept alongside NewMapID.
    /// </summary>
    public static int newMapid = 0;
    static int savedMapId;
    /// <summary>
    /// Search type of the latest opponent search, stored before the request is sent.
    /// </summary>
    public static int SType = 0;
    /// <summary>
    /// Reward multiplier from the latest double reply, written by both the PVP and PVE double
    /// handlers. RequestDoubleGold resets it to 0 before sending.
    /// </summary>
    public static int mul = 0;
    static int BoxID = 0;
    /// <summary>
    /// Whether OnUseSkinFunction plays the home-mode effect; starts true and is set by each sent
    /// RequestUseSkinFunction.
    /// </summary>
    static bool showUseSkinEffect = true;
    static int saveType = 0;
    static long replaceID = 0;
    static long mailId = 0;

    /// <summary>
    /// Creates the shared tables before first use, so AddMsgCall, CheckMessage and
    /// RegisterDefaultCB never meet a null dictionary, and fills the repeatable-type list.
    /// </summary>
    static NetMsgControl()
    {
        MsgTypeTempDict = new Dictionary<Type, Delegate>();
        defaultCallB = new Dictionary<Type, Action>();
        AddRepetition();
    }

    /// <summary>
    /// Drops every pending wait entry and every failure callback by creating new dictionaries, and
    /// clears the wait flag. Reply handlers and success callbacks are left as they are, so a
    /// success callback whose reply never came can still fire if a reply of that type arrives
    /// later.
    /// </summary>
    public static void InitNetMsg()
    {
        Limit = false;
        MsgTypeTempDict = new Dictionary<Type, Delegate>();
        defaultCallB = new Dictionary<Type, Action>();
    }
    /// <summary>
    /// Prepares the client for one reply of type T and returns whether the request goes out in
    /// waiting mode. It returns false, changing nothing, when a waiting request of T is already
    /// pending and T is not repeatable; otherwise it returns isSupportTimeOut. Example: a first
    /// RequestMailList with needWait true returns true and is sent; a second one before the reply
    /// returns false and is not sent. With needWait false the result is false, but callers still
    /// send because they test result || !needWait.
    /// </summary>
    public bool AddMsgCall<T>(MsgHandler<T> handle, Action action = null, bool isSupportTimeOut = false)
    {
        Type type = typeof(T);

        // Heartbeat, async-request, archive-save and both refresh replies never put the client
        // into the wait state, and heartbeats are also kept out of the request log.
        bool isHeart = type == typeof(GC_Heartbeat_Msg);
        bool isAsync = type == typeof(GC_Aync_Request_Msg);
        bool isArchives = type == typeof(GC_SaveArchives_Msg);
        bool isRefreshChat = type == typeof(GC_Chat_Refresh_Msg);
        bool isRefresh = type == typeof(GC_Refresh_Msg);
        if (type == null)
            return false;

        if (MsgTypeTempDict.ContainsKey(type) && !IsRepetition(type))
        {
            return false;
        }

        if (!isHeart)
            DebugManager.Log("-----Request--------------" + typeof(T) + "------------------type----", DebugManager.DEBUG_TYPE.LOG);

        // Limit is set only after the duplicate check, so a refused call leaves the earlier value
        // in place and returns false instead.
        Limit = isSupportTimeOut;
        // A handler is stored only if none exists yet for T; Resigster is the path that replaces
        // one.
        if (!_dicMsgHandleDic.ContainsKey(type))
        {
            _dicMsgHandleDic.Add(type, handle);
        }

        // A null action leaves any earlier success callback for T in place. A non-null one
        // replaces it, so only the latest request's callback runs.
        if (action != null)
        {
            if (CallBackDic.ContainsKey(type))
            {
                CallBackDic[type] = action;
            }
            else
            {
                CallBackDic.Add(type, action);
            }
        }

        // Only a waiting, non-excluded type that is not already pending enters the table. The last
        // check keeps a repeatable type to one entry, so the first reply of that type ends the
        // wait even if another request of it is still out.
        if (Limit && !isHeart && !isRefresh && !isRefreshChat && !isArchives && !isAsync && !MsgTypeTempDict.ContainsKey(type))
        {
            MsgTypeTempDict.Add(type, handle);
            // The wait state is raised once per newly pending type; HandleOnMsg lowers it when
            // that type's reply removes the entry.
            GameManager.instance.SetConnectState(true);
        }
        return Limit;
    }
    /// <summary>
    /// Lists the types that may be requested again while an earlier waiting request of the same
    /// type is still open. The refresh reply is listed here too, though it never enters the wait
    /// table.
    /// </summary>
    static void AddRepetition()
    {
        CanRepetition = new List<Type>();
        CanRepetition.Add(typeof(GC_CollectResources_Msg));
        CanRepetition.Add(typeof(GC_GetDefenseRecordList_Msg));
        CanRepetition.Add(typeof(GC_Read_Email_Msg));

        CanRepetition.Add(typeof(GC_Refresh_Msg));
    }

    /// <summary>
    /// Linear search of CanRepetition; a type not in the list gives index -1 and so false.
    /// </summary>
    bool IsRepetition(Type type)
    {
        int index = CanRepetition.FindIndex(t => t == type);
        return index >= 0;
    }

    /// <summary>
    /// Dispatches one received message by its runtime type, so a message passed in as object still
    /// reaches the handler stored for its concrete class. Nothing happens until GameManager reports
    /// that heartbeats have begun. On success the stored handler runs first and the success
    /// callback second, so the callback sees the model state the handler has updated.
    /// </summary>
    public void HandleOnMsg<T>(T msg)
    {
        Type type = msg.GetType();
        bool isHeart = type == typeof(GC_Heartbeat_Msg);
        bool isAsync = type == typeof(GC_Aync_Request_Msg);
        bool isArchives = type == typeof(GC_SaveArchives_Msg);
        if (GameManager.instance.BeginHeart == false) return;
        if (!isHeart)
        {
            // Every message other than a heartbeat is reported to DataManager before dispatch,
            // including types that have no stored handler.
            DataManager.instant.NewServingFinish();
        }

        // Types without a stored handler skip the feedback check and both callbacks, and Limit is
        // left unchanged.
        if (_dicMsgHandleDic.ContainsKey(type) && _dicMsgHandleDic[type] != null)
        {
            // Every handled message class needs a public field named feedback holding an int.
            // GetField returns null when no such field exists, and the unboxing cast accepts only
            // an int.
            FieldInfo feedbackCode = type.GetField("feedback");
            int feedback = (int)feedbackCode.GetValue(msg);
            // Negative feedback means failure: CheckMessage shows the error and runs the type's
            // failure callback. Zero and positive values count as success.
            bool trueOrFalse = CheckMessage(type, feedback);
            if (trueOrFalse)
            {
                // The delegate is invoked through its MethodInfo with a null target, which works
                // only for static methods; the handlers in this class are all static.
                _dicMsgHandleDic[type].Method.Invoke(null, new object[] { msg });
                if (CallBackDic.ContainsKey(type))
                {
                    CallBackDic[type]();
                    // Removing the callback right after calling it makes it one-shot, so a later
                    // reply or push of the same type will not call it again.
                    CallBackDic.Remove(type);
                }
            }
            else
            {
                // A failed reply discards the success callback, so it cannot fire on a later reply
                // of the same type.
                CallBackDic.Remove(type);
            }
            Limit = false;
        }

        // The wait entry is removed whether the reply succeeded or failed, and even when no
        // handler is stored, so an error reply still ends the connection-wait state.
        if (!isHeart && !isArchives && !isAsync && MsgTypeTempDict.ContainsKey(type))
        {
            Debugger.Log.Invoke("====菊花消息收到表====\n==> " + type + "\n====================" );
            MsgTypeTempDict.Remove(type);
            GameManager.instance.SetConnectState(false);
        }
    }

    /// <summary>
    /// Records the current real time together with the request type T and the reply type U in
    /// static fields.
    /// </summary>
    static void LogReqToMsgTime<T, U>()
    {
        _reqTime = Time.realtimeSinceStartup;
        _msgType = typeof(U);
        _reqType = typeof(T);
    }

    /// <summary>
    /// Clears every stored reply handler, including those added by AddMsgCall, then re-registers
    /// the server-push handlers through Init. Request handlers come back with the next AddMsgCall
    /// of each type.
    /// </summary>
    public static void InitMsg()
    {
        _dicMsgHandleDic.Clear();

        Instance.Init();
    }
    /// <summary>
    /// Registers handlers for messages the server can send with no matching request in flight,
    /// replacing any handler already stored for those types. Several of these types also have
    /// Request methods. Because AddMsgCall keeps an existing handler, their replies go to the
    /// handler registered here.
    /// </summary>
    public void Init()
    {
        Resigster<GC_UpdateGuideState_Msg>(OnUpdateGuideState);
        Resigster<GC_UpdateAtt_Msg>(OnMsgItemChange);
        Resigster<GC_System_Time_Msg>(OnMsgSysTimeUpdate);
        Resigster<GC_UpdateItemInfoList_Msg>(OnMsgItemUpdate);
        Resigster<GC_GetAttackedRemindList_Msg>(OnMsgSampleRecord);
        Resigster<GC_Show_Activity_Msg>(OnMsgActivity);
        Resigster<GC_Show_SevenDaysActivity_Msg>(OnActiveSevenDays);
        Resigster<GC_Show_DaySignInActivity_Msg>(OnActiveDaySignIn);
        Resigster<GC_Push_Recharge_Msg>(OnMsgWXRechargeCallBack);
        Resigster<GC_BuyGuard_Msg>(OnMsgBuyGuard);
        Resigster<GC_BuySkin_Msg>(OnBuySkinFunction);
        Resigster<GC_UseSkin_Msg>(OnUseSkinFunction);
        Resigster<GC_DailyTaskFinishPush_Msg>(OnMsgDailyTaskFinishPush);
        Resigster<GC_Get_Email_List_Msg>(OnMsgGetMailList);
        Resigster<GC_SearchOpponent_Msg>(OnMsgSearchOpponent);
        Resigster<GC_Get_EvaluationSharing_ActivityInfo_Msg>(OnActivityShareInfo);
        Resigster<GC_SaveLongPress_Msg>(OnMsgLong);
        Resigster<GC_User_Unusual_Msg>(OnUnusual);
        Resigster<GC_EmailInfoPush_Msg>(OnMsgEmailInfoPush);
        Resigster<GC_Show_DayRechargeActivityReward_Msg>(OnDayRechargeActivityReward);
        Resigster<GC_FirstCharge_Msg>(OnFirstRecharge);
        Resigster<GC_Show_LuckShopInfo_Msg>(OnActiveFishShop);
        Resigster<GC_BuyShield_Msg>(OnMsgBuyShield);
        Resigster<GC_Guild_Apply_Msg>(OnGuildApply);
        Resigster<GC_Guild_RoleChange_Msg>(OnGuildRoleChange);
        Resigster<GC_Guild_CheckList_Msg>(OnGuildCheckList);
        Resigster<GC_Guild_BoxInfo_Msg>(OnGuildBoxInfo);
        Resigster<GC_Gayfriend_CheckList_Msg>(OnFriendCheckList);
        Resigster<GC_Show_Card_Msg>(OnActiveVip);
        Resigster<GC_Season_Msg>(OnSeason);
        Resigster<GC_AchieveTask_FinishPush_Msg>(OnAchieveTaskFinishPush);
    }

    /// <summary>
    /// Unlike AddMsgCall, this always replaces the stored handler for T, so the latest registration
    /// wins.
    /// </summary>
    void Resigster<T>(MsgHandler<T> handle)
    {
        Type type = typeof(T);

        if (_dicMsgHandleDic.ContainsKey(type))
        {
            _dicMsgHandleDic.Remove(type);
        }

        _dicMsgHandleDic.Add(type, handle);
    }

    #region 消息执行
    // 全局服务器事件
    //服务器时间
    public static void OnMsgSysTimeUpdate(GC_System_Time_Msg msg)
    {
        Singleton<UserModel>.Instance.OnRetSysTimeUpdate(msg);
    }

    //跟新物品信息
    public static void OnMsgItemUpdate(GC_UpdateItemInfoList_Msg msg)
    {
        Singleton<UserModel>.Instance.OnRetItemUpdate(msg);
        // Red points are rechecked against the same update list right after the user model has
        // applied it.
        Singleton<RedPointModel>.Instance.CheckRedPt(msg.UpdateItemInfoList);
    }

    public static void OnMsgSampleRecord(GC_GetAttackedRemindList_Msg msg)
    {
        // Clear empties the old list object first, so anything else still holding that reference
        // sees it empty. The field then points at the server's list, which RequestBeAttackTip
        // later sends back.
        beAttacklist.Clear();
        beAttacklist = msg.remindList;
    }

    public static void OnMsgItemChange(GC_UpdateAtt_Msg msg)
    {
        Singleton<UserModel>.Instance.UpdateDataByServer(msg);
    }
    public static void OnMsgActivity(GC_Show_Activity_Msg msg)
    {
        Singleton<ActivityModel>.Instance.InitData(msg);
    }
    //weixin充值推送
    public static void OnMsgWXRechargeCallBack(GC_Push_Recharge_Msg msg)
    {
        // A recharge push received while GameManager reports no connection is dropped without any
        // update.
        if (GameManager.instance.IsConnect == false) return;
        //充值成功关闭充值界面
        if (PaymentView.Instance.IsOpen)
        {
            PaymentView.Instance.CloseUI();
        }

        GameManager.instance.SetHeartTime(10);
        // The reward popup and the recharge data are both driven by the same chargeBean, with the
        // popup shown before RefreshData updates the recharge state.
        Singleton<RechargeModel>.Instance.ShowRewardInfo(msg.chargeBean);
        Singleton<RechargeModel>.Instance.RefreshData(msg.chargeBean);
        Singleton<ShopModel>.Instance.GiftCanBuy = true;
        Singleton<ActivityModel>.Instance.CurDrBuyID = -1;
        Singleton<ActivityModel>.Instance.RefreshCurOpenView();
        if (ShopTreasureView.Instance.IsOpen) ShopTreasureView.Instance.RefreshChildItem();
        if (ShopGiftsView.Instance.IsOpen) ShopGiftsView.Instance.RefreshChildItem();
        Singleton<UIMgr>.Instance.RefreshAllOpeUI();
        // The home map is rebuilt only when the current mode is HomeMode, after all open shop and
        // activity views have been refreshed.
        if (ModeManager.instant.currentMode is HomeMode)
        {
            Singleton<MapModel>.Instance.InitHomeMap();
        }
        // Payment flags in DataManager, in LoginServerTest and in the stored iospay preference are
        // reset once the purchase is applied. An account-update event is then dispatched so
        // listeners refresh.
        DataManager.instant.IsInPayment = false;
        LoginServerTest.Instance.IsPayDone = false;
        PlayerPrefs.SetString("iospay", "");
        EventDispatcher.Instance.DispatchEvent(new GameEvent(GameEvent.Game_Account_Update));
    }

    //网关加载玩家数据
    public void RequestLoadingRole(string image = "", string rName = "", string code = "", Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        bool result = AddMsgCall<GC_Loading_Role_Msg>(OnMsgLoadingRoleData, callBack, needWait);
        RegisterDefaultCB<GC_Loading_Role_Msg>(defaultcb);

        if (result || !needWait)
        {
            image = image == null ? string.Empty : image;
            rName = rName == null ? string.Empty : rName;
            RoleCGMessage.CG_Loading_Role(image, rName, code, needWait);
        }
    }

    /// <summary>
    /// Spreads the full role snapshot over the element, user, cultivate and recharge models. The
    /// element list is applied before the user model parses the rest, and the box red-point check
    /// runs last, after all models are filled.
    /// </summary>
    public static void OnMsgLoadingRoleData(GC_Loading_Role_Msg msg)
    {
        DebugManager.Log("获取自己数据成功", DebugManager.DEBUG_TYPE.SUCCESS);

        Singleton<ElementModel>.Instance.OnRetLoadingRoleMsg(msg.elementInfoList);
        Singleton<UserModel>.Instance.OnRetParseRoleMsg(msg);
        // Replaces the attacked-reminder list the same way OnMsgSampleRecord does, emptying the
        // old list object first.
        beAttacklist.Clear();
        beAttacklist = msg.remindList;
        Singleton<CultivateModel>.Instance.OnRetParseRoleMsg(msg);
        Singleton<RechargeModel>.Instance.InitRechargeData(msg.purchase);
        Singleton<RechargeModel>.Instance.InitMasonryData(msg.masonry);
        Singleton<LotteryMgr>.Instance.checkBoxRedPt();
    }

    //获取赛季杯数
    public void RequestSeason(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Season_Msg>(OnSeason, callBack,needWait);
        RegisterDefaultCB<GC_Season_Msg>(defaultcb);
        if (result || !needWait)
        {
            RoleCGMessage.CG_Season(needWait);
        }
    }

    public static void OnSeason(GC_Season_Msg msg)
    {
        Singleton<UserModel>.Instance.UpdateSeasonCup(msg.seasonCup);
    }

    //收集资源
    public void RequestCollectResources(int resourceType, long elementId, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        // The int is cast straight to CollectResType with no range check; the reply handler reads
        // the value stored by the most recent collect request.
        collectType = (CollectResType)resourceType;
        bool result = AddMsgCall<GC_CollectResources_Msg>(OnMsgCollectResources, callBack, needWait);
        RegisterDefaultCB<GC_CollectResources_Msg>(defaultcb);
        RoleCGMessage.CG_CollectResources(resourceType, elementId, needWait);
    }

    public static void OnMsgCollectResources(GC_CollectResources_Msg msg)
    {
        Singleton<UserModel>.Instance.OnRetCollectRes(msg, collectType);
    }

    //加速升级
    public void RequestAccelerateUpgradeElement(long elementId, int elementType, int accelerateType, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        _accelerateType = accelerateType;
        var result = AddMsgCall<GC_AccelerateUpgradeElement_Msg>(OnMsgAccelerateUpgradeElement, callBack, needWait);
        RegisterDefaultCB<GC_AccelerateUpgradeElement_Msg>(defaultcb);
        if (result || !needWait)
        {
            Singleton<ElementModel>.Instance.addUpgradeList(elementId);
            RoleCGMessage.CG_AccelerateUpgradeElement(elementId, elementType, accelerateType, needWait);
        }
    }

    /// <summary>
    /// Applies an accelerate reply using the accelerate type saved by the request. With type 3 and
    /// a returned level of 0, the element is removed from every model and from HomeMode; otherwise
    /// it is updated in place. Home-view refreshes run only when the target mode is homeMode.
    /// </summary>
    public static void OnMsgAccelerateUpgradeElement(GC_AccelerateUpgradeElement_Msg msg)
    {
        // A fresh LocalData built here becomes DataManager's home local data in home mode, before
        // the related data is refreshed.
        LocalData curData = new LocalData();

        Singleton<ElementModel>.Instance.RemoveUpgradeList(msg.elementInfo.id);


        // lv == 0 是守卫，应该return然后删除这个elemnet
        var reCreate = (_accelerateType == 3 && msg.elementInfo.lv == 0);
        if (reCreate)
        {
            Singleton<ElementModel>.Instance.ReMoveElement(msg.elementInfo);
            Singleton<UserModel>.Instance.onReMoveLayoutChanged(msg.elementInfo.id);
            Singleton<UserModel>.Instance.OnReMoveGuard(msg.elementInfo);
            HomeMode.instant.OnReMoveGuard(msg.elementInfo.id);
        }
        else
        {
            if (ModeManager.instant.ToMode == ModeType.homeMode)
            {
                Singleton<MapModel>.Instance.OnRetUpgradeFinish(msg.elementInfo);

            }
            Singleton<ElementModel>.Instance.OnELementUpdate(msg.elementInfo);

        }

        // The thread counter that OnMsgUpgradeElement increments is decremented here for every
        // accelerate type except 1.
        if (_accelerateType != 1)
            Singleton<UserModel>.Instance.UserInfo.useThread--;

        // The levels stored at element-model indices 1 and 2 are compared with the new level;
        // matching either one triggers a skin update in CultivateModel.
        int skinlv0 = Singleton<ElementModel>.Instance.GetLevelByIdx(1);
        int skinlv1 = Singleton<ElementModel>.Instance.GetLevelByIdx(2);
        if (msg.elementInfo.lv == skinlv0 || msg.elementInfo.lv == skinlv1)
            Singleton<CultivateModel>.Instance.updateSkin(msg.elementInfo);
        if (ModeManager.instant.ToMode == ModeType.homeMode)
        {
            DataManager.instant.homeLocalData = curData;
            DataManager.instant.RefreshHomeLocalDataRela();
            // When the chooser shows its items, a removed element closes the chooser and rebuilds
            // the home map, while an updated one only gets its name refreshed.
            if (CultivateChooseView.Instance.ItemIsShow)
            {
                if (reCreate)
                {
                    CultivateChooseView.Instance.CloseUI();
                    Singleton<MapModel>.Instance.InitHomeMap();
                }
                else
                {
                    CultivateChooseView.Instance.refreshItemName(msg.elementInfo);
                }

            }
        }

        // This guard rebuild also runs in the removal case whenever the target mode is homeMode.
        if (ModeManager.instant.ToMode == ModeType.homeMode)
            Singleton<MapModel>.Instance.OnRetCreateGuard(msg.elementInfo, true);

        // The upgrade panel refreshes only if it is showing this very element, and it uses the
        // model's copy read after OnELementUpdate.
        if (NewUpgradeView.Instance.IsOpen && NewUpgradeView.Instance.CurShowElement == msg.elementInfo.id)
        {
            var elementInfo = Singleton<ElementModel>.Instance.GetElementInfoById(msg.elementInfo.id);
            NewUpgradeView.Instance.Refresh<ElementDataInfo>(elementInfo);
        }
        Notification.Push(NotificationType.Sounds, 3, "speedUnits");
    }

    //请求升级
    public void RequestUpgradeElement(long elementId, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_UpgradeElement_Msg>(OnMsgUpgradeElement, callBack, needWait);
        RegisterDefaultCB<GC_UpgradeElement_Msg>(defaultcb);
        RoleCGMessage.CG_UpgradeElement(elementId, needWait);
    }

    /// <summary>
    /// Counts the started upgrade in useThread, updates the element, and refreshes the chooser and
    /// upgrade panels when shown. Unlike the accelerate handler, the upgrade-panel refresh here
    /// does not check which element the panel shows.
    /// </summary>
    public static void OnMsgUpgradeElement(GC_UpgradeElement_Msg msg)
    {
        LocalData curData = new LocalData();
        DebugManager.Log("请求升级成功", DebugManager.DEBUG_TYPE.SUCCESS);
        Singleton<UserModel>.Instance.UserInfo.useThread++;
        Singleton<ElementModel>.Instance.OnELementUpdate(msg.elementInfo);
        if (CultivateChooseView.Instance.ItemIsShow)
        {
            CultivateChooseView.Instance.refreshItemName(msg.elementInfo);
        }

        if (NewUpgradeView.Instance.IsOpen)
        {
            var elementInfo = Singleton<ElementModel>.Instance.GetElementInfoById(msg.elementInfo.id);
            NewUpgradeView.Instance.Refresh<ElementDataInfo>(elementInfo);
        }
    }

    //购买守卫
    public void RequestBuyGuard(int code, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_BuyGuard_Msg>(OnMsgBuyGuard, callBack, needWait);
        RegisterDefaultCB<GC_BuyGuard_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_BuyGuard(code, needWait);
    }

    /// <summary>
    /// The reply is applied only while the current mode is HomeMode; a reply arriving in any other
    /// mode changes no model.
    /// </summary>
    public static void OnMsgBuyGuard(GC_BuyGuard_Msg msg)
    {
        if (ModeManager.instant.currentMode != null && ModeManager.instant.currentMode is HomeMode)
        {
            DebugManager.Log("购买守卫消息返回", DebugManager.DEBUG_TYPE.LOG);
            Singleton<ElementModel>.Instance.OnRetAddElement(msg.elementInfo);
            Singleton<UserModel>.Instance.OnBuyGuard(msg.elementInfo);

            // The layout list from the reply replaces the user model's layout before the map model
            // creates the new guard.
            Singleton<UserModel>.Instance.OnRetLayoutChanged(msg.defenseInfoList);
            Singleton<MapModel>.Instance.OnRetCreateGuard(msg.elementInfo, false);
            Notification.Push(NotificationType.Sounds, SoundsEvent.PlaySound, "upradeUnits");
        }
    }

    public void RequestBuyShield(int code, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_BuyShield_Msg>(OnMsgBuyShield, callBack, needWait);
        RegisterDefaultCB<GC_BuyShield_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_BuyShield(code, needWait);
    }

    /// <summary>
    /// The shield purchase is always stored in the user model; the shield effect and sound play
    /// only in HomeMode.
    /// </summary>
    public static void OnMsgBuyShield(GC_BuyShield_Msg msg)
    {
        Singleton<UserModel>.Instance.OnRetBuyShield(msg);

        if (ModeManager.instant.currentMode is HomeMode)
        {
            NewHomeView.Instance.ShowShieldEffect();
            Notification.Push(NotificationType.Sounds, SoundsEvent.PlaySound, "change");
        }
    }

    //购买资源
    public void RequestBuyResource(int buyType, int count, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        buyResType = buyType;
        var result = AddMsgCall<GC_BuyResource_Msg>(OnMsgBuyResource, callBack, needWait);
        RegisterDefaultCB<GC_BuyResource_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_BuyResource(buyType, count, needWait);
    }

    public static void OnMsgBuyResource(GC_BuyResource_Msg msg)
    {
        // Both shop panels are closed before the purchase is applied to the user model.
        Singleton<UIMgr>.Instance.CloseUI(UIPanelName.ShopMiaoElfView);
        Singleton<UIMgr>.Instance.CloseUI(UIPanelName.NewShopView);
        Singleton<UserModel>.Instance.OnRetBuyRes(buyResType);

        if (ModeManager.instant.currentMode is HomeMode)
            HomeMode.instant.ShowElfEffect(buyResType);
    }

    //拿昨日守卫记录
    public void RequestGetDefenseRecordList(int logType, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        log_Type = logType;
        var result = AddMsgCall<GC_GetDefenseRecordList_Msg>(OnMsgGetDefenseRecordList, callBack, needWait);
        RegisterDefaultCB<GC_GetDefenseRecordList_Msg>(defaultcb);
        RoleCGMessage.CG_GetDefenseRecordList(logType, needWait);
    }

    public static void OnMsgGetDefenseRecordList(GC_GetDefenseRecordList_Msg msg)
    {
        // Uses the log type stored by the most recent list request, not a value carried in the
        // reply.
        Singleton<LogModel>.Instance.OnRetDefendLogList(log_Type, msg.defenseRecordInfoList);

    }

    //某一条守卫记录回演
    public void RequestGetDefenseRecordPlayBack(long id, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {

        var result = AddMsgCall<GC_GetDefenseRecordSolution_Msg>(OnMsgGetDefenseRecordPlayBack, callBack, needWait);
        RegisterDefaultCB<GC_GetDefenseRecordSolution_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_GetDefenseRecordSolution(id, needWait);
    }

    /// <summary>
    /// Builds the defender's map from the recorded layout and attacker level and skin, before
    /// PlayerModel stores the solution for playback.
    /// </summary>
    public static void OnMsgGetDefenseRecordPlayBack(GC_GetDefenseRecordSolution_Msg msg)
    {
        Singleton<MapModel>.Instance.InitPlayerMap(msg.defendMapid, msg.battleLayoutInfoList, msg.attackMeowLv, msg.attackMeowSkin);
        Singleton<PlayerModel>.Instance.WriteNewSolution(msg);
    }

    //获取排行榜
    public void RequestGetRanking(int rankType, int rankAtt, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_GetRanking_Msg>(OnMsgGetRanking, callBack, needWait);
        RegisterDefaultCB<GC_GetRanking_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_GetRanking(rankType, rankAtt, needWait);
    }

    public static void OnMsgGetRanking(GC_GetRanking_Msg msg)
    {
        // rankAtt 4 routes the list to WriteUnionData; every other value goes to WriteWorldData.
        if (msg.rankAtt == 4)
            Singleton<SeniorityModel>.Instance.WriteUnionData(msg);
        else
            Singleton<SeniorityModel>.Instance.WriteWorldData(msg);
        DebugManager.Log("获取排行榜数据成功", DebugManager.DEBUG_TYPE.SUCCESS);
    }

    //请求开启新地图
    public void RequestAdvanceMap(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_OpenAdvanced_Msg>(OnMsgAdvanceMap, callBack, needWait);
        RegisterDefaultCB<GC_OpenAdvanced_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_OpenAdvanced(needWait);
    }

    /// <summary>
    /// The new map id is kept in NewMapID, which the save-map and one-key-layout paths read, and in
    /// the public newMapid.
    /// </summary>
    private static void OnMsgAdvanceMap(GC_OpenAdvanced_Msg msg)
    {

        Singleton<MapModel>.Instance.InitNewMap(msg.mapid);
        NewMapID = msg.mapid;
        newMapid = msg.mapid;
    }

    public void RequestFinishAdvanceMap(DefenseInfo defenseInfo, Action callBack, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_FinishAdvanced_Msg>(OnMsgFinishAdvanceMap, callBack, needWait);
        RegisterDefaultCB<GC_FinishAdvanced_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_FinishAdvanced(defenseInfo, needWait);
    }

    private static void OnMsgFinishAdvanceMap(GC_FinishAdvanced_Msg msg)
    {
        Singleton<UserModel>.Instance.OnRetFinishAdvanceMap(msg);
    }

    //保存布局
    public void RequestSaveLayout(int mapId, DefenseInfo defenseInfoList, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        // savedMapId comes from DataManager's loaded map at request time, not from the mapId
        // argument, and OnMsgSaveLayout reports that id to the user model.
        savedMapId = DataManager.instant.loadedMapId;
        var result = AddMsgCall<GC_SaveLayout_Msg>(OnMsgSaveLayout, callBack, needWait);
        RegisterDefaultCB<GC_SaveLayout_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_SaveLayout(mapId, defenseInfoList, needWait);
    }

    public static void OnMsgSaveLayout(GC_SaveLayout_Msg msg)
    {
        DebugManager.Log("上传成功", DebugManager.DEBUG_TYPE.SUCCESS);
        Singleton<UserModel>.Instance.OnRetSaveLayout(savedMapId);
    }

    //使用自定义布局
    public void RequestEnableLayout(int id, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_EnableLayout_Msg>(OnMsgEnableLayout, callBack, needWait);
        RegisterDefaultCB<GC_EnableLayout_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_EnableLayout(id, needWait);
    }

    public static void OnMsgEnableLayout(GC_EnableLayout_Msg msg)
    {
        Singleton<UserModel>.Instance.OnRetEnableLayout(msg.id);
        DebugManager.Log("上传成功", DebugManager.DEBUG_TYPE.SUCCESS);
    }

    //一键布局
    public void RequestOnekeyLayout(int id, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_OnekeyLayout_Msg>(OnMsgOnekeyLayout, callBack, needWait);
        RegisterDefaultCB<GC_OnekeyLayout_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_OnekeyLayout(id, needWait);
    }

    /// <summary>
    /// The reply's layout is applied to the user model before the map model builds the new layout
    /// from its id.
    /// </summary>
    public static void OnMsgOnekeyLayout(GC_OnekeyLayout_Msg msg)
    {
        Singleton<UserModel>.Instance.OnRetLayoutChanged(msg.defenseInfoList);
        Singleton<MapModel>.Instance.InitNewLayout(msg.defenseInfoList.id);
    }

    //切换新地图
    public void RequestChangeMap(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_ModifyMapId_Msg>(OnMsgMifyMapId, callBack, needWait);
        RegisterDefaultCB<GC_ModifyMapId_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_ModifyMapId(needWait);
    }

    /// <summary>
    /// Sets NewMapID before the map model builds the new map. The save-map handler and
    /// RequestGetOneKeyLayout with mapid 0 both read this value.
    /// </summary>
    private static void OnMsgMifyMapId(GC_ModifyMapId_Msg msg)
    {
        NewMapID = msg.mapid;
        Singleton<MapModel>.Instance.InitNewMap(msg.mapid);
    }

    //保存新地图
    public void RequestSaveMap(DefenseInfo defense, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        myDef = defense;
        var result = AddMsgCall<GC_SaveModifyMapId_Msg>(OnMsgSaveMifyMapID, callBack, needWait);
        RegisterDefaultCB<GC_SaveModifyMapId_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_SaveModifyMapId(defense, true);
    }
    /// <summary>
    /// Layout passed to the latest RequestSaveMap, written into the user model when its reply
    /// succeeds.
    /// </summary>
    public static DefenseInfo myDef;

    /// <summary>
    /// On success the stored layout is written through ReplaceLayout, and the map id is set from
    /// NewMapID. That id is whatever the last change-map or advance-map reply stored, or 0 if none
    /// has arrived.
    /// </summary>
    private static void OnMsgSaveMifyMapID(GC_SaveModifyMapId_Msg msg)
    {
        Debug.LogWarning("Save Successful!");
        Singleton<UserModel>.Instance.ReplaceLayout(myDef, 0, true);
        Singleton<UserModel>.Instance.SetMapID(NewMapID);
    }

    //寻找对手
    public void RequestSearchOpponent(int searchType, long id, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        SType = searchType;
        AttackMode.attackType = AttackType1.PVP;

        var result = AddMsgCall<GC_SearchOpponent_Msg>(OnMsgSearchOpponent, callBack, needWait);
        RegisterDefaultCB<GC_SearchOpponent_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_SearchOpponent(searchType, id, needWait);
    }

    /// <summary>
    /// Builds the opponent's map using the player's own cat element level and skin, then stores the
    /// opponent. The result screen is picked from stype: 3 selects PlayerResultView, any other
    /// value ResultView. Setting ToMode last requests the switch to attack mode.
    /// </summary>
    public static void OnMsgSearchOpponent(GC_SearchOpponent_Msg msg)
    {
        DebugManager.Log("获取对手数据成功", DebugManager.DEBUG_TYPE.SUCCESS);
        ElementDataInfo element = Singleton<ElementModel>.Instance.GetOnlyElement(UnitType.Cat);
        Singleton<MapModel>.Instance.InitPlayerMap(msg.mapid, msg.battleLayoutInfoList, element.Level, element.DataMsg.useSkin);
        Singleton<PlayerModel>.Instance.OnRetSearchOpponent(msg);
        NewResultView.reslutMode = msg.stype == 3 ? ResultMode.PlayerResultView : ResultMode.ResultView;
        ModeManager.instant.ToMode = ModeType.attackMode;
    }

    //请求战斗
    public void RequestBeginBattle(long uid, string aidkitPos, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        Debugger.LogWarnning.Invoke("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        var result = AddMsgCall<GC_BeginBattle_Msg>(OnMsgBeginBattle, callBack, needWait);
        RegisterDefaultCB<GC_BeginBattle_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_BeginBattle(uid, aidkitPos, needWait);
    }

    /// <summary>
    /// Empty handler: a successful begin-battle reply acts only through the caller's success
    /// callback, and a failed one through the failure callback.
    /// </summary>
    public static void OnMsgBeginBattle(GC_BeginBattle_Msg msg)
    {
    }

    public void RequestAgainBeginBattle(long uid, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_AgainBeginBattle_Msg>(OnMsgAgainBeginBattle, callBack, needWait);
        RegisterDefaultCB<GC_AgainBeginBattle_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_AgainBeginBattle(uid, needWait);
    }

    public static void OnMsgAgainBeginBattle(GC_AgainBeginBattle_Msg msg)
    {
    }
    //存档
    public void RequestSaveArchives(long uid, int leftLife, int extraStoneNums, int eatBloodBag, List<int> steps, Action callBack = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_SaveArchives_Msg>(OnMsgSaveArchives, callBack, needWait);
        RoleCGMessage.CG_SaveArchives(uid, leftLife, extraStoneNums, eatBloodBag, steps, needWait);
    }

    public static void OnMsgSaveArchives(GC_SaveArchives_Msg msg)
    {
        DebugManager.Log("存档完成", DebugManager.DEBUG_TYPE.SUCCESS);
    }

    //战斗胜利
    public void RequestWinBattle(long uid, List<byte> steps, int star, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_WinBattle_Msg>(OnMsgWinBattle, callBack, needWait);
        RegisterDefaultCB<GC_WinBattle_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_WinBattle(uid, star, steps, needWait);
    }

    /// <summary>
    /// Stores the battle log id and stars in PlayerModel before the user model processes the
    /// result.
    /// </summary>
    public static void OnMsgWinBattle(GC_WinBattle_Msg msg)
    {
        Singleton<PlayerModel>.Instance.WriteInBattleID(msg.logId, msg.stars);
        Singleton<UserModel>.Instance.OnResult();
    }

    //双倍结果
    public void RequestDoubleGold(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        mul = 0;
        var result = AddMsgCall<GC_UserDoubleCard_Msg>(OnMsgDoubleGold, callBack, needWait);
        RegisterDefaultCB<GC_UserDoubleCard_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_UserDoubleCard(needWait);
    }

    /// <summary>
    /// Stores the server's multiplier and takes one double card off the local count.
    /// </summary>
    public static void OnMsgDoubleGold(GC_UserDoubleCard_Msg msg)
    {
        mul = msg.mul;
        Singleton<UserModel>.Instance.UserInfo.doubleCard--;
    }

    //日常任务消息推送----------------------------------------------------------------------
    //日常任务显示
    public void RequestDailyTaskShowInfo(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_DailyTaskShowInfo_Msg>(OnMsgDailyTaskShowInfo, callBack, needWait);
        RegisterDefaultCB<GC_DailyTaskShowInfo_Msg>(defaultcb);
        if (result || needWait == false)
            DailytaskCGMessage.CG_DailyTaskShowInfo(needWait);
    }

    public static void OnMsgDailyTaskShowInfo(GC_DailyTaskShowInfo_Msg msg)
    {
        Singleton<TaskModel>.Instance.InitData(msg);
    }

    //日常任务领取宝箱
    public void RequestDailyTaskLivenessBox(int boxid, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        BoxID = boxid;
        var result = AddMsgCall<GC_DailyTaskLivenessBox_Msg>(OnMsgDailyTaskLivenessBox, callBack, needWait);
        RegisterDefaultCB<GC_DailyTaskLivenessBox_Msg>(defaultcb);
        if (result || needWait == false)
            DailytaskCGMessage.CG_DailyTaskLivenessBox(boxid, needWait);
    }

    public static void OnMsgDailyTaskLivenessBox(GC_DailyTaskLivenessBox_Msg msg)
    {
        Singleton<TaskModel>.Instance.InitData(msg);
        // BoxID 0 means no box claim is waiting. After a refresh the id is reset, so later replies
        // of this type only reinitialise the task data.
        if (BoxID != 0)
        {
            Singleton<TaskModel>.Instance.RefreshBoxState(BoxID);
            BoxID = 0;
        }
    }

    //日常任务领取奖励
    public void RequestDailyTaskReceiveReward(int taskid, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_DailyTaskReceiveReward_Msg>(OnMsgDailyTaskReceiveReward, callBack, needWait);
        RegisterDefaultCB<GC_DailyTaskReceiveReward_Msg>(defaultcb);
        if (result || needWait == false)
            DailytaskCGMessage.CG_DailyTaskReceiveReward(taskid, needWait);
    }

    public static void OnMsgDailyTaskReceiveReward(GC_DailyTaskReceiveReward_Msg msg)
    {
        Singleton<TaskModel>.Instance.InitData(msg);
    }


    //日常任务推送完成
    public void RequestDailyTaskFinishPush(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_DailyTaskFinishPush_Msg>(OnMsgDailyTaskFinishPush, callBack, needWait);
        RegisterDefaultCB<GC_DailyTaskFinishPush_Msg>(defaultcb);
    }

    //推送
    public static void OnMsgDailyTaskFinishPush(GC_DailyTaskFinishPush_Msg msg)
    {
        Singleton<TaskModel>.Instance.RefreshData(msg);
    }

    //成就----------------------------------------------------------------------
    public void RequestAchieveTaskList(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_AchieveTask_List_Msg>(OnAchieveTaskList, callBack, needWait);
        RegisterDefaultCB<GC_AchieveTask_List_Msg>(defaultcb);
        if (result || needWait == false)
            AchievetaskCGMessage.CG_AchieveTask_List(needWait);
    }

    public static void OnAchieveTaskList(GC_AchieveTask_List_Msg msg)
    {
        Singleton<TaskModel>.Instance.RefreshAchieveTaskData(msg);
    }

    //获取成就奖励
    public void RequestAchieveTaskReward(int taskID, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_AchieveTask_Reward_Msg>(OnAchieveTaskReward, callBack, needWait);
        RegisterDefaultCB<GC_AchieveTask_Reward_Msg>(defaultcb);
        if (result || needWait == false)
            AchievetaskCGMessage.CG_AchieveTask_Reward(taskID, needWait);
    }

    public static void OnAchieveTaskReward(GC_AchieveTask_Reward_Msg msg)
    {
        Singleton<TaskModel>.Instance.GetAchieveRewardCallBack(msg);
    }

    //成就推送任务完成
    public static void OnAchieveTaskFinishPush(GC_AchieveTask_FinishPush_Msg msg)
    {
        Singleton<TaskModel>.Instance.OnAchieveTaskFinishPush(msg.task);
    }
    //新手引导消息推送-------------------------
    //新手引导消息推送
    public void RequestLoad_Newguide(string step, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {

        var result = AddMsgCall<GC_Load_Newguide_Msg>(OnMsgLoad_Newguide, callBack, needWait);
        RegisterDefaultCB<GC_Load_Newguide_Msg>(defaultcb);
        if (result || needWait == false)
            NewguideCGMessage.CG_Sync_Newguide(step, needWait);
    }

    /// <summary>
    /// After the server confirms the guide step, DataManager refreshes its home local data.
    /// </summary>
    public static void OnMsgLoad_Newguide(GC_Load_Newguide_Msg msg)
    {
        DebugManager.Log("通知服务器完成某个引导阶段成功", DebugManager.DEBUG_TYPE.SUCCESS);
        DataManager.instant.RefreshHomeLocalDataRela();
    }

    //新手引导完成--------------------------------------------------
    //通知完成新手引导
    public void RequestUpdateGuideState(int guideState, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {

        var result = AddMsgCall<GC_UpdateGuideState_Msg>(OnUpdateGuideState, callBack, needWait);
        RegisterDefaultCB<GC_UpdateGuideState_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_UpdateGuideState(guideState, needWait);
    }

    public static void OnUpdateGuideState(GC_UpdateGuideState_Msg msg)
    {
        Singleton<UserModel>.Instance.OnUpdateGuideState(msg.guideState);
    }

    //开放的功能-----------------------------------------------------------
    public void RequestLoad_OpenFunction(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {

        var result = AddMsgCall<GC_Load_OpenFunction_Msg>(OnMsgLoad_OpenFunction, callBack, needWait);
        RegisterDefaultCB<GC_Load_OpenFunction_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_Loading_Role(string.Empty, string.Empty, string.Empty, needWait);
    }

    public static void OnMsgLoad_OpenFunction(GC_Load_OpenFunction_Msg msg)
    {

    }

    public void RequestUpdate_OpenFunction(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {

        var result = AddMsgCall<GC_Update_OpenFunction_Msg>(OnMsgUpdate_OpenFunction, callBack, needWait);
        RegisterDefaultCB<GC_Update_OpenFunction_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_Loading_Role(string.Empty, string.Empty, string.Empty, needWait);
    }

    public static void OnMsgUpdate_OpenFunction(GC_Update_OpenFunction_Msg msg)
    {

    }

    public void RequestCheck_OpenFunction(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {

        var result = AddMsgCall<GC_Check_OpenFunction_Msg>(OnMsgCheck_OpenFunction, callBack, needWait);
        RegisterDefaultCB<GC_Check_OpenFunction_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_Loading_Role(string.Empty, string.Empty, string.Empty, needWait);
    }

    public static void OnMsgCheck_OpenFunction(GC_Check_OpenFunction_Msg msg)
    {

    }

    public void RequestBuySkinFunction(int code, long elementid, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_BuySkin_Msg>(OnBuySkinFunction, callBack, needWait);
        RegisterDefaultCB<GC_BuySkin_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_BuySkin(code, elementid, needWait);
    }

    /// <summary>
    /// The user model turns the purchase into a role-style message, which CultivateModel then
    /// parses the same way it parses the login snapshot.
    /// </summary>
    public static void OnBuySkinFunction(GC_BuySkin_Msg msg)
    {
        var loadMsg = Singleton<UserModel>.Instance.OnRetBuySkin(msg);
        Singleton<CultivateModel>.Instance.OnRetParseRoleMsg(loadMsg);
    }

    /// <summary>
    /// showUseSkinEffect is set only when the request is actually sent, so a refused call leaves
    /// the earlier choice in place for the next reply.
    /// </summary>
    public void RequestUseSkinFunction(long elementId, int code, bool showEffect, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_UseSkin_Msg>(OnUseSkinFunction, callBack, needWait);
        RegisterDefaultCB<GC_UseSkin_Msg>(defaultcb);
        if (result || needWait == false)
        {
            RoleCGMessage.CG_UseSkin(elementId, code, needWait);
            showUseSkinEffect = showEffect;
        }
    }

    /// <summary>
    /// Applies the skin to the user and element models, refreshes the skin panel if open, and
    /// closes the shop. In HomeMode it rebuilds the guard, showing its effect only if the request
    /// asked for it.
    /// </summary>
    public static void OnUseSkinFunction(GC_UseSkin_Msg msg)
    {
        var element = Singleton<UserModel>.Instance.OnRetUseSkin(msg);
        Singleton<ElementModel>.Instance.OnELementUpdate(msg.elementInfo);

        if (CultivateSkinView.Instance.IsOpen)
            CultivateSkinView.Instance.RefreshByServer(element);
        if (NewShopView.Instance.IsOpen) NewShopView.Instance.CloseUI();
        if (ModeManager.instant.currentMode != null && ModeManager.instant.currentMode is HomeMode)
        {
            Singleton<MapModel>.Instance.OnRetCreateGuard(msg.elementInfo, true);
            if (showUseSkinEffect)
                HomeMode.instant.showEffect(msg.elementInfo.id);
        }
        EventDispatcher.Instance.DispatchEvent(new GameEvent(GameEvent.Game_Account_Update));
    }

    /// <summary>
    /// Stores the replace type and the caller's layout for the reply handler before AddMsgCall, so
    /// they are overwritten even when the request is refused.
    /// </summary>
    public void RequestReplaceElementFunction(long elementId, int code, int type, DefenseInfo defenseInfoList, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {

        saveType = type;
        replaceID = elementId;
        send = defenseInfoList;
        var result = AddMsgCall<GC_ReplaceElement_Msg>(OnReplaceElementFunction, callBack, needWait);
        RegisterDefaultCB<GC_ReplaceElement_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_ReplaceElement(elementId, code, type, defenseInfoList, needWait);
    }
    /// <summary>
    /// Layout the caller passed to the latest replace request; used by the reply handler when the
    /// replace type is 2.
    /// </summary>
    private static DefenseInfo send;
    public static void OnReplaceElementFunction(GC_ReplaceElement_Msg msg)
    {
        // With type 2 the layout the caller sent is kept; any other type uses the layout the
        // server returned. Both paths update the guard in the user and element models first.
        if (saveType == 2)
        {
            Singleton<UserModel>.Instance.OnChangeGuard(msg.elementInfo);
            Singleton<ElementModel>.Instance.UpdateGuardData(msg.elementInfo);
            Singleton<UserModel>.Instance.ReplaceLayout(send, 0);
        }
        else
        {
            Singleton<UserModel>.Instance.OnChangeGuard(msg.elementInfo);
            Singleton<ElementModel>.Instance.UpdateGuardData(msg.elementInfo);
            Singleton<UserModel>.Instance.ReplaceLayout(msg.defenseInfoList, 0);
        }

    }
    //邮件列表
    public void RequestMailList(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Get_Email_List_Msg>(OnMsgGetMailList, callBack, needWait);
        RegisterDefaultCB<GC_Get_Email_List_Msg>(defaultcb);
        if (result || needWait == false)
            EmailCGMessage.CG_Get_EmailList(needWait);
    }

    public static void OnMsgGetMailList(GC_Get_Email_List_Msg msg)
    {
        Singleton<MailModel>.Instance.OnRetMailList(msg);
    }

    /// <summary>
    /// Push handler registered in Init; hands one mail sent by the server to MailModel.
    /// </summary>
    public static void OnMsgEmailInfoPush(GC_EmailInfoPush_Msg msg)
    {
        Singleton<MailModel>.Instance.OnMsgPushMail(msg.emailInfo);
    }

    //读取邮件
    public void RequestReadMail(long id, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        mailId = id;
        var result = AddMsgCall<GC_Read_Email_Msg>(OnMsgReadMail, callBack, needWait);
        RegisterDefaultCB<GC_Read_Email_Msg>(defaultcb);
        EmailCGMessage.CG_Read_Email(id, needWait);
    }

    public static void OnMsgReadMail(GC_Read_Email_Msg msg)
    {
        Singleton<MailModel>.Instance.OnRetReadMail(mailId);
    }

    //删除所有已删除邮件
    public void RequestDeleteAllMail(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Delete_EmailAll_Msg>(OnMsgDeleteAllMail, callBack, needWait);
        RegisterDefaultCB<GC_Delete_EmailAll_Msg>(defaultcb);
        if (result || needWait == false)
            EmailCGMessage.CG_Delete_EmailAll(needWait);
    }

    public static void OnMsgDeleteAllMail(GC_Delete_EmailAll_Msg msg)
    {
        Singleton<MailModel>.Instance.OnRetDeleteAllMail();
    }

    //删除邮件
    public void RequestDeleteMail(long id, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        mailId = id;
        var result = AddMsgCall<GC_Delete_Email_Msg>(OnMsgDeleteMail, callBack, needWait);
        RegisterDefaultCB<GC_Delete_Email_Msg>(defaultcb);
        if (result || needWait == false)
            EmailCGMessage.CG_Delete_Email(id, needWait);
    }

    public static void OnMsgDeleteMail(GC_Delete_Email_Msg msg)
    {
        Singleton<MailModel>.Instance.OnRetDeleteMail(mailId);
    }

    //一键领取邮件附件
    public void RequestReceiveAllMailItems(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Onekey_Read_Email_Msg>(OnMsgReceiveAllMailItems, callBack, needWait);
        RegisterDefaultCB<GC_Onekey_Read_Email_Msg>(defaultcb);
        if (result || needWait == false)
            EmailCGMessage.CG_Onekey_Read_Email(needWait);
    }

    public static void OnMsgReceiveAllMailItems(GC_Onekey_Read_Email_Msg msg)
    {
        Singleton<MailModel>.Instance.OnRetReceiveAllMailItems();
    }

    //领取单个邮件附件
    public void RequestReceiveMailItems(long id, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        // Stores the mail id for the attachment reply; a single-attachment reply and a read reply
        // arriving together both use this same slot.
        mailId = id;
        var result = AddMsgCall<GC_Receive_Annex_Msg>(OnMsgReceiveMailItems, callBack, needWait);
        RegisterDefaultCB<GC_Receive_Annex_Msg>(defaultcb);
        if (result || needWait == false)
            EmailCGMessage.CG_Receive_Annex(id, needWait);
    }

    public static void OnMsgReceiveMailItems(GC_Receive_Annex_Msg msg)
    {
        Singleton<MailModel>.Instance.OnRetReceiveMailItems(mailId);
    }

    //请求回放
    public void RequestSeeSolution(long recordID, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_SeeSolution_Msg>(OnMsgSeeSolution, callBack, needWait);
        RegisterDefaultCB<GC_SeeSolution_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_SeeSolution(recordID, needWait);
    }

    public static void OnMsgSeeSolution(GC_SeeSolution_Msg msg)
    {
        BattleInterface.SeeSolution(msg.stepList);
    }

    //获得布局消息
    public void RequestGetOneKeyLayout(int mapid, List<int> element, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_GetOnekeyLayoutRet_Msg>(OnMsgGetOnKeyLayout, callBack, needWait);
        RegisterDefaultCB<GC_GetOnekeyLayoutRet_Msg>(defaultcb);
        if (mapid != 0)
        {
            if (result || needWait == false)
                RoleCGMessage.CG_GetOnekeyLayout(mapid, element, true);
        }
        else
        {
            if (result || needWait == false)
                RoleCGMessage.CG_GetOnekeyLayout(NewMapID, element, true);
        }
    }

    /// <summary>
    /// Map id from the latest advance-map or change-map reply. It is read when saving a map, when
    /// fetching a one-key layout with mapid 0, and when setting the user's map id.
    /// </summary>
    public static int NewMapID = 0;
    /// <summary>
    /// Layout returned by ReplaceLayout for the latest one-key-layout reply; null until the first
    /// one arrives.
    /// </summary>
    public static DefenseInfo newDefense = null;
    /// <summary>
    /// Sets the user's map to NewMapID, applies the server layout with NewLayoutType, and keeps the
    /// result in newDefense. It then resets NewLayoutType, so a value set beforehand applies to one
    /// reply only.
    /// </summary>
    private static void OnMsgGetOnKeyLayout(GC_GetOnekeyLayoutRet_Msg msg)
    {

        Singleton<UserModel>.Instance.SetMapID(NewMapID);
        DefenseInfo target = Singleton<UserModel>.Instance.ReplaceLayout(msg.defenseInfoList, NewLayoutType);
        newDefense = target;
        NewLayoutType = 0;
    }

    /// <summary>
    /// Layout type passed to ReplaceLayout for the next one-key-layout reply; back to 0 after each
    /// such reply.
    /// </summary>
    public static int NewLayoutType = 0;

    //拿被攻击记录
    public void RequestAttackedRemindList(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_GetAttackedRemindList_Msg>(OnMsgSampleRecord, callback, needWait);
        RegisterDefaultCB<GC_GetAttackedRemindList_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_GetAttackedRemindList(needWait);
    }

    //读取被攻击记录
    public void RequestBeAttackTip(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_SeeAttackedRecord_Msg>(OnMsgSampleRecord, callback, needWait);
        RegisterDefaultCB<GC_SeeAttackedRecord_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_SeeAttackedRecord(beAttacklist, needWait);
    }

    //被攻击记录
    private static void OnMsgSampleRecord(GC_SeeAttackedRecord_Msg msg)
    {
        Singleton<UserModel>.Instance.OnRefreshSampleRecord(msg);
    }
    //请求微信分享任务
    public void RequestWXShareTask(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_ShareTask_Msg>(OnWXShareTask, callback, needWait);
        RegisterDefaultCB<GC_ShareTask_Msg>(defaultcb);
        if (result || needWait == false)
            DailytaskCGMessage.CG_ShareTask(needWait);
    }

    private static void OnWXShareTask(GC_ShareTask_Msg msg)
    {

    }

    /// <summary>
    /// GC_Show_Activity_Msg is also registered in Init with OnMsgActivity, which stays the stored
    /// handler after Init has run. Both call ActivityModel.InitData, so the outcome is the same.
    /// </summary>
    public void RequestAllActive(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Show_Activity_Msg>(OnAllActive, callback, needWait);
        RegisterDefaultCB<GC_Show_Activity_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Show_Activity(needWait);
    }
    private static void OnAllActive(GC_Show_Activity_Msg msg)
    {
        Singleton<ActivityModel>.Instance.InitData(msg);
    }

    //活动推送----------------------------------------------------------------------
    //7日活动显示
    public void RequestActiveSevenDays(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Show_SevenDaysActivity_Msg>(OnActiveSevenDays, callback, needWait);
        RegisterDefaultCB<GC_Show_SevenDaysActivity_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Show_SevenDaysActivity(needWait);
    }

    private static void OnActiveSevenDays(GC_Show_SevenDaysActivity_Msg msg)
    {
        Singleton<ActivityModel>.Instance.InitSevenDayData(msg);
    }

    public void RequestActiveSevenDaysReward(int day, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Reward_SevenDaysActivity_Msg>(OnActiveSevenDaysReward, callback, needWait);
        RegisterDefaultCB<GC_Reward_SevenDaysActivity_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Reward_SevenDaysActivity(day, needWait);
    }
    private static void OnActiveSevenDaysReward(GC_Reward_SevenDaysActivity_Msg msg)
    {
        Singleton<ActivityModel>.Instance.ShowGetReward(msg.rewardList);
    }

    //日常签到显示
    public void RequestActiveDaySignIn(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Show_DaySignInActivity_Msg>(OnActiveDaySignIn, callback, needWait);
        RegisterDefaultCB<GC_Show_DaySignInActivity_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Show_DaySignInActivity(needWait);
    }

    private static void OnActiveDaySignIn(GC_Show_DaySignInActivity_Msg msg)
    {
        Singleton<ActivityModel>.Instance.InitEveryDayData(msg);
    }

    public void RequestActiveDaySignInReward(int month, int day, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Reward_DaySignInActivity_Msg>(OnActiveDaySignInReward, callback, needWait);
        RegisterDefaultCB<GC_Reward_DaySignInActivity_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Reward_DaySignInActivity(month, day, needWait);
    }
    private static void OnActiveDaySignInReward(GC_Reward_DaySignInActivity_Msg msg)
    {
        Singleton<ActivityModel>.Instance.ShowGetReward(msg.rewardList);
    }

    //微信评论分享
    public void RequestActivityShareReward(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Get_EvaluationSharing_ActivityReward_Msg>(OnShareReward, callback, needWait);
        RegisterDefaultCB<GC_Get_EvaluationSharing_ActivityReward_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Get_EvaluationSharing_ActivityReward(needWait);
    }

    private static void OnShareReward(GC_Get_EvaluationSharing_ActivityReward_Msg msg)
    {
        Singleton<ShareModel>.Instance.ShowReward(msg);
    }

    public void RequestActivityShareInfo(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Get_EvaluationSharing_ActivityInfo_Msg>(OnActivityShareInfo, callback, needWait);
        RegisterDefaultCB<GC_Get_EvaluationSharing_ActivityInfo_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Get_EvaluationSharing_ActivityInfo(needWait);
    }

    private static void OnActivityShareInfo(GC_Get_EvaluationSharing_ActivityInfo_Msg msg)
    {
        Singleton<ShareModel>.Instance.InitData(msg);
    }

    public void RequestActivityShareState(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Get_EvaluationSharing_ActivitySaveState_Msg>(OnActivityShareState, callback, needWait);
        RegisterDefaultCB<GC_Get_EvaluationSharing_ActivitySaveState_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Get_EvaluationSharing_ActivitySaveState(needWait);
    }

    private static void OnActivityShareState(GC_Get_EvaluationSharing_ActivitySaveState_Msg msg)
    {
        Singleton<ShareModel>.Instance.UpdateState();
    }

    //充一送一
    public void RequestDayRechargeActivity(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_DayRechargeActivity_Msg>(OnDayRechargeActivity, callback, needWait);
        RegisterDefaultCB<GC_DayRechargeActivity_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_DayRechargeActivity(needWait);
    }

    private static void OnDayRechargeActivity(GC_DayRechargeActivity_Msg msg)
    {
        Singleton<ActivityModel>.Instance.InitDRData(msg);
    }

    /// <summary>
    /// Sends whatever AddMsgCall returns, even when a duplicate waiting request was refused.
    /// </summary>
    public void RequestDayRechargeActivityReward(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Show_DayRechargeActivityReward_Msg>(OnDayRechargeActivityReward, callback, needWait);
        RegisterDefaultCB<GC_Show_DayRechargeActivityReward_Msg>(defaultcb);
        ActivityCGMessage.CG_Show_DayRechargeActivityReward(needWait);
    }

    /// <summary>
    /// Shows the rewards and then updates the recharge-activity state; also reached by server
    /// pushes through the registration in Init.
    /// </summary>
    private static void OnDayRechargeActivityReward(GC_Show_DayRechargeActivityReward_Msg msg)
    {
        Singleton<ActivityModel>.Instance.showDrReward(msg.rewardList);
        Singleton<ActivityModel>.Instance.updateDr();
    }

    public void RequestDayRechargeGetBoxReward(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_GetBoxReward_Msg>(OnDayRechargeGetBoxReward, callback, needWait);
        RegisterDefaultCB<GC_GetBoxReward_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_GetBoxReward(needWait);
    }
    private static void OnDayRechargeGetBoxReward(GC_GetBoxReward_Msg msg)
    {
        Singleton<ActivityModel>.Instance.showDrReward(msg.rewardList);
    }

    /// <summary>
    /// Push handler registered in Init; only updates the first-recharge state, while
    /// OnFirstRechargeReward also shows the rewards.
    /// </summary>
    private static void OnFirstRecharge(GC_FirstCharge_Msg msg)
    {
        Singleton<RechargeModel>.Instance.RefreshFirstRechargeState(msg.state);
    }

    public void RequestFirstRechargeReward(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Reward_FirstCharge_Msg>(OnFirstRechargeReward, callback, needWait);
        RegisterDefaultCB<GC_Reward_FirstCharge_Msg>(defaultcb);
        if (result || needWait == false)
            ChargeCGMessage.CG_Reward_FirstCharge(needWait);
    }

    private static void OnFirstRechargeReward(GC_Reward_FirstCharge_Msg msg)
    {
        Singleton<RechargeModel>.Instance.RefreshFirstRechargeState(msg.state);
        Singleton<RechargeModel>.Instance.GetFirstRechargeRewardView(msg.rewardList);
    }

    //开启抽奖
    public void RequestActiveFishShop(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Show_LuckShopInfo_Msg>(OnActiveFishShop, callback, needWait);
        RegisterDefaultCB<GC_Show_LuckShopInfo_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Show_LuckShopInfo(needWait);
    }

    private static void OnActiveFishShop(GC_Show_LuckShopInfo_Msg msg)
    {
        Singleton<FishShopMgr>.Instance.InitData(msg.ids);
    }

    //购买抽奖
    public void RequestActiveBuyFish(int id, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Buy_LuckShop_Msg>(OnActiveBuyFish, callback, needWait);
        RegisterDefaultCB<GC_Buy_LuckShop_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Buy_LuckShop(id, needWait);
    }
    private static void OnActiveBuyFish(GC_Buy_LuckShop_Msg msg)
    {
        Singleton<FishShopMgr>.Instance.ShowReward(msg.rewardList);
    }

    //刷新界面
    public void RequestActiveLotteryData(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Show_LuckDrawInfo_Msg>(OnActiveLottery, callback, needWait);
        RegisterDefaultCB<GC_Show_LuckDrawInfo_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Show_LuckDrawInfo(needWait);
    }

    private static void OnActiveLottery(GC_Show_LuckDrawInfo_Msg msg)
    {
        Singleton<LotteryMgr>.Instance.InitBoxDoneList(msg);
    }

    public void RequestActiveDoLottery(int type, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Use_LuckDraw_Msg>(OnActiveDoLottery, callback, needWait);
        RegisterDefaultCB<GC_Use_LuckDraw_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Use_LuckDraw(type, needWait);
    }

    private static void OnActiveDoLottery(GC_Use_LuckDraw_Msg msg)
    {
        Singleton<LotteryMgr>.Instance.SetLotteryReward(msg.rewardList);
    }

    public void RequestActiveLotteryReward(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Reward_LuckDraw_Msg>(OnActiveLotteryReward, callback, needWait);
        RegisterDefaultCB<GC_Reward_LuckDraw_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Reward_LuckDraw(needWait);
    }

    private static void OnActiveLotteryReward(GC_Reward_LuckDraw_Msg msg)
    {
    }

    public void RequestActiveLotteryRewardCount(int count, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Reward_LuckDrawCount_Msg>(OnActiveLotteryRewardCount, callback, needWait);
        RegisterDefaultCB<GC_Reward_LuckDrawCount_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Reward_LuckDrawCount(count, needWait);
    }

    private static void OnActiveLotteryRewardCount(GC_Reward_LuckDrawCount_Msg msg)
    {
        Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, msg.rewardList, 0, null);
    }

    //月卡
    public void RequestActiveVip(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Show_Card_Msg>(OnActiveVip, callback, needWait);
        RegisterDefaultCB<GC_Show_Card_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Show_Card(needWait);
    }

    private static void OnActiveVip(GC_Show_Card_Msg msg)
    {
        Singleton<ActivityModel>.Instance.UpdateVipInfo(msg);
    }

    public void RequestActiveVipReward(int type, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Reward_Card_Msg>(OnActiveVipReward, callback, needWait);
        RegisterDefaultCB<GC_Reward_Card_Msg>(defaultcb);
        if (result || needWait == false)
            ActivityCGMessage.CG_Reward_Card(type, needWait);
    }

    private static void OnActiveVipReward(GC_Reward_Card_Msg msg)
    {
        Singleton<ActivityModel>.Instance.GetVipReward(msg);
    }

    public void RequestRename(string newname, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Rename_Msg>(OnMsgRename, callback, needWait);
        RegisterDefaultCB<GC_Rename_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_Rename(newname, needWait);
    }

    private static void OnMsgRename(GC_Rename_Msg msg)
    {
        Singleton<UserModel>.Instance.ReName(msg);
    }

    public void RequestCDKCard(string cdk, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Draw_Cdk_Msg>(OnMsgCDK, callback, needWait);
        RegisterDefaultCB<GC_Draw_Cdk_Msg>(defaultcb);
        if (result || needWait == false)
            CdkCGMessage.CG_Draw_Cdk(cdk, needWait);
    }

    /// <summary>
    /// cdkCode 1 shows the redeemed items; 2, 3 and 4 show error alerts; any other code shows
    /// nothing. These codes come in a reply whose feedback was zero or more, since negative
    /// feedback never reaches the handler.
    /// </summary>
    private static void OnMsgCDK(GC_Draw_Cdk_Msg msg)
    {
        switch (msg.cdkCode)
        {
        case 1://success
            Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, msg.itemList, 0, null);
            break;
        case 2:
            DebugManager.AlertMsg("兑换码错误", true);
            break;
        case 3:
            DebugManager.AlertMsg("兑换码已使用", true);
            break;
        case 4:
            DebugManager.AlertMsg("兑换码已过期", true);
            break;
        }
    }

    public void RequestPersonMsg(Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_RoleInfo_Msg>(PersonMsg, callBack, needWait);
        RegisterDefaultCB<GC_RoleInfo_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_RoleInfo(needWait);
    }

    static void PersonMsg(GC_RoleInfo_Msg msg)
    {
        Singleton<UserModel>.Instance.OnUpdatePersonInfo(msg);
    }

    public void RequestOtherPlayerInfo(long uid, Action callBack = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Get_RoleInfo_Msg>(OnGetPlayerInfo, callBack, needWait);
        RegisterDefaultCB<GC_Get_RoleInfo_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_Get_RoleInfo(uid, needWait);
    }

    static void OnGetPlayerInfo(GC_Get_RoleInfo_Msg msg)
    {
        Singleton<UserModel>.Instance.UpdateOtherPlayerInfo(msg);
    }
    /// <summary>
    /// Passes needWait to AddMsgCall but always sends with waiting off and ignores its result.
    /// GC_Refresh_Msg never enters the wait table, so this call never raises the connection-wait
    /// state.
    /// </summary>
    public void RefreshStatus(Action cb = null, Action defaultcb = null, bool needWait = true)
    {
        AddMsgCall<GC_Refresh_Msg>(RefreshMsg, cb, needWait);
        RegisterDefaultCB<GC_Refresh_Msg>(defaultcb);
        RoleCGMessage.CG_Refresh(false);
    }

    static void RefreshMsg(GC_Refresh_Msg msg)
    {
    }

    /// <summary>
    /// Sends a long-press save and waits for GC_SaveLongPress_Msg. That type is also registered in
    /// Init, so pushes of it update the long-press list too.
    /// </summary>
    public void RequestRefreshStatus(int code, Action cb = null, Action cb1 = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_SaveLongPress_Msg>(OnMsgLong, cb, needWait);
        if (result || needWait == false)
            RoleCGMessage.CG_SaveLongPress(code, needWait);
    }

    static void OnMsgLong(GC_SaveLongPress_Msg msg)
    {
        Singleton<UserModel>.Instance.UpdateLongPress(msg.longPressList);
    }

    /// <summary>
    /// Registers no failure callback, so a rejected report only shows the error message.
    /// </summary>
    public void RequestReport(int type, long selfuid, long beUid, string committype, string content, long recordUId, Action cb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Report_Msg>(OnReportMsg, cb, needWait);
        if (result || needWait == false)
            RoleCGMessage.CG_Report(type, selfuid, beUid, committype, content, recordUId, needWait);
    }

    private static void OnReportMsg(GC_Report_Msg msg)
    {
        DebugManager.AlertMsg("已成功举报", true);
    }

    /// <summary>
    /// forceLayout is stored after AddMsgCall, even when the request is refused and not sent, so
    /// the next force-save reply applies the latest layout given here.
    /// </summary>
    public void RequestForceLayout(DefenseInfo layout, Action cb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_ForceSaveLayout_Msg>(OnForceLayout, cb, needWait);
        forceLayout = layout;
        if (result || needWait == false)
            RoleCGMessage.CG_ForceSaveLayout(layout, needWait);
    }
    static DefenseInfo forceLayout = null;

    /// <summary>
    /// Rewards from the latest successful forced layout save, kept for other code to read.
    /// </summary>
    public static List<ShowItemInfo> rewardList;

    /// <summary>
    /// Acts only while a forced layout is stored, then clears it, so a second reply for the same
    /// request changes nothing. The reward list is kept and the user model's force flag is cleared.
    /// </summary>
    private static void OnForceLayout(GC_ForceSaveLayout_Msg msg)
    {
        if (forceLayout != null)
        {
            Singleton<UserModel>.Instance.ReplaceLayout(forceLayout, 0);
            rewardList = msg.rewardList;
            forceLayout = null;
            Singleton<UserModel>.Instance.NeedForceLayout = false;
        }
    }

    /// <summary>
    /// Sends the heartbeat whatever AddMsgCall returns. Heartbeats are never logged by AddMsgCall,
    /// never enter the wait table, and skip NewServingFinish when received.
    /// </summary>
    public void RequestHeart(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Heartbeat_Msg>(OnMsgHeart, callback, needWait);
        RegisterDefaultCB<GC_Heartbeat_Msg>(defaultcb);
        CommonCGMessage.CG_Heartbeat(needWait);
    }

    private static void OnMsgHeart(GC_Heartbeat_Msg msg)
    {
    }


    /// <summary>
    /// The PVE requests register no failure callback, so negative feedback on their replies only
    /// shows the error.
    /// </summary>
    public void RequestPVEInfo(int type, Action cb = null, bool needWait = true)
    {

        var result = AddMsgCall<GC_Pve_Info_Msg>(PVEInfo, cb, needWait);
        if (result || needWait == false)
            RoleCGMessage.CG_Pve_Info(type, needWait);
    }

    static void PVEInfo(GC_Pve_Info_Msg pve)
    {
        PVEModel.Instance.PVEInfo(pve);
    }
    public void RequestPVEBegin(int type, int level, Action cb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Pve_Begin_Msg>(PVEBegin, cb, needWait);
        if (result || needWait == false)
            RoleCGMessage.CG_Pve_Begin(type, level, needWait);
    }

    /// <summary>
    /// Builds the PVE map with the player's own cat level and skin before the PVE model starts the
    /// level.
    /// </summary>
    static void PVEBegin(GC_Pve_Begin_Msg pve)
    {
        ElementDataInfo element = Singleton<ElementModel>.Instance.GetOnlyElement(UnitType.Cat);
        Singleton<MapModel>.Instance.InitPlayerMap(pve.mapId, pve.battleLayoutInfoList, element.Level, element.DataMsg.useSkin);
        PVEModel.Instance.PVEBegin(pve);
    }

    public void RequestPVEPlan(int type, int level, Action cb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Pve_Plan_Msg>(PVEPlan, cb, needWait);
        if (result || needWait == false)
            RoleCGMessage.CG_Pve_Plan(type, level, needWait);
    }

    /// <summary>
    /// Same map setup as PVEBegin, followed by the PVE model's plan handling.
    /// </summary>
    static void PVEPlan(GC_Pve_Plan_Msg pve)
    {
        ElementDataInfo element = Singleton<ElementModel>.Instance.GetOnlyElement(UnitType.Cat);
        Singleton<MapModel>.Instance.InitPlayerMap(pve.mapId, pve.battleLayoutInfoList, element.Level, element.DataMsg.useSkin);
        PVEModel.Instance.PVEPlan(pve);
    }

    public void RequestPVESeeSolution(int type, int level, Action cb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Pve_SeeSolution_Msg>(PVESolution, cb, needWait);
        if (result || needWait == false)
            RoleCGMessage.CG_Pve_SeeSolution(type, level, needWait);
    }
    static void PVESolution(GC_Pve_SeeSolution_Msg msg)
    {
        BattleInterface.SeeSolution(msg.stepList);
    }

    public void RequestPVEAgain(int type, int level, Action cb = null, bool needWait = true)
    {

        var result = AddMsgCall<GC_Pve_Again_Msg>(PVEAgain, cb, needWait);
        if (result || needWait == false)
            RoleCGMessage.CG_Pve_Again(type, level, needWait);
    }

    static void PVEAgain(GC_Pve_Again_Msg pve)
    {
    }

    public void RequsetPVEWin(int type, int level, int star, List<byte> steps, Action cb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Pve_Win_Msg>(PVEWin, cb, needWait);
        if (result || needWait == false)
            RoleCGMessage.CG_Pve_Win(type, level, star, steps, needWait);
    }
    static void PVEWin(GC_Pve_Win_Msg pve)
    {
        PVEModel.Instance.PVEWin(pve);
    }

    public void RequestPVEDouble(int type, int level, int stars, Action cb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Pve_DoubleCar_Msg>(PVEDouble, cb, needWait);
        if (result || needWait == false)
            RoleCGMessage.CG_Pve_DoubleCar(type, level, stars, needWait);
    }
    /// <summary>
    /// Writes the same shared mul field that the PVP double-card reply uses.
    /// </summary>
    static void PVEDouble(GC_Pve_DoubleCar_Msg pve)
    {
        mul = pve.mul;
    }

    public void RequestPVEStars(int type, int boxId, Action cb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Pve_StarReward_Msg>(PVEStarReward, cb, needWait);
        if (result || needWait == false)
            RoleCGMessage.CG_Pve_StarReward(type, boxId, needWait);
    }

    static void PVEStarReward(GC_Pve_StarReward_Msg pve)
    {
        PVEModel.Instance.PVERewardList(pve.rewardList);
    }

    public void RequestSendChat(int type, long uuid, string msg, Action cb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Chat_Send_Msg>(ChatMsg, cb, needWait);
        if (result || needWait == false)
            ChatCGMessage.CG_Chat_Send(type, uuid, msg, needWait);
    }

    /// <summary>
    /// Empty handler; a sent chat message is acted on only through the caller's success callback.
    /// </summary>
    static void ChatMsg(GC_Chat_Send_Msg msg)
    {
    }

    /// <summary>
    /// Always sends with waiting off. GC_Chat_Refresh_Msg is kept out of the wait table, so
    /// refreshing chat never raises the wait state.
    /// </summary>
    public void RefreshChatRecord(int type, Action cb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Chat_Refresh_Msg>(ChatRefresh, cb, needWait);
        if (result || needWait == false)
            ChatCGMessage.CG_Chat_Refresh(type, false);
    }

    static void ChatRefresh(GC_Chat_Refresh_Msg msg)
    {
        Singleton<ChatModel>.Instance.Update(msg.msgs);
    }

    /// <summary>
    /// State value saved by RequestTestLog for OnTestLog.
    /// </summary>
    static int state1 = 0;

    /// <summary>
    /// Sends whatever AddMsgCall returns, after storing state for the reply handler.
    /// </summary>
    public void RequestTestLog(long uid, int state, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_GetOtherDefenseRecordList_Msg>(OnTestLog, callback, needWait);
        state1 = state;
        RegisterDefaultCB<GC_GetOtherDefenseRecordList_Msg>(defaultcb);
        RoleCGMessage.CG_GetOtherDefenseRecordList(uid, state, needWait);
    }

    private static void OnTestLog(GC_GetOtherDefenseRecordList_Msg msg)
    {
        Singleton<LogModel>.Instance.UpdateTestLog(state1, msg.defenseRecordInfoList);
    }

    /// <summary>
    /// Sends whatever AddMsgCall returns. The reply builds the defender's map and stores the
    /// solution the same way the defense-record playback does.
    /// </summary>
    public void RequestOther(long uid, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_GetOtherDefenseRecordSolution_Msg>(OnTestSolution, callback, needWait);
        RegisterDefaultCB<GC_GetOtherDefenseRecordSolution_Msg>(defaultcb);
        RoleCGMessage.CG_GetOtherDefenseRecordSolution(uid, needWait);
    }
    private static void OnTestSolution(GC_GetOtherDefenseRecordSolution_Msg msg)
    {
        Singleton<MapModel>.Instance.InitPlayerMap(msg.defendMapid, msg.battleLayoutInfoList, msg.attackMeowLv, msg.attackMeowSkin);
        Singleton<PlayerModel>.Instance.WriteNewSolution(msg);
    }

    public void RequestAI(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_AIInfo_Msg>(OnMsgAI, callback, needWait);
        RegisterDefaultCB<GC_AIInfo_Msg>(defaultcb);
        if (result || needWait == false)
            RoleCGMessage.CG_AIInfo(needWait);
    }

    /// <summary>
    /// Last AI info string from the server; empty until the first reply arrives.
    /// </summary>
    public static string aiinfo = string.Empty;

    private static void OnMsgAI(GC_AIInfo_Msg msg)
    {
        aiinfo = msg.aiInfo;
    }

    public void RequestUnionRecommendList(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_Recommend_Msg>(OnGuildRecommend, callback, needWait);
        RegisterDefaultCB<GC_Guild_Recommend_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_Recommend(needWait);
    }

    private static void OnGuildRecommend(GC_Guild_Recommend_Msg msg)
    {
        Singleton<UnionModel>.Instance.RecommendListCall(msg.info);
    }

    public void RequestSearchUnion(long id, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_Search_Msg>(OnGuildSearch, callback, needWait);
        RegisterDefaultCB<GC_Guild_Search_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_Search(id, needWait);
    }

    private static void OnGuildSearch(GC_Guild_Search_Msg msg)
    {
        Singleton<UnionModel>.Instance.BackSingleUnion(msg.info);
    }

    public void RequestCreateUnion(string name, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_Create_Msg>(OnGuildCreate, callback, needWait);
        RegisterDefaultCB<GC_Guild_Create_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_Create(name, needWait);
    }

    private static void OnGuildCreate(GC_Guild_Create_Msg msg)
    {
        Singleton<UserModel>.Instance.ReUnionID(msg.guildId);
        Singleton<UnionModel>.Instance.CreateUnionBack(msg.guildId);
    }

    public void RequestGuildInfo(long id, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_Info_Msg>(OnGuildInfo, callback, needWait);
        RegisterDefaultCB<GC_Guild_Info_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_Info(id, needWait);
    }

    private static void OnGuildInfo(GC_Guild_Info_Msg msg)
    {
        Singleton<UnionModel>.Instance.GetGuildInfoBack(msg);
    }

    public void RequestGuildAppoint(int position, long id, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_Appoint_Msg>(OnGuildAppoint, callback, needWait);
        RegisterDefaultCB<GC_Guild_Appoint_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_Appoint(position, id, needWait);
    }
    private static void OnGuildAppoint(GC_Guild_Appoint_Msg msg)
    {

    }

    public void RequestGuildApply(long id, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_Apply_Msg>(OnGuildApply, callback, needWait);
        RegisterDefaultCB<GC_Guild_Apply_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_Apply(id, needWait);
    }
    /// <summary>
    /// isQuick is computed before ReUnionID stores the new id. It is true only for a positive id
    /// while UnionModel reports no union and the union centre panel is open.
    /// </summary>
    private static void OnGuildApply(GC_Guild_Apply_Msg msg)
    {
        var isQuick = msg.id > 0 && !Singleton<UnionModel>.Instance.HaveUnion && UnionCenterView.Instance.IsOpen;
        Singleton<UserModel>.Instance.ReUnionID(msg.id);
        Singleton<UnionModel>.Instance.ApplyJoinUnionCall(msg.id, isQuick);
    }

    public void RequestGuildCheckList(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_CheckList_Msg>(OnGuildCheckList, callback, needWait);
        RegisterDefaultCB<GC_Guild_CheckList_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_CheckList(needWait);
    }

    /// <summary>
    /// An empty check list is ignored, so the model keeps its previous list.
    /// </summary>
    private static void OnGuildCheckList(GC_Guild_CheckList_Msg msg)
    {
        if (msg.roleList.Count > 0)
            Singleton<UnionModel>.Instance.UnionCheckListCall(msg.roleList);
    }

    public void RequestGuildCheck(long uid, int value, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_Check_Msg>(OnGuildCheck, callback, needWait);
        RegisterDefaultCB<GC_Guild_Check_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_Check(uid, value, needWait);
    }

    private static void OnGuildCheck(GC_Guild_Check_Msg msg)
    {

    }

    public void RequestGuildOut(int outType, long uid, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_Out_Msg>(OnGuildOut, callback, needWait);
        RegisterDefaultCB<GC_Guild_Out_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_Out(outType, uid, needWait);
    }
    private static void OnGuildOut(GC_Guild_Out_Msg msg)
    {

    }

    public void RequestGuildRename(string newName, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_Rename_Msg>(OnGuildRename, callback, needWait);
        RegisterDefaultCB<GC_Guild_Rename_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_Rename(newName, needWait);
    }
    private static void OnGuildRename(GC_Guild_Rename_Msg msg)
    {

    }

    public void RequestGuildUpdatePic(int picId, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_UpdatePic_Msg>(OnGuildUpdatePic, callback, needWait);
        RegisterDefaultCB<GC_Guild_UpdatePic_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_UpdatePic(picId, needWait);
    }
    private static void OnGuildUpdatePic(GC_Guild_UpdatePic_Msg msg)
    {

    }

    public void RequestGuildUpdateInfo(int checkType, int cup, string desc, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_UpdateInfo_Msg>(OnGuildUpdateInfo, callback, needWait);
        RegisterDefaultCB<GC_Guild_UpdateInfo_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_UpdateInfo(checkType, cup, desc, needWait);
    }
    private static void OnGuildUpdateInfo(GC_Guild_UpdateInfo_Msg msg)
    {

    }

    public void RequestGuildSetting(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_Setting_Msg>(OnGuildSetting, callback, needWait);
        RegisterDefaultCB<GC_Guild_Setting_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_Setting(needWait);
    }

    private static void OnGuildSetting(GC_Guild_Setting_Msg msg)
    {
        Singleton<UnionModel>.Instance.UnionSetting(msg);
    }

    public void RequestGuildBoxInfo(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_BoxInfo_Msg>(OnGuildBoxInfo, callback, needWait);
        RegisterDefaultCB<GC_Guild_BoxInfo_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_BoxInfo(needWait);
    }
    private static void OnGuildBoxInfo(GC_Guild_BoxInfo_Msg msg)
    {
        Singleton<UnionModel>.Instance.RefreshUnionBoxInfo(msg);
    }

    public void RequestGuildBoxReward(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_BoxReward_Msg>(OnGuildBoxReward, callback, needWait);
        RegisterDefaultCB<GC_Guild_BoxReward_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_BoxReward(needWait);
    }

    /// <summary>
    /// Marks the current union box state as 2, shows the received items, and removes the union-box
    /// red point.
    /// </summary>
    private static void OnGuildBoxReward(GC_Guild_BoxReward_Msg msg)
    {

        Singleton<UnionModel>.Instance.CurUnionBoxInfo.state = 2;
        Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, msg.itemList, -3500, null);
        Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.UnionBox, -1);
    }

    /// <summary>
    /// Only needWait reaches the outgoing message; checkType, cup and desc are not sent.
    /// </summary>
    public void RequestGuildRoleChange(int checkType, int cup, string desc, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_RoleChange_Msg>(OnGuildRoleChange, callback, needWait);
        RegisterDefaultCB<GC_Guild_RoleChange_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_RoleChange(needWait);
    }
    /// <summary>
    /// Stores the union id from the message before UnionModel applies the new position; also
    /// reached by pushes through the registration in Init.
    /// </summary>
    private static void OnGuildRoleChange(GC_Guild_RoleChange_Msg msg)
    {
        Singleton<UserModel>.Instance.ReUnionID(msg.id);
        Singleton<UnionModel>.Instance.UnionRoleChangeCall(msg.id, msg.position);
    }

    public void RequestGuildPicList(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Guild_PicList_Msg>(OnGuildPicList, callback, needWait);
        RegisterDefaultCB<GC_Guild_PicList_Msg>(defaultcb);
        if (result || needWait == false)
            GuildCGMessage.CG_Guild_PicList(needWait);
    }
    private static void OnGuildPicList(GC_Guild_PicList_Msg msg)
    {
        Singleton<UnionModel>.Instance.UnionPicList(msg.picList);
    }



    public void RequestFriendList(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Gayfriend_List_Msg>(OnFriendList, callback, needWait);
        RegisterDefaultCB<GC_Gayfriend_List_Msg>(defaultcb);
        if (result || needWait == false)
            GayfriendCGMessage.CG_Gayfriend_List(needWait);
    }

    private static void OnFriendList(GC_Gayfriend_List_Msg msg)
    {
        Singleton<FriendModel>.Instance.UpdateFriendList(msg);
    }

    public void RequestFriendApply(long uid, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Gayfriend_Apply_Msg>(OnFriendApply, callback, needWait);
        RegisterDefaultCB<GC_Gayfriend_Apply_Msg>(defaultcb);
        if (result || needWait == false)
            GayfriendCGMessage.CG_Gayfriend_Apply(uid, needWait);
    }

    private static void OnFriendApply(GC_Gayfriend_Apply_Msg msg)
    {

    }

    public void RequestFriendDelete(long uid, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Gayfriend_Delete_Msg>(OnFriendDelete, callback, needWait);
        RegisterDefaultCB<GC_Gayfriend_Delete_Msg>(defaultcb);
        if (result || needWait == false)
            GayfriendCGMessage.CG_Gayfriend_Delete(uid, needWait);
    }

    private static void OnFriendDelete(GC_Gayfriend_Delete_Msg msg)
    {

    }

    public void RequestFriendCheckList(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Gayfriend_CheckList_Msg>(OnFriendCheckList, callback, needWait);
        RegisterDefaultCB<GC_Gayfriend_CheckList_Msg>(defaultcb);
        if (result || needWait == false)
            GayfriendCGMessage.CG_Gayfriend_CheckList(needWait);
    }

    private static void OnFriendCheckList(GC_Gayfriend_CheckList_Msg msg)
    {
        Singleton<FriendModel>.Instance.UpdateFriendRequestList(msg.gayfriendList);
    }

    public void RequestFriendCheck(int type, long uid, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Gayfriend_Check_Msg>(OnFriendCheck, callback, needWait);
        RegisterDefaultCB<GC_Gayfriend_Check_Msg>(defaultcb);
        if (result || needWait == false)
            GayfriendCGMessage.CG_Gayfriend_Check(type, uid, needWait);
    }

    private static void OnFriendCheck(GC_Gayfriend_Check_Msg msg)
    {

    }

    public void RequestFriendRecommend(Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Gayfriend_Recommend_Msg>(OnFriendRecommend, callback, needWait);
        RegisterDefaultCB<GC_Gayfriend_Recommend_Msg>(defaultcb);
        if (result || needWait == false)
            GayfriendCGMessage.CG_Gayfriend_Recommend(needWait);
    }

    private static void OnFriendRecommend(GC_Gayfriend_Recommend_Msg msg)
    {
        Singleton<FriendModel>.Instance.UpdateFriendRecommendList(msg);
    }

    public void RequestFriendSearch(long uid, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Gayfriend_Search_Msg>(OnFriendSearch, callback, needWait);
        RegisterDefaultCB<GC_Gayfriend_Search_Msg>(defaultcb);
        if (result || needWait == false)
            GayfriendCGMessage.CG_Gayfriend_Search(uid, needWait);
    }

    private static void OnFriendSearch(GC_Gayfriend_Search_Msg msg)
    {
        Singleton<FriendModel>.Instance.UpdateSearchFriend(msg.gayfriend);
    }

    public void RequestFriendGive(long uid, Action callback = null, Action defaultcb = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_Gayfriend_Give_Msg>(OnFriendGive, callback, needWait);
        RegisterDefaultCB<GC_Gayfriend_Give_Msg>(defaultcb);
        if (result || needWait == false)
            GayfriendCGMessage.CG_Gayfriend_Give(uid, needWait);
    }

    private static void OnFriendGive(GC_Gayfriend_Give_Msg msg)
    {

    }

    /// <summary>
    /// Clears any failure callback for GC_LeaveMessage_Msg, then sends id together with the attack
    /// record id and player id read from PlayerModel.
    /// </summary>
    public void RequestRemind(int id, Action callback = null, bool needWait = true)
    {
        var result = AddMsgCall<GC_LeaveMessage_Msg>(OnRemindMsg, callback, needWait);
        RegisterDefaultCB<GC_LeaveMessage_Msg>(null);
        if (result || needWait == false)
            RoleCGMessage.CG_LeaveMessage(id, Singleton<PlayerModel>.Instance.AtttackRecordID, Singleton<PlayerModel>.Instance.Id, needWait);
    }

    private static void OnRemindMsg(GC_LeaveMessage_Msg msg)
    {

    }
    #endregion

    #region  容错处理
    /// <summary>
    /// Returns false for any negative feedback, after showing the error that TCommonErrorManager
    /// gives for that code and running the type's failure callback if one is registered. Zero and
    /// positive codes return true with no side effects. Example: feedback -1006 opens the stop
    /// reminder, runs the stored failure callback, and HandleOnMsg then skips the handler and drops
    /// the success callback.
    /// </summary>
    static bool CheckMessage(Type type, int feedback)
    {

        if (feedback < 0)
        {
            TCommonError err = Singleton<TCommonErrorManager>.Instance.GetItem(feedback);
            ShowErrorMessage(err);
            if (defaultCallB.ContainsKey(type))
            {
                Action action = defaultCallB[type];
                if (action != null)
                {
                    Debugger.LogWarnning.Invoke("Excute ==== > 执行失败回调");
                    action.Invoke();
                }
            }
            return false;
        }

        return true;
    }


    /// <summary>
    /// A null callback removes any earlier failure callback for T, so a request without one does
    /// not inherit a callback from an earlier request. Otherwise the new callback replaces the old
    /// one.
    /// </summary>
    static void RegisterDefaultCB<T>(Action cb)
    {
        Type type = typeof(T);
        if (cb == null)
        {
            defaultCallB.Remove(type);
            return;
        }
        if (defaultCallB.ContainsKey(type))
        {
            defaultCallB[type] = cb;
        }
        else
        {
            defaultCallB.Add(type, cb);
        }
    }

    /// <summary>
    /// Shows nothing while GameManager reports no connection. Codes -1005 to -1007 stop the game
    /// through StopValue and open a reminder whose confirm action is showStopTips. Every other
    /// code, listed or not, shows a plain alert with the error's display text.
    /// </summary>
    public static void ShowErrorMessage(TCommonError error)
    {
        if (GameManager.instance.IsConnect == false) return;
        string title = StrUtil.GetText("提示");
        switch (error.id)
        {
        case -1007:
        case -1006:
        case -1005:
            GameManager.instance.StopValue();
            Singleton<UIMgr>.Instance.ShowReminderView(StrUtil.GetText(title), StrUtil.GetText(error.display), 0, showStopTips, true);
            break;
        case -1001:
        case -1002:
        case -9:
        case -1003:
        case -1004:
        default:
            DebugManager.AlertMsg(StrUtil.GetText(error.display), true);
            break;
        }
    }

    /// <summary>
    /// Registered in Init for this push; the handler is empty, so such a push acts only through the
    /// feedback check and wait-state handling in HandleOnMsg.
    /// </summary>
    private static void OnUnusual(GC_User_Unusual_Msg msg)
    {
    }

    /// <summary>
    /// Confirm action of the stop reminder opened by ShowErrorMessage; hands over to GameManager's
    /// connection screen.
    /// </summary>
    private static void showStopTips()
    {
        GameManager.instance.ShowGameConnect();

    }
    #endregion

}
