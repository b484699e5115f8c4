/*
 * Runs a phone-number login dialog: the user requests a verification code, a cooldown countdown is
 * shown, and the code is checked before success is reported. RefreshContent must be called after
 * the panel is shown, to clear the inputs and set the success and failure callbacks. OnGetCode
 * asks the server for a code and remembers the number it was sent to. DoPhoneLogin compares the
 * entered code with ReLoginMgr.PhoneCode and the entered number with that remembered number.
 * Update drives the countdown from leftTime against server time.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System;


public class PhoneLoginView : APanelBase {
    public PhoneLoginView() {
        isFilm = true;
    }

    public static PhoneLoginView Instance {
        get { return Singleton<PhoneLoginView>.Instance; }
    }
    private GameObject Button_Login;
    private GameObject Button_exit;
    private GameObject select_num;
    private GameObject Button_GetCode;

    private UIInput input_phone;
    private UIInput input_code;

    private UILabel Label_code;

    private UILabel Label_sure;

    private UILabel label_codeTip;
    private UILabel label_phoneTip;

    private UISprite sprite_getCode;


    /// <summary>
    /// Sprite names swapped onto the get-code button: gray while the cooldown runs, normal when a
    /// code can be requested.
    /// </summary>
    private string gray = "signIn_grey_color";
    private string normal = "signIn_green_color";

    /// <summary>
    /// Number the last code was successfully requested for; login requires the input to still equal
    /// it.
    /// </summary>
    private string phoneNumber;

    private static System.Action aso;


    /// <summary>
    /// Server-time deadline of the code cooldown; 0 means no cooldown is active.
    /// </summary>
    private long leftTime;

    private System.Action<string> SucceedCall;
    private System.Action FailedCall;
    public override void Init() {
        base.Init();
        Button_Login = Control("Button_Login");
        Button_exit = Control("Button_exit");
        Button_GetCode = Control("Button_GetCode");


        input_phone = this.GetComponent<UIInput>("input_phone");

        input_code = this.GetComponent<UIInput>("input_code");

        Label_code = this.GetComponent<UILabel>("Label_code");

        sprite_getCode = this.GetComponent<UISprite>("sprite_getCode");

        Label_sure = UIUtility.GetComponent<UILabel>(Button_Login.transform, "Label_sure");

        label_codeTip = UIUtility.GetComponent<UILabel>(input_code.transform, "Label");
        label_phoneTip = UIUtility.GetComponent<UILabel>(input_phone.transform, "Label");

        UIUtility.BindClickEvent(Button_Login, OnClick, true);
        UIUtility.BindClickEvent(Button_exit, OnClick, true);
        UIUtility.BindClickEvent(Button_GetCode, OnClick, true);
        // Each phone edit strips whitespace first and then applies the leading-digit check.
        EventDelegate.Add(input_phone.onChange, () => {
            DeleteSpace(input_phone);
            CheckInputNum();
        });
        EventDelegate.Add(input_code.onChange, () => {
            DeleteSpace(input_code);
        });
    }


    /// <summary>
    /// Removes newlines and spaces anywhere in the text, not only at the ends.
    /// </summary>
    private void DeleteSpace(UIInput input) {
        if (!string.IsNullOrEmpty(input.value)) {
            input.value = input.value.Replace("\n", string.Empty);
            input.value = input.value.Replace(" ", string.Empty);
        }

    }


    /// <summary>
    /// Clears the old inputs and the remembered number, so a code requested in an earlier session
    /// cannot be reused. It also replaces both callbacks and resets the cooldown.
    /// </summary>
    public void RefreshContent(System.Action<string> Succeed = null, System.Action Falied = null) {
        input_phone.value = string.Empty;
        input_code.value = string.Empty;
        phoneNumber = string.Empty;
        SucceedCall = Succeed;
        FailedCall = Falied;
        initTime();
        RefreshLabel();
    }
    /// <summary>
    /// Returns the get-code button to its idle look and zeroes leftTime, which stops Update from
    /// calling this again.
    /// </summary>
    private void initTime() {
        leftTime = 0;
        Label_code.text = StrUtil.GetText("发送验证码");
        UIUtility.Safe_NGUI(ref sprite_getCode, normal);
        Label_code.color = Color.white;
    }

    void CheckInputNum() {
        // A one-character entry survives only if it is "1"; anything longer passes unchecked.
        // Example: typing "5" into an empty box clears it, while "1" stays.
        bool isStartLogin = (input_phone.value.Length == 1 && Regex.IsMatch(input_phone.value, "^1$")) || input_phone.value.Length > 1;
        if (isStartLogin) {
        } else {
            input_phone.value = string.Empty;
        }
    }

    private void DoPhoneLogin() {
        if (!CheckPhoneNum()) {
            return;
        }
        // The code must be non-empty and equal to the value stored in ReLoginMgr, so an empty
        // stored code never matches.
        bool isOpenInput = Singleton<ReLoginMgr>.Instance.PhoneCode == input_code.value && !string.IsNullOrEmpty(input_code.value);
        if (!isOpenInput) {
            DebugManager.AlertMsg("验证码错误，请核对并重新输入。", true);
            return;
        }
        // Rejects a number changed after the code was requested, even if the code itself is right.
        if (phoneNumber != input_phone.value) {
            DebugManager.AlertMsg("电话号码与验证码不匹配", true);
            return;
        }
        if (SucceedCall != null) {
            SucceedCall(input_phone.value);
        }
        CloseUI();
    }

    private void OnGetCode() {
        // Blocks a new request while server time has not yet passed leftTime.
        if (!CheckPhoneNum() || leftTime >= TimeUtility.LastSrvTimeNow()) {
            return;
        }
        LoginServerTest.Instance.GetPhoneCodeByServer(input_phone.value,
            () => {
                // The deadline is set only in the success callback, so a failed request leaves the
                // button ready for another try.
                leftTime = TimeUtility.LastSrvTimeNow() + 60000;
                UIUtility.Safe_NGUI(ref sprite_getCode, gray);
                Label_code.color = Color.gray;
                phoneNumber = input_phone.value;
            }, () => {
                DebugManager.AlertMsg("手机号码不正确", true);
            });
    }

    /// <summary>
    /// Checks only that the text is non-empty and at least 11 characters long; longer values pass.
    /// </summary>
    public bool CheckPhoneNum() {
        if (string.IsNullOrEmpty(input_phone.value)) {
            DebugManager.AlertMsg("请输入手机号码", true);
            return false;
        }
        if (input_phone.value.Length < 11) {
            DebugManager.AlertMsg("所输入的电话号码位数不够", true);
            return false;
        }
        return true;
    }


    public override void Update() {
        base.Update();
        if (Label_code == null) {
            return;
        }
        // While the deadline is ahead, the label shows the remaining time. Once it passes, a
        // non-zero leftTime triggers one reset through initTime.
        if (leftTime >= TimeUtility.LastSrvTimeNow()) {
            UIUtility.Safe_NGUI(ref Label_code, TimeUtility.EndTimeToDHMS(leftTime));
        } else if (leftTime != 0) {
            initTime();
        }
    }
    public override void OnClick(GameObject obj) {
        base.OnClick(obj);
        if (!CanClick()) {
            return;
        }
        if (obj.Equals(Button_Login)) {
            DoPhoneLogin();

        } else if (obj.Equals(Button_exit)) {
            // Exit closes the panel first and then reports failure through FailedCall, if one was
            // given.
            CloseUI();
            if (FailedCall != null) {
                FailedCall();
            }
        } else if (obj.Equals(Button_GetCode)) {
            OnGetCode();
        }

    }
    public override void RefreshLabel() {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_sure, StrUtil.GetText("登录游戏"));
       
        input_code.defaultText  = StrUtil.GetText("请输入验证码");
        input_phone.defaultText = StrUtil.GetText("请输入手机号码");



    }




}
