/// <summary>
/// Plain holders for login results: device or phone accounts with token and nickname, third-party
/// openid and token pairs, QQ profile fields and SDK user info. They have no logic.
/// </summary>
public class UUIDData
{
    public string UUID;
    public string Token;
    public string nickname;
}

public class PhoneData
{
    public string PhoneNum;
    public string Token;
    public string nickname;
}

public class LoginCallBackData
{
    public string openid;
    public string access_token;
}

public class QQLoginCallBackData
{
    public string openid;
    public string access_token;
}

public class QQInfoCallBackData
{
    public string nickname;
    public string figureurl_qq_1;
}

public class FaceBookData
{
    public string openid;
    public string Token;
}

public class SSDKAuthInfo
{
    public string userName;
    public string userIcon;
}
