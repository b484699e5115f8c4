// Stand-in for the ShareSDK bridge (WeChat/QQ/Facebook share and sign-in): there is no such platform here,
// so every share reports failure ("0") and there is no authorization to cancel.
using UnityEngine;

public class ShareSdkConnector
{
    public static readonly ShareSdkConnector Instance = new ShareSdkConnector();

    public void ShareImage(string path, ShareCallBack callback)
    {
        callback("0");
    }

    public void ShareLink(ShareCallBack callback)
    {
        callback("0");
    }

    public void CancelWeChatAuthorize()
    {
        Debug.Log("ShareSdkConnector: no WeChat authorization to cancel");
    }
}
