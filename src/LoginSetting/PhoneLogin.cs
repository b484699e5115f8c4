/*
 * Phone-number login. A number saved in local user data is verified right away. Otherwise
 * PhoneLoginView is shown and the entered number is saved and then verified.
 */
using UnityEngine;

public class PhoneLogin : LoginBase {


    /// <summary>
    /// Holds the caller's callback across the view round trip, because PhoneCallBack reaches
    /// CheckLoginID only after SendToLogin has stored it.
    /// </summary>
    private System.Action<CheckState> PhoneStateCall;

    public PhoneLogin() {
        
    }

    public override void SendToLogin(System.Action<CheckState> StateCall) {
        UserPrefsData localdata = Singleton<UtilsTools>.Instance.ReadUserData();
        // The saved number and token go straight to verification, with no view shown.
        if (localdata != null && localdata.phoneData != null && !string.IsNullOrEmpty(localdata.phoneData.PhoneNum)) {
            CheckLoginID(localdata.phoneData.PhoneNum, localdata.phoneData.Token, StateCall);
            Debug.Log("=================手机登录回调==================");
        } else {
            PhoneStateCall = StateCall;
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.PhoneLoginView,(p)=>{
                PhoneLoginView.Instance.RefreshContent(PhoneCallBack,
                    () => {
                        StateCall(CheckState.Failed);
                    });
            }, null, true, false);
        }
    }

    /// <summary>
    /// Receives the verified number and stores it in ReLoginMgr and in saved user data, with MPhone
    /// as the login type. The number is used as both PhoneNum and Token, so later verification
    /// sends it as id and password.
    /// </summary>
    public void PhoneCallBack(string code) {
        Singleton<ReLoginMgr>.Instance.SetPhoneNum(code);
        PhoneData data = new PhoneData();
        data.PhoneNum = data.Token = code;
        Singleton<UtilsTools>.Instance.setUserData(string.Empty, string.Empty, string.Empty, string.Empty, ReLoginType.MPhone, null, null, data, null, string.Empty);
        CheckLoginID(data.PhoneNum, data.Token, PhoneStateCall);
        Debug.Log("===============手机登录回调====================");
    }
}
