/*
 * Base for login methods: subclasses override SendToLogin and finish through CheckLoginID.
 * CheckLoginID sends the id and password to the login center together with the static
 * ReLoginMgr.LoginType. It then turns the server callbacks into a CheckState for the caller.
 */
using UnityEngine;

public class LoginBase  {
    public LoginBase() {
		
	}
	public virtual void SendToLogin(System.Action<CheckState> StateCall) {
		
	}

    /// <summary>
    /// isFailed is shared by both callbacks. If the failure callback has already run, a later
    /// success only shows an alert and does not report Succeed. StateCall is called without a null
    /// check here.
    /// </summary>
    protected void CheckLoginID(string ID,string pwd,System.Action<CheckState> StateCall) {
        bool isFailed = false;
        DebugManager.Log("发起效验登录", DebugManager.DEBUG_TYPE.LOG);
        LoginServerTest.Instance.GameLoginCenterServer(ReLoginMgr.LoginType, ID, pwd, () => {
            if (isFailed) {
                DebugManager.AlertMsg("效验登录失败,请重新登录。", true);
            } else {
                StateCall(CheckState.Succeed);
            }
        },
            () => {
                Debug.Log("===效验登录失败===");
                isFailed = true;
                StateCall(CheckState.Failed);

                return;
            });
    }

}
