//通知回掉
public delegate void OnLog (object arg);
/// <summary>
/// Has the same shape as OnLog, plus a second string argument, color.
/// </summary>
public delegate void OnColorLog (object arg, string color);
public delegate void OnPopupBtnClick(PopupType popType);

//分享用到的回调
public delegate void ShareCallBack(string result);

//异步请求的回调
public delegate void RequestServerCallBack(string resStr);
/// <summary>
/// The byte-array counterpart of RequestServerCallBack; it hands over raw response bytes instead of
/// a string.
/// </summary>
public delegate void RequestServerByteCallBack(byte[] resBytes);

//动画回调
public delegate void MovieCallBack(bool isPlaying);

//监听登陆成功回调
public delegate void LoginSucceed(SSDKAuthInfo result);

//监听登陆失败回调
public delegate void LoginFailed(string failed);
