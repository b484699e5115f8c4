using UnityEngine;
using System.Security.Cryptography;

public class PCLogin : LoginBase {
    public PCLogin() {
    }
    private static string GenerateRandomPassword() {
        byte[] bytes = new byte[8];
        using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider()) {
            rng.GetBytes(bytes);
        }
        // Turns 8 random bytes into 16 lowercase hex characters: BitConverter gives "0A-FF-…", and
        // removing the dashes and lowering the case gives "0aff…".
        return System.BitConverter.ToString(bytes).Replace("-", "").ToLowerInvariant();
    }
    public override void SendToLogin(System.Action<CheckState> StateCall) {
        UserPrefsData localdata = Singleton<UtilsTools>.Instance.ReadUserData();
        // A saved playerID means logging in with the stored ID and token. Without one, a new
        // account is registered under the name read from the "newaccount" pref, with a fresh
        // random password.
        if (localdata != null && !string.IsNullOrEmpty(localdata.playerID)) {
            CheckLoginID(localdata.playerID, localdata.playerToken, StateCall);
        } else {
            DebugManager.AlertMsg("自动注册帐号...", true);
            GameManager.instance.Register();
            string registAccount = PlayerPrefs.GetString("newaccount");
            string pwd = GenerateRandomPassword();
            System.Random rd = new System.Random();
            // The upper bound of Next is exclusive, so the head icon number runs from 1 to 52.
            int num = rd.Next(1, 53);
            string headIcon = num.ToString();
            // On success, Succeed is reported first and the chosen head icon is saved to user data
            // afterwards.
            LoginServerTest.Instance.RegistAccountNormal(registAccount,pwd,"10000000000",()=>{
                if (StateCall != null) {
                    StateCall(CheckState.Succeed);
                }
                Singleton<UtilsTools>.Instance.setUserData(player_head:headIcon);
            },()=>StateCall(CheckState.Failed));
        }
    }
}
