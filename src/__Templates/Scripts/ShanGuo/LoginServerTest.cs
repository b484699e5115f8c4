/*
 * Runs the client's account, server-selection and payment traffic over HTTP GET. It first fetches
 * the center server's address list, then the game-server list, then sends signed login or
 * registration requests, picks a game server and logs into it, and finally runs the order-and-pay
 * requests. Requests run as coroutines through GET, which passes the response text (empty on
 * error) to a parser callback before it runs a success or failure action. The parsers write shared
 * state that later URL builders read: loginServerInfo, userID, userCode, LonginSvIdList,
 * ConfigGameServers, m_CurGameServer and state. So the address list must be loaded before any
 * login, and a center-server login must come before entering a game server or paying.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Security.Cryptography;
using LitJson;
/// <summary>
/// 登陆相关服务器连接 支付相关
/// </summary>
public class LoginServerTest : MonoBehaviour
{
    /// <summary>
    /// Login-result marker set by GetLoginResult: 0 for LOGIN_SUCC, and 9, 46 or 48 for the other
    /// three success codes. GetPayOrderUrl and GetGamePayUrl send it as the last query value.
    /// </summary>
    public int state;
    /// <summary>
    /// Assigned in Awake, so Instance is null until this component has awoken, and a later instance
    /// replaces an earlier one.
    /// </summary>
    static LoginServerTest m_instance;
    /// <summary>
    /// Sent in every signed request. Together with key, it is appended after the signed parameters
    /// before hashing.
    /// </summary>
    public const string gameCode = "3";//游戏code
    /// <summary>
    /// Appended last to the hashed text of the address, login, registration and notice requests, so
    /// the server must hash with the same value for safeMd5 to match.
    /// </summary>
    public const string key = "YOUR_SIGN_KEY";

    /// <summary>
    /// userID and userCode come from fields 1 and 2 of a successful login reply.
    /// GetLoginGameServerUrl sends both, and userID also goes into NetService's game message URL.
    /// </summary>
    [HideInInspector]
    public string userID;
    [HideInInspector]
    public string userCode;

    /// <summary>
    /// Only ever created and cleared, in LoginLoginServerOK.
    /// </summary>
    private LinkedList<string> currentServerList;

    /// <summary>
    /// sdkUin and userToken hold the identity and credential of the latest login or registration
    /// call. sdkUin is also saved to PlayerPrefs on login success, and the pay URL builders read it
    /// from there.
    /// </summary>
    public string sdkUin;
    public string userToken;
    public static List<GameServerVO> gameServersDataAll;
    public static GameServerVO lastLoginGameServer;
    public static GameServerVO curSlectedGameServer;
    public static List<GameServerEverLogedVO> everLoginedServerList;


    /// <summary>
    /// Set by SetServerInfos when the build version differs from field 4 of the address reply, or
    /// when field 6 is "1".
    /// </summary>
    public bool NeedUpdateFix = false;
    /// <summary>
    /// Replaced on every UpdateDownLoadServerUrl call, and invoked only when NeedUpdateFix turns
    /// out true.
    /// </summary>
    public Action NeedFix;
    public Action RegisterCallBack;//注册回调
    /// <summary>
    /// GetLoginResult invokes it on any of the four login-success codes. In this class only
    /// RegistAccountNormal assigns it, so a later login reuses whatever action the last
    /// registration stored.
    /// </summary>
    public Action CSLonginCallBack;//登录回调

    /// <summary>
    /// Set by the account login calls. GetLoginResult calls it for a rejected reply and then clears
    /// it, so each stored action fires at most once.
    /// </summary>
    public Action CSLonginDefeated;//登录失败回调        

    public static LoginServerTest Instance
    {
        get { return m_instance; }
    }

    private void Awake()
    {
        m_instance = this;
    }

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// Prefix for the address, notice and pay URLs; login URLs use loginServerInfo from the address
    /// reply instead.
    /// </summary>
    public string GetIp()
    {
        return MonoSingleton<BuildMgr>.Instance.GetIpByType();
    }

    //根据编译的选项获取渠道
    public string GetBatch()
    {
        return MonoSingleton<BuildMgr>.Instance.GetBatchByType();
    }

    //根据编译选项获取资源
    public string GetGameDataDir()
    {
        return MonoSingleton<BuildMgr>.Instance.GetDataDirByType();
    }

    //初始化服务器地址
    public void UpdateDownLoadServerUrl(Action callback = null, Action defeated = null, Action needFix = null)
    {
        // Stored before the request starts so SetServerInfos can call it once the version check
        // has run.
        NeedFix = needFix;
        // SetServerInfos runs as GET's response parser before callback, so on success callback
        // already sees loginServerInfo filled.
        DownloadServersAdress(SetServerInfos, callback, defeated);
    }

    /// <summary>
    /// GetCK runs only after a successful request, once callback has parsed the text. defeated runs
    /// after callback has received an empty string.
    /// </summary>
    public void DownloadServersAdress(RequestServerCallBack callback, Action GetCK = null, Action defeated = null)
    {
        string batch = GetBatch();
        // Signs batch, gameCode and key joined without separators. Get16Md5Str returns 16
        // lowercase hex characters, which are uppercased here.
        string safeMd5 = Get16Md5Str(batch + gameCode + key).ToUpper();
        string ip = GetIp();
        // The ip prefix is joined straight to the relative path, which has no leading slash. The
        // format's {0}, {1} and {2} become batch, gameCode and the signature.
        string url_1 = ip + centerServerAddress;
        string url = string.Format(url_1, batch, gameCode, safeMd5);
        StartCoroutine(GET(url, callback, GetCK, defeated));
    }
    /// <summary>
    /// Coroutine wrapper for one WWW request. On error the parser gets string.Empty and then
    /// defeated runs; on success the parser gets the body and then succeed runs. Parsers must
    /// therefore treat an empty string as failure, and the parser always finishes before the
    /// follow-up action starts.
    /// </summary>
    public IEnumerator GET(string url, RequestServerCallBack callBack, Action succeed = null, Action defeated = null)
    {
        // Only the part before '?' is logged, so the signed query string does not appear in this
        // line.
        DebugManager.Log(url.Split('?')[0]);
        WWW www = new WWW(url);
        yield return www;
        if (www.error != null)
        {
            UnityEngine.Debug.LogError("GET" + url.Split('?')[0] + "请求失败 error is :" + www.error);
            // HaveNetWork reflects only the most recent request that set it, either here or in a
            // parser.
            HaveNetWork = false;
            if (callBack != null)
                callBack(string.Empty);
            if (defeated != null)
            {
                UnityEngine.Debug.Log("GET请求失败");
                defeated();
                // defeated is GET's own parameter, so clearing it does not touch any field the
                // caller passed it from.
                defeated = null;
            }
        }
        else
        {
            DebugManager.Log("request ok : " + www.text);
            HaveNetWork = true;
            if (callBack != null)
                callBack(www.text);
            if (succeed != null)
            {
                succeed();
            }
        }
    }
    /// <summary>
    /// Lets other code issue a request through this MonoBehaviour's coroutine runner, with the same
    /// callback order as GET.
    /// </summary>
    public void GetUrl(string url, RequestServerCallBack callBack, Action succeed = null, Action defeated = null)
    {
        StartCoroutine(GET(url, callBack, succeed, defeated));
    }
    /// <summary>
    /// Parses the center server's ';'-separated reply. With a leading 100, field 1 is the login
    /// server base URL, 2 the resource server, 3 the statistics server, 4 the version compared with
    /// BuildMgr, 6 the force-update flag and 7 the update URL. Any other numeric code sets
    /// HaveNetWork false; a non-numeric first field changes nothing.
    /// </summary>
    private void SetServerInfos(string strResponse)
    {
        if (string.IsNullOrEmpty(strResponse))
        {
            DebugManager.Log("下载登陆服务器地址时网络连接错误,请检查您的网络设置", DebugManager.DEBUG_TYPE.ERROR);
            DebugManager.AlertMsg("下载登陆服务器地址时网络连接错误,请检查您的网络设置");
            HaveNetWork = false;
            return;
        }
        UnityEngine.Debug.Log("!!!!!!!!!!!第一次登陆得地址!!!!!!!!!!" + strResponse);
        string[] ResponseArray = strResponse.Split(';');
        if (ResponseArray.Length > 0)
        {
            string state = ResponseArray[0];
            int state_int = 0;
            bool isNumerical = int.TryParse(state, out state_int);
            if (isNumerical)
            {
                if (state_int == 100)
                {
                    loginServerInfo = ResponseArray[1];
                    resouceServer = ResponseArray[2];
                    statisticianServer = ResponseArray[3];

                    for (int i = 0; i < ResponseArray.Length; i++)
                    {
                        Debug.Log("ServerInfos[" + i + "]:" + ResponseArray[i]);
                    }
                    //获取游戏服列表
                    DownloadGameServerAdress(SetGameServerInfoByStr);
                    // The game-server list request above runs on its own coroutine and finishes
                    // after this handler returns, so SetGameServerInfoByStr may later reset
                    // HaveNetWork.
                    HaveNetWork = true;
                    bool forceFix = ResponseArray[6] == "1";
                    // Either condition alone sets the flag. Example: equal versions with field 6
                    // "1" give true, differing versions with field 6 "0" also give true, and only
                    // equal versions with a flag other than "1" give false.
                    NeedUpdateFix = MonoSingleton<BuildMgr>.Instance.GetVersion() != ResponseArray[4] || forceFix;
                    UpdateFixUrl = ResponseArray[7];
                    if (NeedUpdateFix && NeedFix != null)
                    {
                        NeedFix();
                    }
                }
                else
                {
                    DebugManager.Log("ERROR", DebugManager.DEBUG_TYPE.ERROR);
                    HaveNetWork = false;
                }
            }
        }
    }

    //16位md5
    public static string Get16Md5Str(string ConvertString)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // Hashes the text encoded with Encoding.Default, then keeps bytes 4 through 11 of the
        // 16-byte MD5 digest. BitConverter.ToString turns those into eight dash-separated hex
        // pairs (23 characters), and removing the dashes leaves 16 hex characters. These are
        // lowercased here, and every caller in this class uppercases them.
        string t2 = BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.Default.GetBytes(ConvertString)), 4, 8);
        t2 = t2.Replace("-", string.Empty);
        t2 = t2.ToLower();
        return t2;
    }

    //我们的登陆中心服登陆
    public void GameLoginCenterServer(ReLoginType type, string uin, string token, Action callback = null, Action defeated = null)
    {
        // Credentials are stored first, so GetLoginResult and the later game-server login can read
        // them even when the address list has to be fetched first.
        sdkUin = uin;
        userToken = token;
        if (string.IsNullOrEmpty(loginServerInfo))
        {
            // With no login server base known, this fetches the address list and retries the same
            // call once, as the success action. The retry runs only if SetServerInfos filled
            // loginServerInfo, so a non-100 status does not loop.
            DownloadServersAdress(SetServerInfos, () => { if (!string.IsNullOrEmpty(loginServerInfo)) GameLoginCenterServer(type, uin, token, callback, defeated); }, defeated);
            return;
        }
        // An unlisted type falls through to default and yields an empty URL. That URL is logged
        // and dropped below without calling defeated.
        string url = getCenterServerUrl(type, uin, token);
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("微信登录 Url = null ");
            return;
        }
        // Stored so GetLoginResult can report a rejected login. On a network failure GET calls
        // defeated directly instead.
        CSLonginDefeated = defeated;
        StartCoroutine(GET(url, GetLoginResult, callback, defeated));
    }

    /// <summary>
    /// 微信登录中心服URL
    /// </summary>
    /// <param name="uin"></param>
    /// <param name="token"></param>
    /// <param name="callback"></param>
    /// <param name="defeated"></param>
    public void WeChatLoginCenterServer(string uin, string token, Action callback = null, Action defeated = null)
    {
        // Unlike GameLoginCenterServer, a missing login server base only starts the address
        // download. The login is not retried, so the caller must call again.
        sdkUin = uin;
        userToken = token;
        if (string.IsNullOrEmpty(loginServerInfo))
        {
            DownloadServersAdress(SetServerInfos, null, defeated);
            return;
        }
        string url = GetWeChatLoginCenterServerUrl(uin, token);
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("微信登录 Url = null ");
            return;
        }
        CSLonginDefeated = defeated;
        StartCoroutine(GET(url, GetLoginResult, callback, defeated));
    }

    /// <summary>
    /// PC, UUID and phone logins share the account/password URL. WeChat, QQ and Facebook each fill
    /// their own Config format with uin and token.
    /// </summary>
    private string getCenterServerUrl(ReLoginType type, string uin, string token)
    {
        string returnUrl = string.Empty;
        switch (type)
        {
            case ReLoginType.PCLogin:
                returnUrl = GetLoginCenterServerUrl(uin, token);
                break;
            case ReLoginType.WxLogin:
                returnUrl = GetWeChatLoginCenterServerUrl(uin, token);
                break;
            case ReLoginType.QQLogin:
                returnUrl = GetQQLoginCenterServerUrl(uin, token);
                break;
            case ReLoginType.UUID:
                returnUrl = GetLoginCenterServerUrl(uin, token);
                break;
            case ReLoginType.MPhone:
                returnUrl = GetLoginCenterServerUrl(uin, token);
                break;
            case ReLoginType.FaceBook:
                returnUrl = GetFaceBookLoginCenterServerUrl(uin, token);
                break;
            default:
                break;
        }
        return returnUrl;
    }

    /// <summary>
    /// Builds the signature with MUtils.Get16Md5Str over uin, token, gameCode and key, then fills
    /// the Config format's four slots with the same values in the same order, the signature last.
    /// </summary>
    public static string GetWeChatLoginCenterServerUrl(string uin, string token)
    {
        string url = null;
        string safeMd5 = MUtils.Get16Md5Str(uin + token + gameCode + key).ToUpper();
        url = string.Format(loginServerInfo + Config.WeChatLoginCenterServerUrl, uin, token, gameCode, safeMd5);
        return url;
    }
    /// <summary>
    /// Same layout as the WeChat URL, filling the QQ format.
    /// </summary>
    public static string GetQQLoginCenterServerUrl(string uin, string token)
    {
        string url = null;
        string safeMd5 = MUtils.Get16Md5Str(uin + token + gameCode + key).ToUpper();
        url = string.Format(loginServerInfo + Config.QQLoginCenterServerUrl, uin, token, gameCode, safeMd5);
        return url;
    }
    /// <summary>
    /// Same layout as the WeChat URL, filling the Facebook format.
    /// </summary>
    public static string GetFaceBookLoginCenterServerUrl(string uin, string token)
    {
        string url = null;
        string safeMd5 = MUtils.Get16Md5Str(uin + token + gameCode + key).ToUpper();
        url = string.Format(loginServerInfo + Config.FaceBookLoginCenterServerUrl, uin, token, gameCode, safeMd5);
        return url;
    }

    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="uname"></param>
    /// <param name="pwd"></param>
    /// <param name="callback"></param>
    /// <param name="defeated"></param>
    public void LoginCenterLoginServer(string uname, string pwd, Action callback = null, Action defeated = null)
    {
        // uname and pwd are stored as sdkUin and userToken. As with the WeChat call, an empty
        // loginServerInfo only triggers the download, and the login must be requested again.
        sdkUin = uname;
        userToken = pwd;
        if (string.IsNullOrEmpty(loginServerInfo))
        {
            DownloadServersAdress(SetServerInfos, null, defeated);
            return;
        }
        string url = GetLoginCenterServerUrl(uname, pwd);
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("LoginServer loginUrl = null ");
            return;
        }
        CSLonginDefeated = defeated;
        StartCoroutine(GET(url, GetLoginResult, callback, defeated));
    }
    /// <summary>
    /// 自动登陆
    /// </summary>
    public void YKLogindServer()
    {
        // Device-based login. The URL carries ykloginIDFA or the device identifier, and the reply
        // goes to the same GetLoginResult as account logins.
        if (string.IsNullOrEmpty(loginServerInfo))
        {
            DownloadServersAdress(SetServerInfos);
            return;
        }
        string url = getYKLoginServerUrl();
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("LoginServer loginUrl = null ");
            return;
        }
        // Runs through NetService rather than GET. CSLonginDefeated is not set here, so
        // GetLoginResult sees whatever an earlier call left in it.
        NetService.instance.StartNewCoroutine(url, GetLoginResult, false);
    }
    /// <summary>
    /// 注册获取验证码
    /// </summary>
    /// <param name="phone"></param>
    /// <param name="callback"></param>
    /// <param name="defeated"></param>
    public void GetPhoneCodeByServer(string phone, Action callback, Action defeated = null)
    {
        if (string.IsNullOrEmpty(loginServerInfo))
        {
            DownloadServersAdress(SetServerInfos, null, defeated);
            return;
        }
        string url = getPhoneCodeUrl(phone);
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("LoginServer loginUrl = null ");
            return;
        }
        // The lambda binds callback and defeated to this one request, because no success or
        // failure action is passed to GET.
        StartCoroutine(GET(url, (string str) => { GetPhoneCodeCall(str, callback, defeated); }));
    }
    /// <summary>
    /// Signs phone, gameCode and key, and fills the Config format with phone, gameCode and the
    /// signature as {0}, {1} and {2}.
    /// </summary>
    private string getPhoneCodeUrl(string phone)
    {
        string url = null;
        string safeMd5 = Get16Md5Str(phone + gameCode + key).ToUpper();
        url = string.Format(loginServerInfo + Config.RegistVarifyCodeUrl, phone, gameCode, safeMd5);
        return url;
    }
    /// <summary>
    /// Expects an '&amp;'-separated reply whose second field is the verification code. Example:
    /// "x&amp;1234" stores "1234" through ReLoginMgr and runs callback. A reply without '&amp;', or
    /// an empty one from a failed request, runs defeated instead.
    /// </summary>
    private void GetPhoneCodeCall(string str, Action callback, Action defeated)
    {
        if (string.IsNullOrEmpty(str))
        {
            DebugManager.Log("返回手机验证码错误");
            if (defeated != null)
            {
                defeated();
                defeated = null;
            }
            return;
        }
        string[] strs = str.Split('&');
        if (strs.Length > 1)
        {
            Singleton<ReLoginMgr>.Instance.SavaPhoneCode(strs[1]);
            if (callback != null)
            {
                callback();
                callback = null;
            }
        }
        else
        {
            DebugManager.Log("返回手机验证码错误");
            if (defeated != null)
            {
                defeated();
                defeated = null;
            }
        }
    }

    /// <summary>
    /// 注册
    /// 防修改注册参数代码加： isYKLogin = false;
    /// </summary>
    public void RegistAccountNormal(string account, string password, string phoneNumber, Action callBack = null, Action defeated = null)
    {
        // The success action is stored as CSLonginCallBack, so it fires only if the reply carries
        // a login-success code; the registration-success codes just show an alert.
        CSLonginCallBack = callBack;
        if (string.IsNullOrEmpty(loginServerInfo))
        {
            // Same fetch-then-retry-once pattern as GameLoginCenterServer. The retry runs only
            // when the address reply filled loginServerInfo.
            DownloadServersAdress(SetServerInfos, () => { if (!string.IsNullOrEmpty(loginServerInfo)) RegistAccountNormal(account, password, phoneNumber, callBack, defeated); }, defeated);
            return;
        }
        string url = GetNormalRegistUrl(account, password, phoneNumber);
        sdkUin = account;
        userToken = password;
        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("regist Url = null ");
            return;
        }
        // Records the account as a non-device login and clears ykloginIDFA, so a later
        // getYKLoginServerUrl falls back to the device identifier.
        SetLoginInfo(false, account, password);
        NetService.instance.StartNewCoroutine(url, GetLoginResult, false);
    }

    /// <summary>
    /// IDFA is ykloginIDFA when set, otherwise the device identifier. The signature joins IDFA,
    /// IDFV, gameCode and key in that order, matching the format's {0} to {3}.
    /// </summary>
    public static string getYKLoginServerUrl()
    {
        string url = null;
        string idfa = string.IsNullOrEmpty(ykloginIDFA) ? SystemInfo.deviceUniqueIdentifier : ykloginIDFA;
        string idfv = string.Empty;
        string safeMd5 = Get16Md5Str(idfa + idfv + gameCode + key).ToUpper();
        url = string.Format(loginServerInfo + Config.QuickerLoginServerUrl, idfa, idfv, gameCode, safeMd5);
        return url;
    }
    /// <summary>
    /// Uses this class's LoginCenterServerUrl rather than a Config format. Account, password,
    /// gameCode and signature fill {0} to {3}.
    /// </summary>
    public static string GetLoginCenterServerUrl(string account, string password)
    {
        string url = null;
        string safeMd5 = Get16Md5Str(account + password + gameCode + key).ToUpper();
        url = string.Format(loginServerInfo + LoginCenterServerUrl, account, password, gameCode, safeMd5);
        return url;
    }
    /// <summary>
    /// The password is hashed and sent twice, as password and confirmation. phoneNumber fills {5}
    /// and is not part of the signature.
    /// </summary>
    public static string GetNormalRegistUrl(string account, string password, string phoneNumber)
    {
        string url = null;
        string safeMd5 = Get16Md5Str(account + password + password + gameCode + key).ToUpper();
        url = string.Format(loginServerInfo + Config.NormalRegistUrl,
            account, password, password, gameCode, safeMd5, phoneNumber);
        return url;
    }
    /// <summary>
    /// Overwrites all four static login fields together; omitting loginIDFA clears ykloginIDFA.
    /// </summary>
    public static void SetLoginInfo(bool isYK, string account, string password, string loginIDFA = "")
    {
        isYKLogin = isYK;
        loginAccount = account;
        loginPassword = password;
        ykloginIDFA = loginIDFA;
    }

    /// <summary>
    /// Parses the login server's '&amp;'-separated reply. Field 0 is an EmErrorNotice code, fields
    /// 1 and 2 are the user ID and user code, and each later field is a 'serverId|...' entry for a
    /// server the account has played. Example: "code&amp;u1&amp;c1&amp;5|a&amp;9|b" lists played
    /// servers 5 and 9 and sets isFirstLogin false.
    /// </summary>
    public void GetLoginResult(string str)
    {
        Debug.LogWarning("登陆中心服的返回结果 ===> " + str);
        if (string.IsNullOrEmpty(str))
        {
            // Coming from GET, an empty reply means the request failed, and GET itself then calls
            // the caller's defeated action.
            return;
        }
        string[] strs = str.Split('&');
        // Runs before the code is checked, so error replies update isFirstLogin too.
        CheckIsFirstLogin(strs);
        bool bFailed = true;
        // Field 0 must parse as an integer; it is cast straight to EmErrorNotice.
        EmErrorNotice t = (EmErrorNotice)int.Parse(strs[0]);
        switch (t)
        {
            case EmErrorNotice.LOGINTENCENT_SUCC:
                // The state values chosen in these cases travel with later pay requests.
                state = 9;
                bFailed = false;
                LoginSucceed(strs);

                if (CSLonginCallBack != null)
                {
                    CSLonginCallBack();
                }
                break;
            case EmErrorNotice.LOGINFACEBOOK_SUCC:
                state = 48;
                bFailed = false;
                LoginSucceed(strs);

                if (CSLonginCallBack != null)
                {
                    CSLonginCallBack();
                }
                break;
            case EmErrorNotice.LOGINWECHAT_SUCC:
                state = 46;
                bFailed = false;
                LoginSucceed(strs);

                if (CSLonginCallBack != null)
                {
                    CSLonginCallBack();
                }
                break;
            case EmErrorNotice.LOGIN_SUCC:
                // Does the same work as LoginSucceed, written inline, with state 0.
                state = 0;
                bFailed = false;
                LoginLoginServerOK(strs);
                PlayerPrefs.SetString("sdkUin", sdkUin);
                if (TitleView.instance != null)
                {
                    TitleView.instance.LoginBtn.SetActive(true);
                    TitleView.instance.ServerBtn.transform.parent.gameObject.SetActive(true);
                    GameServerConfig gamecon = null;
                    if (strs.Length > 3)
                    {
                        string[] splits = strs[strs.Length - 1].Split('|');
                        gamecon = getServerConByID(int.Parse(splits[0]));
                    }
                    else
                    {
                        gamecon = getCurGameServer(true);
                    }

                    if (gamecon != null)
                    {
                        TitleView.instance.Label_ServerName.text = gamecon.serverName;
                    }
                }
                if (CSLonginCallBack != null)
                {
                    CSLonginCallBack();
                }
                break;
            case EmErrorNotice.NEWPHONEREGISTERED_SUCC:
            case EmErrorNotice.PHONEREGISTERED_SUCC:            //老版手机注册成功
                DebugManager.AlertMsg("注册成功");
                break;
            case EmErrorNotice.LOGIN_PASSWORD_ERROR:
                // If WXLoginView is closed, or the type is UUID, the handler returns early and
                // skips the defeated callback below. A UUID failure with the view open starts
                // registration instead. Only a non-UUID failure with the view open reaches the
                // callback.
                if (ReLoginMgr.LoginType != ReLoginType.UUID)
                {
                    DebugManager.AlertMsg("用户名或者密码错误");
                }
                if (WXLoginView.Instance.IsOpen == false)
                {
                    return;
                }
                if (ReLoginMgr.LoginType == ReLoginType.UUID)
                {
                    Singleton<ReLoginMgr>.Instance.Regist();
                    return;
                }
                break;
            case EmErrorNotice.REGISTER_FAILED:                //账号注册失败
                DebugManager.AlertMsg("注册失败");
                break;
            case EmErrorNotice.REGISTER_USENAME_USED:          //账号已被使用
                DebugManager.AlertMsg("注册用户已存在");
                break;
            case EmErrorNotice.REGISTER_USERNAME_CANNOT_NULL:  //用户名不能为空
                DebugManager.AlertMsg("注册用户名不能为空");
                break;
            case EmErrorNotice.REGISTER_PASSWORD_CANNOT_NULL:  //密码不能为空
                DebugManager.AlertMsg("注册密码不能为空");
                break;
            case EmErrorNotice.REGISTER_CONFIRMPASSWORD_CANNOT_NULL: //确认密码不能为空
                DebugManager.AlertMsg("注册确认密码不能为空");
                break;
            case EmErrorNotice.REGISTER_GAMECODE_CANNOT_NULL:  //游戏编码不能为空
                DebugManager.AlertMsg("注册游戏编码不能为空");
                break;
            case EmErrorNotice.REGISTER_SAFEMD5_CANNOT_NULL:   //游戏验证码不能为空
                DebugManager.AlertMsg("注册安全码不能为空");
                break;
            case EmErrorNotice.REGISTER_USERNAME_TOO_SHORT:    //帐号长度小于20
                DebugManager.AlertMsg("注册用户名太短");
                break;
            case EmErrorNotice.REGISTER_USERNAME_TOO_LONG:     //帐号长度大于260
                DebugManager.AlertMsg("注册用户名太长");
                break;
            case EmErrorNotice.REGISTER_PASSWORD_TOO_SHORT:    //密码长度小于32
                DebugManager.AlertMsg("注册密码太短");
                break;
            case EmErrorNotice.REGISTER_PASSWORD_TOO_LONG:     //密码长度大于260
                DebugManager.AlertMsg("注册密码太长");
                break;
            case EmErrorNotice.REGISTER_CONFIRMPASSWORD_DIFFERENT://密码与确认密码不一至
                DebugManager.AlertMsg("注册确认密码不同");
                break;
            case EmErrorNotice.REGISTER_SAFEMD5_ERROE:         //安全验证失败
                break;

            case EmErrorNotice.NEWPHONEREGISTERED_BINDPHONE_CANNOT_NULL:   //绑定手机不能为空
            case EmErrorNotice.NEWPHONEREGISTERED_BINDPHONE_NONUMBER:      //绑定手机不是11位数字
            case EmErrorNotice.NEWPHONEREGISTERED_PASSWORD_CANNOT_NULL:      //密码不能为空
            case EmErrorNotice.NEWPHONEREGISTERED_IDENTIFYCODE_CANNOT_NULL://验证码不能为空
            case EmErrorNotice.NEWPHONEREGISTERED_GAMECODE_CANNOT_NULL:    //游戏编码不能为空
            case EmErrorNotice.NEWPHONEREGISTERED_SAFEMD5_CANNOT_NULL:     //安全验证码不能为空
            case EmErrorNotice.NEWPHONEREGISTERED_SAFEMD5_ERROE:          //安全验证失败
            case EmErrorNotice.NEWPHONEREGISTERED_BINDPHONE_USE:          //手机已被使用
            case EmErrorNotice.NEWPHONEREGISTERED_IDENTIFYCODE_ERROR:     //验证码不足4位数字
            case EmErrorNotice.NEWPHONEREGISTERED_FAILED:                //新手机账号注册
            case EmErrorNotice.PHONEREGISTERED_BINDPHONE_CANNOT_NULL:    //绑定手机不能为空
            case EmErrorNotice.PHONEREGISTERED_BINDPHONE_NONUMBER:       //绑定手机不是11位数字
            case EmErrorNotice.PHONEREGISTERED_IDENTIFYCODE_CANNOT_NULL://验证码不能为空
            case EmErrorNotice.PHONEREGISTERED_GAMECODE_CANNOT_NULL:     //游戏编码不能为空
            case EmErrorNotice.PHONEREGISTERED_SAFEMD5_CANNOT_NULL:       //安全验证码不能为空
            case EmErrorNotice.PHONEREGISTERED_SAFEMD5_ERROE:            //安全验证失败
            case EmErrorNotice.PHONEREGISTERED_BINDPHONE_USE:            //手机已被使用
            case EmErrorNotice.PHONEREGISTERED_IDENTIFYCODE_ERROR:       //验证码不足4位数字
            case EmErrorNotice.PHONEREGISTERED_FAILED:                   //老版手机注册失败
                // The numeric code is appended to the alert, so each of these registration
                // failures can be told apart.
                DebugManager.AlertMsg("注册失败" + int.Parse(strs[0]));
                break;
            default:
                break;
        }

        // Only the four login-success codes clear bFailed. Every other code that reaches here, the
        // registration successes included, runs and clears CSLonginDefeated.
        if (bFailed)
        {
            if (CSLonginDefeated != null)
            {
                CSLonginDefeated();
                CSLonginDefeated = null;
            }
        }
    }

    /// <summary>
    /// Records the login, saves sdkUin for the pay URL builders and, when the title view exists,
    /// shows a server name. With played-server entries, the last entry's ID is looked up; with
    /// none, getCurGameServer(true) picks a random new server or the first one. The label is left
    /// unchanged when the lookup returns null.
    /// </summary>
    public void LoginSucceed(string[] returns)
    {
        LoginLoginServerOK(returns);
        PlayerPrefs.SetString("sdkUin", sdkUin);
        if (TitleView.instance != null)
        {
            TitleView.instance.LoginBtn.SetActive(true);
            TitleView.instance.ServerBtn.transform.parent.gameObject.SetActive(true);
            GameServerConfig gamecon = null;
            if (returns.Length > 3)
            {
                string[] splits = returns[returns.Length - 1].Split('|');
                // Searches ConfigGameServers, so the game-server list must already be parsed.
                gamecon = getServerConByID(int.Parse(splits[0]));
            }
            else
            {
                gamecon = getCurGameServer(true);
            }

            if (gamecon != null)
            {
                TitleView.instance.Label_ServerName.text = gamecon.serverName;
            }
        }
    }
    /// <summary>
    /// 检测是否是第一次登录游戏
    /// </summary>
    /// <param name="returns"></param>
    private void CheckIsFirstLogin(string[] returns)
    {
        // Three or fewer fields means no played-server entries follow the user ID and code.
        isFirstLogin = (returns.Length <= 3) ? (true) : (false);
        UnityEngine.Debug.Log("是否是第一次登录游戏：" + isFirstLogin);
    }
    /// <summary>
    /// 登录登录服成功信息处理
    /// </summary>
    /// <param name="returns"></param>
    private void LoginLoginServerOK(string[] returns)
    {
        // Keeps everLoginAccountLst most-recent-first without duplicates. Example: logging in as B
        // with [A, B, C] gives [B, A, C].
        if (everLoginAccountLst.Contains(loginAccount))
        {
            everLoginAccountLst.Remove(loginAccount);
        }
        everLoginAccountLst.Insert(0, loginAccount);
        // The reply must carry at least three fields here.
        userID = returns[1];
        userCode = returns[2];
        if (currentServerList == null)
        {
            currentServerList = new LinkedList<string>();
        }
        currentServerList.Clear();
        if (everLoginedServerList == null)
        {
            everLoginedServerList = new List<GameServerEverLogedVO>();
        }
        everLoginedServerList.Clear();

        // Rebuilt on every login, so IDs from an earlier account do not remain.
        LonginSvIdList.Clear();
        if (returns.Length > 3)
        {
            for (int i = 3; i < returns.Length; i++)
            {
                string[] strs = returns[i].Split('|');
                if (strs.Length > 0)
                {
                    // Keeps the reply's order, which getCurGameServer relies on to prefer earlier
                    // entries.
                    LonginSvIdList.Add(int.Parse(strs[0]));
                }
            }
        }
    }

    /******** 区服相关 ********/
    /// <summary>
    /// 运营相关 可下载服列表 中心服ID列表 (需进入游戏获得)
    /// </summary>
    public List<GameServerConfig> ConfigGameServers { get; private set; }
    /// <summary>
    /// 当前选择区服
    /// </summary>
    public GameServerConfig m_CurGameServer;
    /// <summary>
    /// Plain wrapper over m_CurGameServer; EnterGameServer and GetLoginGameServerUrl write the
    /// field directly.
    /// </summary>
    public GameServerConfig CurGameServer
    {
        get { return m_CurGameServer; }
        set { m_CurGameServer = value; }
    }
    /// <summary>
    /// Servers whose raw status field was 1. The list is rebuilt together with ConfigGameServers,
    /// and getCurGameServer picks from it at random.
    /// </summary>
    private List<GameServerConfig> NewServer;
    //获取服务器运维服务器列表
    public void DownloadGameServerAdress(RequestServerCallBack callback)
    {

        // Uses the same batch signature as the address request, but targets the login server base
        // filled by SetServerInfos. Spaces are stripped from the final URL. No failure action is
        // passed, so a network error reaches callback only as an empty string.
        string batch = GetBatch();
        string safeMd5 = Get16Md5Str(batch + gameCode + key).ToUpper();
        string url_2 = string.Format(loginServerInfo + "clientGameServerData.py?clientBatch={0}&gameCode={1}&safeMd5={2}", batch, gameCode, safeMd5);
        url_2 = url_2.Replace(" ", "");

        DebugManager.Log("DownLoadGameServerAddress url = " + url_2);
        if (string.IsNullOrEmpty(url_2)) return;
        StartCoroutine(GET(url_2, callback));
    }
    //运维服务器列表返回
    public void SetGameServerInfoByStr(string strResponse)
    {
        DebugManager.Log("SetGameServerInfoByStr =" + strResponse);
        // HaveNetWork is cleared up front and set again only for a 200 reply, so any error code
        // leaves it false.
        HaveNetWork = false;
        if (string.IsNullOrEmpty(strResponse))
        {

            Debug.LogError("下载游戏服列表时发生网络连接错误,请检查您的网络设置");
            return;
        }
        string[] ResponseArray = strResponse.Split(';');
        if (ResponseArray.Length > 0)
        {
            string state = ResponseArray[0];
            int stateLenth = 200;
            // TryParse writes 0 on failure, replacing the 200 default. The isNumerical check keeps
            // that 0 from being reported as an error code.
            bool isNumerical = int.TryParse(state, out stateLenth);
            if (isNumerical)
            {
                DebugManager.Log("下载游戏服列表:" + stateLenth);
                if (stateLenth == 200)
                {
                    // The whole reply, status included, is passed on; ParseLoginData skips element
                    // 0.
                    ParseLoginData(strResponse);
                    HaveNetWork = true;
                }
                else if (stateLenth == 201)
                {
                    Debug.LogError("请求中心服反馈:客户端批次号无效");
                }
                else if (stateLenth == 202)
                {
                    Debug.LogError("请求中心服反馈:无效参数");
                }
                else if (stateLenth == 203)
                {
                    Debug.LogError("请求中心服反馈:没有对应服务器列表");
                }
                else
                {
                    Debug.LogError("请求中心服反馈:其他错误" + stateLenth);
                }
            }
        }
    }

    /// <summary>
    /// Each ';'-separated entry after the first is 'id,name,ip,port,status,flag'. Status 0 becomes
    /// 4. Otherwise flag 1 sets status 1, and flag 2 sets status 2 and marks the server hot and
    /// recommended. isNewServer comes from the raw status before remapping. Example:
    /// "7,Name,host,9000,1,2" gives status 2, hot and recommended, and still a new server.
    /// </summary>
    public void ParseLoginData(string strResponse)
    {
        DebugManager.Log("服务器发来的中心服列表");
        if (string.IsNullOrEmpty(strResponse)) return;
        string[] ServerList = strResponse.Split(';');//分隔返回的地址列表。
        // Both lists are replaced even when the reply has no entries after the status, leaving
        // them empty.
        NewServer = new List<GameServerConfig>();
        ConfigGameServers = new List<GameServerConfig>();
        if (ServerList.Length > 1)
        {
            for (int count = 1; count < ServerList.Length; count++)//依次分隔每个服的信息。
            {
                string[] server = ServerList[count].Split(',');
                GameServerConfig info = new GameServerConfig();
                info.ID = int.Parse(server[0]);
                info.serverName = server[1];
                info.ip = server[2];
                info.port = int.Parse(server[3]);
                info.status = int.Parse(server[4]);
                info.isNewServer = info.status == 1;
                if (int.Parse(server[4]) == 0)      //体验服
                {
                    //运维状态：1新开服，2火爆，3空闲, 4体验服
                    info.status = 4;
                }
                else
                {
                    if (int.Parse(server[5]) == 0)  //正常服
                        { }
                    else if (int.Parse(server[5]) == 1) //推荐服
                    {
                        info.status = 1;
                    }
                    else if (int.Parse(server[5]) == 2)
                    {
                        info.status = 2;
                        info.isHotServer = 1;
                        info.isReCommend = 1;
                    }
                }
                // Every server gets the same fixed group name.
                info.groupName = "服务器1-22";
                ConfigGameServers.Add(info);
                if (info.isNewServer) NewServer.Add(info);
            }
            // 设置当前服务器为空
            m_CurGameServer = null;
        }
    }

    /// <summary>
    /// Both are replaced on each EnterGameServer call. LoginDefeated is cleared after its one
    /// invocation; LoginGameServer is not.
    /// </summary>
    public Action LoginGameServer;
    public Action<EmErrorNotice, string> LoginDefeated;
    //进入游戏服
    public void EnterGameServer(bool isNewPlayer, Action callback = null, Action<EmErrorNotice, string> defeated = null)
    {
        LoginGameServer = callback;
        LoginDefeated = defeated;
        // An ID of 0 counts as no choice, so the automatic pick replaces it.
        if (m_CurGameServer == null || m_CurGameServer.ID == 0)
        {
            m_CurGameServer = getCurGameServer(isNewPlayer);
        }
        if (m_CurGameServer != null && !string.IsNullOrEmpty(m_CurGameServer.ip))//只要中心有返回值 哪怕是0.0.0.0我们都能继续拿着这个值继续走
        {
            // The reply is handled by GetLoginGameResult.
            NetService.instance.StartNewCoroutine(GetLoginGameServerUrl(m_CurGameServer), GetLoginGameResult, true);
        }
        else
        {
            DebugManager.AlertMsg("请选择服务器");
        }
    }

    /// <summary>
    /// 获取当前游戏服(玩家的)
    /// </summary>
    /// <param name="isNewPlayer"></param>
    /// <returns></returns>
    public GameServerConfig getCurGameServer(bool isNewPlayer)
    {
        // A returning player gets the first ID in LonginSvIdList that exists in ConfigGameServers.
        // Example: [5, 9] with 5 missing from the list returns server 9. A new player, or one with
        // no match, gets a random entry of NewServer, otherwise the first configured server.
        // Returns null when the lists are not loaded.
        if (!isNewPlayer)
        {
            for (int i = 0; i < LonginSvIdList.Count; i++)
            {
                // Checked inside the loop, so with an empty LonginSvIdList a missing
                // ConfigGameServers is caught by the check further down instead.
                if (ConfigGameServers == null)
                {
                    Debug.LogError("ConfigGameServers is NULL");
                    return null;
                }
                foreach (GameServerConfig t in ConfigGameServers)
                {
                    if (t.ID == LonginSvIdList[i])
                    {
                        return t;
                    }
                }
            }
        }
        //如果是新玩家或者 没找到最近玩的那个服

        if (ConfigGameServers == null || NewServer == null)
        {
            return null;
        }
        if (NewServer.Count > 0)
        {
            System.Random random = new System.Random();
            int num = random.Next(0, NewServer.Count);
            return NewServer[num];
        }
        return ConfigGameServers[0];
    }
    /// <summary>
    /// 配置用区服ID读取游戏服
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private GameServerConfig getServerConByID(int id)
    {
        // Returns null when no server has that ID.
        return ConfigGameServers.Find(t => t.ID == id);
    }

    string GetLoginGameServerUrl(GameServerConfig config)
    {
        m_CurGameServer = config;
        String url = null;
        string platform = "windows";
        string idfa = SystemInfo.deviceUniqueIdentifier;
        string idfv = SystemInfo.deviceUniqueIdentifier;
        string uuid = SystemInfo.deviceUniqueIdentifier;
        string macAddress = string.Empty;
        string deviceModel = PlatformName.GetPlatformName();
        string osVersion = SystemInfo.operatingSystem;
        string appVersion = "1.0";
        // regionID (256 by default) is sent as text.
        string regionCode = regionID.ToString();
        string phoneChannelId = appid;
        string serverShowType = "1";
        string serverId = m_CurGameServer.ID + string.Empty;
        platform = "android";
        macAddress = AndroidIntraction.getMacAddress();

        string time = "0";
        string isShare = "0";
        url = string.Format(Config.LoginGameServerUrl, "http://" + m_CurGameServer.ip, m_CurGameServer.port, Instance.userID, Instance.userCode, time, appid, serverShowType, regionCode, platform, idfa, idfv, uuid, macAddress, deviceModel, osVersion, appVersion, serverId, isShare);
        url = url.Replace(" ", "");
        return url;
    }

    /// <summary>
    /// An empty reply reports LOGIN_Fix through LoginDefeated. On LOGIN_SUCC, field 3 sets
    /// isYKLogin and field 4 sets uniqueId, and when more than six fields arrive, fields 5 and 6
    /// switch message compression and encoding. Platform and white- or black-list failures pass
    /// field 1 to LoginDefeated; any other code is only logged.
    /// </summary>
    private void GetLoginGameResult(string str)
    {
        EmErrorNotice t = EmErrorNotice.LOGIN_Fix;
        if (string.IsNullOrEmpty(str))
        {
            if (LoginDefeated != null)
            {
                LoginDefeated(t, str);
                LoginDefeated = null;
            }
            return;
        }
        string[] strs = str.Split('&');
        t = (EmErrorNotice)int.Parse(strs[0]);
        switch (t)
        {
            case EmErrorNotice.LOGIN_SUCC:          //验证成功
                isYKLogin = int.Parse(strs[3]) == 1;
                uniqueId = int.Parse(strs[4]);
                if (strs.Length > 6)
                {
                    NetService.NET_MESSAGE_COMPRESS = int.Parse(strs[5]) == 1;
                    NetService.NET_MESSAGE_ENCODE = int.Parse(strs[6]) == 1;
                }
                // Set before LoginGameServer runs, so that callback already sees the game server's
                // message URL, built from its ip, port and userID.
                NetService.instance.SetUrl(string.Format(Config.GameServerSendMsgUrl, m_CurGameServer.ip, m_CurGameServer.port, userID));
                if (LoginGameServer != null)
                {
                    LoginGameServer();
                }
                Singleton<UtilsTools>.Instance.setUserData(sdkUin, userToken, string.Empty, string.Empty, ReLoginType.None);
                break;

            case EmErrorNotice.PLATFORM_FAIL:           //平台登陆出现错误
                LoginGameDefeated(t, strs[1]);
                Debug.LogError("平台验证失败，重新去登陆服取码");
                break;
            case EmErrorNotice.PLATFORM_WHITE:          //进入白名单验证时出现错误
                LoginGameDefeated(t, strs[1]);
                break;
            case EmErrorNotice.PLATFORM_BLACK:          //进入黑名单验证时出现错误
                LoginGameDefeated(t, strs[1]);
                break;
            default:
                Debug.Log("AUTHEN_FAIL");
                break;
        }
    }

    /// <summary>
    /// Invokes and clears LoginDefeated, so a failure is reported at most once per EnterGameServer
    /// call.
    /// </summary>
    private void LoginGameDefeated(EmErrorNotice notice, string des = "")
    {
        if (LoginDefeated != null)
        {
            LoginDefeated(notice, des);
            LoginDefeated = null;
        }
    }
    /// <summary>
    /// 支付
    /// </summary>
    /// <param name="type"></param>
    /// <param name="commodity"></param>
    /// <param name="callback"></param>
    public void Pay(int type, string commodity, string description, string goodsId, string purPayID, Action callback = null)
    {
        // Kept for the iOS branch of GamePayWXPay, which passes PurchaPayID to IOSPay and payPrice
        // to GetIosPayUrl.
        PurchaPayID = purPayID;
        payPrice = commodity;
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.PaymentView, delegate (APanelBase panel)
        {
            PaymentView.Instance.RefreshContent(type, commodity, description, goodsId, purPayID, callback);
        }, null, true);
    }
    /// <summary>
    /// 获取订单
    /// </summary>
    public void GetPayOrder(PaymentType payType, int type, string chargeDiamond, string description, string goodsId, Action callback = null)
    {
        DebugManager.Log("获取支付订单号");
        // Records payType for GamePayWXPay and GetGamePayUrl. callback is GET's success action, so
        // it runs once the order reply has been parsed, not when payment finishes.
        GamePayType = payType;
        string url = GetPayOrderUrl(payType, chargeDiamond, description, goodsId, type);

        if (string.IsNullOrEmpty(url))
        {
            Debug.LogError("GetPayOrder url = null ");
            return;
        }
        StartCoroutine(GET(url, GetPayOrderResult, callback));
    }
    /// <summary>
    /// sdkUin is read from PlayerPrefs, where login success saved it, not from the field of the
    /// same name. The timestamp is DateTime.Now.Millisecond, a value from 0 to 999, hashed with
    /// sdkUin, goodsId, chargeDiamond, serverId and md5SafeCode. m_CurGameServer must be set.
    /// description is URL-escaped as UTF-8, and state and type fill the last two slots.
    /// </summary>
    public string GetPayOrderUrl(PaymentType payType, string chargeDiamond, string description, string goodsId, int type)
    {
        String url = null;
        string sdkUin = PlayerPrefs.GetString("sdkUin");
        string timestamp = DateTime.Now.Millisecond.ToString();
        string serverId = m_CurGameServer.ID.ToString();
        string safeMd5 = Get16Md5Str(sdkUin + goodsId + chargeDiamond + serverId + md5SafeCode + timestamp).ToUpper();
        string ip = GetIp();
        string _url = GetOrderUrl(payType);
        url = string.Format(_url, ip, sdkUin, serverId, timestamp, chargeDiamond, WWW.EscapeURL(description, System.Text.Encoding.UTF8), gameCode, goodsId, safeMd5, state, type);
        return url;
    }

    /// <summary>
    /// The four named types all map to Config.IosPayGetOrder. Any other type gives an empty string,
    /// which GetPayOrder logs and drops.
    /// </summary>
    private string GetOrderUrl(PaymentType payType)
    {
        switch (payType)
        {
            case PaymentType.weixin:
                return Config.IosPayGetOrder;
            case PaymentType.zhifubao:
                return Config.IosPayGetOrder;
            case PaymentType.ios:
                return Config.IosPayGetOrder;
            case PaymentType.google:
                return Config.IosPayGetOrder;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Expects JSON with an integer ret and an orderId read as a long. ret 0 continues to
    /// GamePayWXPay with the order id as text and no callback; any other ret is only logged.
    /// </summary>
    public void GetPayOrderResult(string result)
    {
        if (string.IsNullOrEmpty(result))
        {
            return;
        }
        JsonData netResult = JsonMapper.ToObject(result);
        if ((int)netResult["ret"] == 0)
        {
            GamePayWXPay(((long)netResult["orderId"]).ToString(), null);
        }

        DebugManager.Log("成功获取订单号：" + result);
    }

    /// <summary>
    /// Branches on the GamePayType set by GetPayOrder. WeChat requests payment parameters for
    /// GamePayWXPayResult. iOS marks payment in progress, starts the store purchase, and on success
    /// saves the verification URL under "iospay" and sends it. Google only marks payment in
    /// progress here. zhifubao has no branch, so nothing is sent for it.
    /// </summary>
    public void GamePayWXPay(string orderNo, Action callback = null)
    {
        string _url = GetGamePayUrl(orderNo);

        if (string.IsNullOrEmpty(_url))
        {
            Debug.LogError("GetPayOrder url = null ");
            return;
        }

        if (GamePayType == PaymentType.weixin)
        {
            StartCoroutine(GET(_url, GamePayWXPayResult, callback));
        }
        else if (GamePayType == PaymentType.ios)
        {
            DebugManager.Log("Ios支付下单");
            DataManager.instant.IsInPayment = true;
            // IsPayDone is set before the store result arrives and is cleared again if the
            // purchase fails.
            IsPayDone = true;
            MonoSingleton<IOSPay>.Instance.OnIosPay(PurchaPayID, (iosCB) =>
            {
                string wwwUrl = GetIosPayUrl(orderNo, iosCB, payPrice);
                // Saved before sending, so the verification URL stays in PlayerPrefs until a
                // failed purchase or a 6206 reply clears it.
                PlayerPrefs.SetString("iospay", wwwUrl);
                PurchasingToServer(PaymentType.ios, wwwUrl, callback);
                DebugManager.Log("Ios下单成功");
            }, () =>
            {
                DebugManager.Log("Ios支付失败");
                DataManager.instant.IsInPayment = false;
                IsPayDone = false;
                PlayerPrefs.SetString("iospay", string.Empty);
            });
        }
        else if (GamePayType == PaymentType.google)
        {
            DebugManager.Log("Google开始下单");
            DataManager.instant.IsInPayment = true;
            IsPayDone = true;
        }
    }

    /// <summary>
    /// Same signing scheme as GetPayOrderUrl, but over sdkUin, orderNo, serverId, md5SafeCode and
    /// the millisecond timestamp. Any type other than weixin selects the AliPay format.
    /// </summary>
    public string GetGamePayUrl(string orderNo)
    {
        String url = null;
        string sdkUin = PlayerPrefs.GetString("sdkUin");
        string timestamp = DateTime.Now.Millisecond.ToString();
        string serverId = m_CurGameServer.ID.ToString();
        string safeMd5 = Get16Md5Str(sdkUin + orderNo + serverId + md5SafeCode + timestamp).ToUpper();
        string ip = GetIp();

        string _url = string.Empty;
        _url = GamePayType == PaymentType.weixin ? Config.GamePayWXPay : Config.GamePayAliPay;
        url = string.Format(_url, ip, sdkUin, serverId, timestamp, gameCode, orderNo, safeMd5, state);

        return url;
    }

    /// <summary>
    /// The store receipt is URL-escaped as UTF-8, and no safeMd5 is added.
    /// </summary>
    public string GetIosPayUrl(string orderNo, string iosResult, string price)
    {
        string url = string.Empty;
        url = string.Format(Config.IosPayUrl, GetIp(), orderNo, WWW.EscapeURL(iosResult, System.Text.Encoding.UTF8), price);
        return url;
    }

    /// <summary>
    /// Escapes both the purchase JSON and its signature as UTF-8; like the iOS URL, it carries no
    /// safeMd5.
    /// </summary>
    public string GetGooglePayUrl(string orderNo, string gpjson, string gpsig, string price)
    {
        string url = string.Empty;
        url = string.Format(Config.GooglePayUrl, GetIp(), orderNo, WWW.EscapeURL(gpjson, System.Text.Encoding.UTF8), WWW.EscapeURL(gpsig, System.Text.Encoding.UTF8), price);
        return url;
    }

    /// <summary>
    /// Only iOS and Google are handled; for other types nothing is sent and callback never runs.
    /// </summary>
    public void PurchasingToServer(PaymentType paymentType, string url, Action callback)
    {
        UnityEngine.Debug.Log("内购成功发送服务器验证数据");
        switch (paymentType)
        {
            case PaymentType.ios:
                StartCoroutine(GET(url, GameIOSPayResult, callback));
                break;
            case PaymentType.google:
                StartCoroutine(GET(url, GameGooglePayResult, callback));
                break;
        }
    }

    /// <summary>
    /// On ret 0, passes prepay_id, sign, mch_id, nonce_str and stime as strings to the WeChat
    /// connector, whose result string goes to PayCall.
    /// </summary>
    public void GamePayWXPayResult(string result)
    {
        if (string.IsNullOrEmpty(result))
        {
            return;
        }
        JsonData netResult = JsonMapper.ToObject(result);
        if ((int)netResult["ret"] == 0)
        {
            WXSdkAndroidConnector.instance.WXPay((string)netResult["prepay_id"], (string)netResult["sign"],
                (string)netResult["mch_id"], (string)netResult["nonce_str"], (string)netResult["stime"], (str) =>
                {
                    DebugManager.Log("WXPayCallBack 支付微信回调成功, str: " + str);
                    PayCall(str);
                });
        }
    }

    /// <summary>
    /// 6200 means the purchase is done and leaves IsInPayment and IsPayDone set. 6206 (receipt
    /// already used) clears both flags and the saved iospay URL. Any other reply clears the flags
    /// but keeps the saved URL.
    /// </summary>
    public void GameIOSPayResult(string result)
    {
        if (string.IsNullOrEmpty(result))
        {
            return;
        }
        if (result.Equals("6200"))
        {
            DebugManager.Log("ios购买完成");
        }
        else if (result.Equals("6206"))
        {
            DataManager.instant.IsInPayment = false;
            IsPayDone = false;
            PlayerPrefs.SetString("iospay", string.Empty);
            DebugManager.Log("票据已经使用");
        }
        else
        {
            DataManager.instant.IsInPayment = false;
            IsPayDone = false;
            DebugManager.Log("购买失败");
            DebugManager.Log(result);
        }
    }

    /// <summary>
    /// Only 8900 counts as success; any other reply clears the payment flags.
    /// </summary>
    public void GameGooglePayResult(string result)
    {
        if (string.IsNullOrEmpty(result))
        {
            return;
        }
        if (result.Equals("8900"))
        {
            DebugManager.Log("Google购买完成");
        }
        else
        {
            DataManager.instant.IsInPayment = false;
            IsPayDone = false;
            DebugManager.Log("购买失败");
            DebugManager.Log(result);
        }
    }

    /// <summary>
    /// "0" is success: SetHeartTime(5), the payment flags stay on and the gift is blocked. "-1"
    /// (failure) and "-2" (cancel) use SetHeartTime(10), clear the flags and allow the gift again.
    /// Any other string resets the same way only when IsPayDone is already false.
    /// </summary>
    private void PayCall(string str)
    {
        if (str == "0")
        {
            Debugger.Log("支付成功！");
            IsPayDone = true;
            GameManager.instance.SetHeartTime(5);
            DataManager.instant.IsInPayment = true;
            Singleton<ShopModel>.Instance.GiftCanBuy = false;
            return;
        }
        if (str == "-1")
        {
            Debugger.Log("支付失败！");
            IsPayDone = false;
            GameManager.instance.SetHeartTime(10);
            DataManager.instant.IsInPayment = false;
            Singleton<ShopModel>.Instance.GiftCanBuy = true;
            return;
        }
        if (str == "-2")
        {
            Debugger.Log("取消支付！");
            IsPayDone = false;
            GameManager.instance.SetHeartTime(10);
            DataManager.instant.IsInPayment = false;
            Singleton<ShopModel>.Instance.GiftCanBuy = true;
            return;
        }

        if (!IsPayDone)
        {
            GameManager.instance.SetHeartTime(10);

            DataManager.instant.IsInPayment = false;
            Singleton<ShopModel>.Instance.GiftCanBuy = true;
        }
    }

    /// <summary>
    /// Stores the handlers in fields for GetServerNotice. The request carries the batch signature
    /// plus IPConnector's country code as cid.
    /// </summary>
    public void DownloadServerNotice(Action<string> notice, Action GetCK = null, Action defeated = null)
    {
        NoticeCall = notice;
        NoticeDefeated = defeated;
        string batch = GetBatch();
        string safeMd5 = Get16Md5Str(batch + gameCode + key).ToUpper();
        string ip = GetIp();
        string url_1 = ip + ServerNotice;
        string city = IPConnector.GetInstance().CurCountryCode;
        string url = string.Format(url_1, batch, gameCode, safeMd5, city);
        StartCoroutine(GET(url, GetServerNotice, GetCK, NoticeDefeated));
    }

    /// <summary>
    /// Splits on '|' and passes only the first non-empty piece to NoticeCall, then clears it.
    /// Example: "|A|B" delivers "A" and drops "B". An empty reply runs and clears NoticeDefeated.
    /// </summary>
    private void GetServerNotice(string strResponse)
    {
        if (string.IsNullOrEmpty(strResponse))
        {
            DebugManager.Log("获取公告数据为空");
            if (NoticeDefeated != null)
            {
                NoticeDefeated();
                NoticeDefeated = null;
            }
            return;
        }
        DebugManager.Log(strResponse);
        string[] notices = strResponse.Split('|');
        for (int i = 0; i < notices.Length; i++)
        {
            if (string.IsNullOrEmpty(notices[i]))
            {
                continue;
            }
            if (NoticeCall != null)
            {
                NoticeCall(notices[i]);
                NoticeCall = null;
            }
        }
    }

    public static string QuickerLoginServerUrl = "newQuickerData.py?IDFA={0}&IDFV={1}&gameCode={2}&safeMd5={3}&serverShowEnum=2";
    /// <summary>
    /// Appended to loginServerInfo by GetLoginCenterServerUrl; account, password, gameCode and
    /// signature fill {0} to {3}.
    /// </summary>
    public static string LoginCenterServerUrl = "/login.py?userName={0}&passWord={1}&gameCode={2}&safeMd5={3}&serverShowEnum=2";

    /// <summary>
    /// Empty until SetServerInfos parses a 100 reply. Each login, registration and
    /// verification-code call checks it and fetches the address list while it is empty.
    /// </summary>
    public static string loginServerInfo = string.Empty;
    public static string resouceServer = string.Empty;
    public static string statisticianServer = string.Empty;

    /// <summary>
    /// Set from field 4 of a successful game-server login.
    /// </summary>
    public static int uniqueId = 0;

    #region skins

    /// <summary>
    /// Written together by SetLoginInfo. isYKLogin is also overwritten by field 3 of a successful
    /// game-server login.
    /// </summary>
    public static bool isYKLogin = false;
    public static string loginAccount = string.Empty;
    public static string loginPassword = string.Empty;
    public static string ykloginIDFA = string.Empty;

    /// <summary>
    /// True when the last login reply listed no played servers.
    /// </summary>
    public static bool isFirstLogin = false;

    public static List<string> everLoginAccountLst = new List<string>();
    #endregion

    /// <summary>
    /// Set by GetPayOrder and read by GamePayWXPay and GetGamePayUrl; it holds the enum's default
    /// until then.
    /// </summary>
    private PaymentType GamePayType;
    /// <summary>
    /// Set when an iOS or Google payment starts and when WeChat reports success; cleared on failure
    /// or cancel.
    /// </summary>
    public bool IsPayDone;
    public Action<string> NoticeCall;
    public Action NoticeDefeated;
    /// <summary>
    /// Appended to GetIp(); batch, gameCode and signature fill {0} to {2}.
    /// </summary>
    private string centerServerAddress = "game_login/clientPubServerData.py?clientBatch={0}&gameCode={1}&safeMd5={2}";
    /// <summary>
    /// Same slots as the address path, plus the country code as {3}.
    /// </summary>
    private string ServerNotice = "game_login/clientNotice.py?clientBatch={0}&gameCode={1}&safeMd5={2}&cid={3}";

    public bool HaveNetWork = true;
    /// <summary>
    /// Taken from field 7 of the address reply.
    /// </summary>
    public string UpdateFixUrl = string.Empty;
    public int settingID = 1;
    public int regionID = 256;
    public string appid = "YOUR_APP_ID";
    private int LoginServerID = -1;
    /// <summary>
    /// Played-server IDs from the latest login, in reply order.
    /// </summary>
    public List<int> LonginSvIdList = new List<int>();
    /// <summary>
    /// Used only inside the pay signatures and never sent as a value itself.
    /// </summary>
    private string md5SafeCode = "YOUR_PAY_SAFE_CODE";

    static string PurchaPayID = string.Empty;
    static string payPrice = string.Empty;

    /// <summary>
    /// Every parser passed to GET receives the response body, or string.Empty on failure.
    /// </summary>
    public delegate void RequestServerCallBack(string resStr);
}
