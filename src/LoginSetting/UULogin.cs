/*
 * Guest login keyed by a device identifier. A UUID saved in local data is verified at once.
 * Otherwise LoginTipsView asks the user to confirm, and the confirm callback builds a UUID from
 * the device id. The UUID is stored in ReLoginMgr and saved locally, then sent as both id and
 * password through LoginBase.CheckLoginID.
 */
using UnityEngine;

public class UULogin : LoginBase {
    public UULogin() {

    }

    public override void SendToLogin(System.Action<CheckState> StateCall) {
        UserPrefsData localdata = Singleton<UtilsTools>.Instance.ReadUserData();
        if (localdata != null && localdata.UUData != null && !string.IsNullOrEmpty(localdata.UUData.UUID)) {
            // The saved UUID is sent as both id and password, matching the data saved in
            // OnUUIDCallBack.
            CheckLoginID(localdata.UUData.UUID, localdata.UUData.UUID, StateCall);
            Debug.Log("=================游客登录回调==================");
        } else {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LoginTipsView,(p)=> {
                LoginTipsView.Instance.RefrshContent(() => {
                    UUIDLogin(StateCall);
                }, () => {
                    if (StateCall != null) {
                        StateCall(CheckState.Failed);
                    }
                });

            }, null, true, false);
        }
    }

    /// <summary>
    /// An empty UUID reports Failed and stops. Otherwise the UUID is cached, saved with Token equal
    /// to UUID and UUID as the login type, and then verified.
    /// </summary>
    public void OnUUIDCallBack(string UUID,System.Action<CheckState> StateCall) {
        if (string.IsNullOrEmpty(UUID)) {
            Debug.LogError("UUID获取失败");
            if (StateCall != null) {
                StateCall(CheckState.Failed);
            }
            return;
        }
        Singleton<ReLoginMgr>.Instance.SetUUID(UUID);
        UUIDData data = new UUIDData();
        data.UUID = data.Token = UUID;
        Singleton<UtilsTools>.Instance.setUserData(string.Empty, string.Empty, string.Empty, string.Empty, ReLoginType.UUID, null, data, null, null, string.Empty);
        CheckLoginID(UUID, UUID, StateCall);
        Debug.Log("=================游客登录回调==================");
    }

    /// <summary>
    /// Builds the guest id from the device identifier: hyphens are removed, the last 15 characters
    /// are kept, and "Android" is added in front. Example: a 32-character id gives start 17 and
    /// count 15. A 10-character id gives start 0 and keeps all 10.
    /// </summary>
    public void UUIDLogin(System.Action<CheckState> StateCall) {
        if (!string.IsNullOrEmpty(SystemInfo.deviceUniqueIdentifier)) {
            string UUID = SystemInfo.deviceUniqueIdentifier;
            UUID = UUID.Replace("-",string.Empty);
            int start = UUID.Length - 15 > 0 ? UUID.Length - 15 : 0;
            int count = UUID.Length > 15 ? 15:UUID.Length;
            UUID = UUID.Substring(start, count);
            UUID = "Android" + UUID;
            OnUUIDCallBack(UUID,StateCall);

        } else {
            OnUUIDCallBack(string.Empty, StateCall);
        }

    }
}
