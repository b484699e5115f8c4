/*
 * Singleton cache of the current login identity across platforms: WeChat, QQ, ShareSDK, Facebook,
 * device UUID, phone and saved user data. The static LoginType picks which source GetUID,
 * GetToken, GetNickName and GetHeadUrl read. Each getter writes its result back into its cached
 * field, so a missing source falls back to the last value. The Set methods store data from
 * platform callbacks, and some of them also persist it. The saved user record is loaded only by
 * GetLastLoginType, so the saved-data fallbacks stay empty until it has been called.
 */
using UnityEngine;
public class ReLoginMgr : Singleton<ReLoginMgr> {

    private LoginCallBackData WxCallData;
    private QQLoginCallBackData QQCallData;

    private QQInfoCallBackData QQInfo;

    private FaceBookData faceBook;

    private SSDKAuthInfo ShareSDKData;

    private UserPrefsData user;

    private string nickName = string.Empty;
    private string HeadUrl = string.Empty;
    private string UID = string.Empty;
    private string Token = string.Empty;

    /// <summary>
    /// One shared generator for RandomIcon, created once in the constructor.
    /// </summary>
    private System.Random random;

    /// <summary>
    /// Upper bound for random avatar numbers; 0 means the constant has not been read yet.
    /// </summary>
    private int MaxPeople;

    /// <summary>
    /// Static, so every login class sees it; LoginBase sends it to the server.
    /// </summary>
    public static ReLoginType LoginType;

    /// <summary>
    /// Code compared by PhoneLoginView with the user's input; set through SavaPhoneCode.
    /// </summary>
    private string phoneCode = string.Empty;
    private string UUID = string.Empty;

    private string PhoneNum = string.Empty;

    public ReLoginMgr() {
        random = new System.Random();
    }

    public string PhoneCode {
        get { return phoneCode; }
    }
    /// <summary>
    /// Resets the cached identity. UUID, PhoneNum and faceBook are not cleared here.
    /// </summary>
    public void InitReLoginData()
    {

        nickName = string.Empty;
        HeadUrl = string.Empty;
        UID = string.Empty;
        Token = string.Empty;
        phoneCode = string.Empty;
        WxCallData = null;
        QQCallData = null;
        QQInfo = null;
        user = null;

        MaxPeople = 0;
        ShareSDKData = null;
        LoginType = ReLoginType.None;
    }
    
    /// <summary>
    /// Unlike GetUID, ignores LoginType and always prefers the saved playerID.
    /// </summary>
    public string GetLocalUID() {
        return UID = user != null ? user.playerID : UID;
    }

    public string GetLocalToken() {
        return Token = user != null ? user.playerToken : Token;
    }

    public string GetUID() {
        switch (LoginType) {

            case ReLoginType.None:
            case ReLoginType.PCLogin:
                UID = user != null ? user.playerID : UID;
                break;
            case ReLoginType.QQLogin:
                UID = QQCallData != null ? QQCallData.openid : UID;
                break;
            case ReLoginType.WxLogin:
                UID = WxCallData != null ? WxCallData.openid : UID;
                break;
            case ReLoginType.UUID:
                if (!string.IsNullOrEmpty(UUID)) {
                    UID = UUID;
                } else {
                    // With no UUID set, the saved UUData value is taken and also cached into UUID,
                    // so later calls use the first branch.
                    UID = UUID = (user != null && user.UUData != null) ? user.UUData.UUID : UID;
                }
                break;
            case ReLoginType.MPhone:
                if (!string.IsNullOrEmpty(PhoneNum)) {
                    UID = PhoneNum;
                } else {
                    // Same caching pattern as the UUID case, filling PhoneNum from saved phone
                    // data.
                    UID = PhoneNum = (user != null && user.phoneData != null) ? user.phoneData.PhoneNum : UID;
                }
                break;

            case ReLoginType.FaceBook:
                UID = faceBook != null ? faceBook.openid : UID;
                break;
        }
        Debug.Log("====UID:" + UID + "====");
        return UID;
    }

    /// <summary>
    /// Mirrors GetUID: each login type reads its token from the same source its UID came from.
    /// </summary>
    public string GetToken() {
        switch (LoginType) {

            case ReLoginType.None:
            case ReLoginType.PCLogin:
                Token = user != null ? user.playerToken : Token;
                break;
            case ReLoginType.QQLogin:
                Token = QQCallData != null ? QQCallData.access_token : Token;
                break;
            case ReLoginType.WxLogin:
                Token = WxCallData != null ? WxCallData.access_token : Token;
                break;
            case ReLoginType.UUID:
                if (!string.IsNullOrEmpty(UUID)) {
                    // For UUID logins the UUID itself serves as the token, matching how UULogin
                    // saves Token equal to UUID.
                    Token = UUID;

                } else {
                    // If there is no saved UUData, this falls back to the cached UID, not to the
                    // previous token.
                    Token = user != null && user.UUData != null ? user.UUData.Token : UID;
                }
                break;
            case ReLoginType.MPhone:
                if (!string.IsNullOrEmpty(PhoneNum)) {
                    Token = PhoneNum;
                } else {
                    Token = user != null && user.phoneData != null ? user.phoneData.Token : PhoneNum;
                }
                break;
            case ReLoginType.FaceBook:
                Token = faceBook != null ? faceBook.Token : Token;
                break;
        }
        // Logs only whether a token exists, not its value.
        Debug.Log("====Token:" + (string.IsNullOrEmpty(Token) ? "empty" : "set") + "====");

        return Token;
    }


    public string GetNickName() {
        switch (LoginType) {
            case ReLoginType.None:
            case ReLoginType.PCLogin:
                nickName = user != null && !string.IsNullOrEmpty(user.nickname) ? user.nickname : nickName;
                break;
            case ReLoginType.QQLogin:
                if (QQInfo == null && user != null) {
                    QQInfo = user.QQInfoData;
                }
                nickName = QQInfo != null ? QQInfo.nickname : nickName;
                break;
            case ReLoginType.WxLogin:
                // WeChat and Facebook both read ShareSDK data, and they fall back to an empty name
                // rather than the cached one.
                nickName = ShareSDKData != null && !string.IsNullOrEmpty(ShareSDKData.userName) ? ShareSDKData.userName : string.Empty;
                break;
            case ReLoginType.UUID:
                nickName = (user != null && user.UUData != null && !string.IsNullOrEmpty(user.UUData.nickname)) ? user.UUData.nickname : nickName;
                break;
            case ReLoginType.MPhone:
                nickName = (user != null && user.phoneData != null && !string.IsNullOrEmpty(user.phoneData.nickname)) ? user.phoneData.nickname : nickName;
                break;

            case ReLoginType.FaceBook:
                nickName = ShareSDKData != null && !string.IsNullOrEmpty(ShareSDKData.userName) ? ShareSDKData.userName : string.Empty;
                break;
        }
        return nickName;
    }

    public string GetHeadUrl() {

        switch (LoginType) {
            case ReLoginType.None:
            case ReLoginType.PCLogin:
                // Priority for saved-data logins: saved headImage, then the current HeadUrl, then
                // a new random icon. A random icon is therefore drawn at most once while HeadUrl
                // stays set.
                HeadUrl = user != null && !string.IsNullOrEmpty(user.headImage) ? user.headImage : string.IsNullOrEmpty(HeadUrl) ? RandomIcon() : HeadUrl;
                break;
            case ReLoginType.QQLogin:
                if (QQInfo == null && user != null) {
                    QQInfo = user.QQInfoData;
                }
                HeadUrl = QQInfo != null ? QQInfo.figureurl_qq_1 : HeadUrl;
                break;
            case ReLoginType.WxLogin:
                // An icon string of 10 characters or fewer is replaced by a random icon.
                HeadUrl = ShareSDKData != null && ShareSDKData.userIcon.Length > 10 ? ShareSDKData.userIcon : RandomIcon();
                break;
            case ReLoginType.UUID:
                HeadUrl = user != null && !string.IsNullOrEmpty(user.headImage) ? user.headImage : string.IsNullOrEmpty(HeadUrl) ? RandomIcon() : HeadUrl;
                break;
            case ReLoginType.MPhone:
                HeadUrl = user != null && !string.IsNullOrEmpty(user.headImage) ? user.headImage : string.IsNullOrEmpty(HeadUrl) ? RandomIcon() : HeadUrl;
                break;
            case ReLoginType.FaceBook:
                HeadUrl = ShareSDKData != null && ShareSDKData.userIcon.Length > 10 ? ShareSDKData.userIcon : RandomIcon();
                break;
        }
        return HeadUrl;
    }

    /// <summary>
    /// Returns an avatar number, not a URL, and saves it as the player's head. The bound comes from
    /// constant-table entry 114, read once. Next(1, MaxPeople+1) covers 1 through MaxPeople
    /// inclusive, e.g. 1–8 when the constant is 8.
    /// </summary>
    private string RandomIcon() {
        if (MaxPeople == 0) {
            MaxPeople = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(114,true).value);
        }
        int res = random.Next(1, MaxPeople+1);
        Singleton<UtilsTools>.Instance.setUserData(player_head:res.ToString());
        return res.ToString();
    }
    /// <summary>
    /// Loads the saved user record on first call and caches it for the other getters.
    /// </summary>
    public ReLoginType GetLastLoginType() {
        if (user == null) {
            user = Singleton<UtilsTools>.Instance.ReadUserData();
        }
        return user != null ? user.loginType : ReLoginType.None;
    }


    //-------------设置平台数据-------------

    public void SetWXData(LoginCallBackData data) {
        this.WxCallData = data;
    }

    /// <summary>
    /// Also overwrites the cached avatar and name, so ShareSDK values replace any earlier ones.
    /// </summary>
    public void SetSSdkData(SSDKAuthInfo data) {
        ShareSDKData = data;
        HeadUrl = data.userIcon;
        nickName = data.userName;
    }

    /// <summary>
    /// Keeps the QQ profile in memory and also persists it to saved user data.
    /// </summary>
    public void SetQQInfoData(QQInfoCallBackData data) {
        QQInfo = data;
        Singleton<UtilsTools>.Instance.setUserData(qq_info: data);
    }

    public void SetQQData(QQLoginCallBackData data) {
        this.QQCallData = data;
    }

    public void SetUUID(string uuid) {
        UUID = uuid;
    }

    public void SetPhoneNum(string phone) {
        PhoneNum = phone;
    }

    public void SetFaceBookData(FaceBookData data) {
        faceBook = data;
        Singleton<UtilsTools>.Instance.setUserData(facebook_data: data);
    }

    /// <summary>
    /// Only UUID and phone logins keep a nickname. The existing saved block is updated if there is
    /// one, otherwise a new one is created, and the result is persisted.
    /// </summary>
    public void SaveNickName(string name) {
        if (LoginType == ReLoginType.UUID) {
            UUIDData data = user != null && user.UUData != null ? user.UUData : new UUIDData();
            if (data == null) {
                data = new UUIDData();
            }
            data.nickname = name;
            Singleton<UtilsTools>.Instance.setUserData(uu_data: data);
        } else if (LoginType == ReLoginType.MPhone) {
            PhoneData data = user != null && user.phoneData != null ? user.phoneData : new PhoneData();
            data.nickname = name;
            Singleton<UtilsTools>.Instance.setUserData(phoneData: data);
        }

    }

    public void SavaPhoneCode(string code) {
        phoneCode = code;
    }

    /// <summary>
    /// Registers only for UUID logins, passing the current UID, the current token and a fixed
    /// literal, with no callback.
    /// </summary>
    public void Regist() {

        if (LoginType == ReLoginType.UUID) {
            LoginServerTest.Instance.RegistAccountNormal(
                Singleton<ReLoginMgr>.Instance.GetUID(),
                Singleton<ReLoginMgr>.Instance.GetToken(),
                 "10000000000",
                 null);
        }
    }

    

}
