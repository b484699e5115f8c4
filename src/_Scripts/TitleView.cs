/*
 * Drives the login screen. At start it hides the normal login and server-selection controls and
 * prefills the test login fields from saved preferences. Start and OnEnable both call
 * BindUIEventListeners to wire every button. The phone-number input decides whether the
 * verification-code button is usable, and the shared codeCD_Flag keeps that button disabled for as
 * long as the GetCodeCountDown coroutine runs. The test buttons hand off to LoginServerTest,
 * WXLoginView, GameManager, TipView and a server-address switcher that rotates
 * DataManager.instant.url and saves it in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/*
 *登录界面 
 */
public class TitleView : ViewBase
{
    public GameObject ServerBtn;
    public UILabel Label_ServerName;
    public GameObject LoginBtn;
    public GameObject LoginComments;
    public UIInput UserNameInput;
    public UIInput PhoneNumInput;
    public UIInput CodeInput;
    public GameObject RandomNameBtn;
    public UIButton GetCodeBtn;
    public UITexture GetCodeBg;
    /// <summary>
    /// True while the verification-code countdown runs. While it is set, both the onChange handler
    /// and OnClickGetVerificationCodeBtn refuse to enable the button or send a request.
    /// </summary>
    bool codeCD_Flag = false;

    public GameObject Test_WXLoginBtn;
    public UIButton Test_LoginBtn;
    public UIButton Test_PhoneNumLoginBtn;
    public GameObject Test_ClearGuestBtn;
    public GameObject Test_Register;
    public GameObject Test_PushBtn;
    public Animation MainAnimation;
    public UIInput Test_IdInput;
    public UIInput Test_PassWordInput;

    public UIInput Test_LoginIdInput;
    public UIInput Test_LoginPhoneNumInput;

    public UILabel Test_IpLabel;
    public GameObject Test_ChangeIpBtn;
    public string[] ip;


    public override ViewType viewType { get { return ViewType.TitleView; } }
    /// <summary>
    /// Assigned in Awake, so instance is null until a TitleView has awoken and then refers to the
    /// most recently awoken one.
    /// </summary>
    static TitleView m_instance;
    public static TitleView instance { get { return m_instance; } }
    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }
    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        // The normal login button and the whole group holding the server button start hidden.
        LoginBtn.gameObject.SetActive(false);
        ServerBtn.transform.parent.gameObject.SetActive(false);

        string account = PlayerPrefs.GetString("DefaultAccount");
        string password = PlayerPrefs.GetString("DefaultPwd");
        // PlayerPrefs.GetString returns an empty string for a missing key, so the fields are
        // prefilled only when both an account and a password were saved.
        if (!string.IsNullOrEmpty(account) && !string.IsNullOrEmpty(password))
        {
            Test_LoginIdInput.value = account;
            // The saved password goes into Test_LoginPhoneNumInput, which is the field
            // Test_OnClickLoginBtn reads as the password.
            Test_LoginPhoneNumInput.value = password;
        }
		// Binding runs from Start as well as from OnEnable, so the listeners are set again each
		// time the object is re-enabled.
		BindUIEventListeners ();
    }

	void OnEnable()
	{
		BindUIEventListeners ();
	}
    public override void BeginShowView(object[] args)
    {
        base.BeginShowView(args);
        Notification.Push<string>(NotificationType.Sounds, (int)SoundsEvent.PlaySound, "scene music01");

        // Shows the current server address so the rotation in OnClickChangeIpBtn starts from the
        // value on screen.
        Test_IpLabel.text = DataManager.instant.url;
        EffectManager.instant.CreateEffect(EffectType.Attack1, this.transform, false);
        // The code button starts greyed out and disabled until the phone input reaches the
        // required length.
        GetCodeBg.shader = Shader.Find("MyShader/TransparentColoredGrayScale");
        GetCodeBtn.isEnabled = false;
    }

    public override bool BindUIEventListeners()
    {
        // If the base class declines to bind, none of the listeners below are attached.
        if (!base.BindUIEventListeners()) return false;

        // Only the length is checked. For example, 10 characters leaves the button grey and
        // disabled, while any 11 characters (digits or not) enable it, unless a countdown is
        // running.
        PhoneNumInput.onChange.Add(new EventDelegate(() =>
        {
            if (PhoneNumInput.value.Length == 11 && !codeCD_Flag)
            {
                GetCodeBg.shader = Shader.Find("Unlit/Transparent Colored");
                GetCodeBtn.isEnabled = true;
            }
            else
            {
                GetCodeBg.shader = Shader.Find("MyShader/TransparentColoredGrayScale");
                GetCodeBtn.isEnabled = false;
            }
        }));

        UIEventListener.Get(RandomNameBtn).onClick = OnClickRandomNameBtn;
        
        UIEventListener.Get(LoginBtn).onClick = OnClickLoginBtn;
        // This handler is removed while a countdown runs and restored at the end of
        // GetCodeCountDown.
        UIEventListener.Get(GetCodeBtn.gameObject).onClick = OnClickGetVerificationCodeBtn;
        UIEventListener.Get(Test_WXLoginBtn).onClick = Test_ConClickWXLoginBtn;
        UIEventListener.Get(Test_LoginBtn.gameObject).onClick = Test_OnClickGuestLoginBtn;
        UIEventListener.Get(Test_PhoneNumLoginBtn.gameObject).onClick = Test_OnClickLoginBtn;
        UIEventListener.Get(Test_ChangeIpBtn).onClick = OnClickChangeIpBtn;
        UIEventListener.Get(Test_ClearGuestBtn).onClick = Test_OnClickClearGuestBtn;
        UIEventListener.Get(ServerBtn).onClick = ChoseServer;
        UIEventListener.Get(Test_PushBtn).onClick = OnClickPushBtn;

        UIEventListener.Get(Test_Register).onClick = OnRegister;
        return true;
    }

    public void ChoseServer(GameObject go)
    {
        // Opens the server list panel and then refreshes its contents.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ServerListView, null, null, true, false);
        ServerListView.Instance.Refresh();
    }
    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(RandomNameBtn).onClick = OnClickRandomNameBtn;
    }
    public void OnClickLoginBtn(GameObject go)
    {
        // Ignored once the game is already connected.
        if (GameManager.instance.IsConnect)
            return; 
		Debug.Log ("登录游戏服务器");
        //播放按钮点击音效
        PlayBtnClickSound();
        // The callback runs after the panel is shown and starts OtherLogin on it.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.WXLoginView, (p) => { WXLoginView.Instance.OtherLogin(); }, null, true, false);
    }
    public void OnClickRandomNameBtn(GameObject go)
    {
        //播放按钮点击音效
        PlayBtnClickSound();

        // Next excludes its upper bound, so names run from 用户100001 to 用户199999.
        int randomNum = new System.Random().Next(100001, 200000);
        UserNameInput.value = "用户" + randomNum;
    }
    public void OnClickGetVerificationCodeBtn(GameObject go)
    {
        //播放按钮点击音效
        PlayBtnClickSound();
        // Repeats the onChange condition as a guard, because the button could still be clicked in
        // an outdated state.
        if (PhoneNumInput.value.Length == 11 && !codeCD_Flag)
        {
            GetCodeBtn.isEnabled = false;
            // Clearing the click handler prevents repeated taps from sending more requests during
            // the cooldown.
            UIEventListener.Get(GetCodeBtn.gameObject).onClick = null;
            // The completion callback is empty, so the cooldown below starts right away whatever
            // the request returns.
            StartCoroutine(DataManager.instant.GetVerificationCode(PhoneNumInput.value,
                delegate() 
                {
                }));
            StartCoroutine(GetCodeCountDown(60));
        }
        else DebugManager.Log("请输入正确的手机号码", DebugManager.DEBUG_TYPE.ERROR);
    }
    /// <summary>
    /// Counts down once per second. With s = 60 the label reads 60秒, 59秒 … 1秒 over about 60
    /// seconds. It then restores the normal shader, the label text, the enabled state and the click
    /// handler, and clears codeCD_Flag last. The button is re-enabled at that point even if the
    /// phone input has since changed.
    /// </summary>
    IEnumerator GetCodeCountDown(int s)
    {
        GetCodeBg.shader = Shader.Find("MyShader/TransparentColoredGrayScale");
        GetCodeBtn.isEnabled = false;
        codeCD_Flag = true;
        while (s>0)
        {
            // The countdown text is written to the "Label" child under the button's first child.
            GetCodeBtn.transform.GetChild(0).Find("Label").GetComponent<UILabel>().text = s.ToString() + "秒";
            yield return new WaitForSeconds(1);
            s--;
        }
        GetCodeBg.shader = Shader.Find("Unlit/Transparent Colored");
        GetCodeBtn.transform.GetChild(0).Find("Label").GetComponent<UILabel>().text = "获取验证码";
        GetCodeBtn.isEnabled = true;
        UIEventListener.Get(GetCodeBtn.gameObject).onClick = OnClickGetVerificationCodeBtn;
        codeCD_Flag = false;

        yield return 0;
    }
    void OnClickPushBtn(GameObject go)
    {
    }
    public void Test_OnClickLoginBtn(GameObject go)
    {

        //播放按钮点击音效
        PlayBtnClickSound();

        string account = Test_LoginIdInput.value;
        string password = Test_LoginPhoneNumInput.value;
        // Both fields are required, and an alert is shown if either is empty.
        if (string.IsNullOrEmpty(account) || string.IsNullOrEmpty(password))
        {
            DebugManager.AlertMsg("账号密码不能为空",true);
            return;
        }
        // After a successful login, the register button is hidden if it still exists.
        LoginServerTest.Instance.LoginCenterLoginServer(account, password, () =>
        {
            if (Test_Register != null)
            {
                Test_Register.SetActive(false);
            }


        });
    }
    public void OnClickChangeIpBtn(GameObject go)
    {
        //播放按钮点击音效
        PlayBtnClickSound();
        // Steps through seven fixed server addresses in a closed cycle: each press moves to the
        // next one and saves it under the "url" key. If the current address matches none of them,
        // nothing changes, but the label is still refreshed.
        if (DataManager.instant.url == "http://192.168.2.176:6088")
        {
            DataManager.instant.url = "http://127.0.0.1:6088";
            PlayerPrefs.SetString("url", "http://127.0.0.1:6088");
        }
        else if (DataManager.instant.url == "http://127.0.0.1:6088")
        {
			DataManager.instant.url = "http://192.168.2.152:6088";
			PlayerPrefs.SetString("url", "http://192.168.2.152:6088");
        }
        else if (DataManager.instant.url == "http://192.168.2.152:6088")
        {
            DataManager.instant.url = "http://192.168.2.59:6080";
            PlayerPrefs.SetString("url", "http://192.168.2.59:6080");
        }
        else if (DataManager.instant.url == "http://192.168.2.59:6080")
        {
            DataManager.instant.url = "http://192.168.1.102:6088";
            PlayerPrefs.SetString("url", "http://192.168.1.102:6088");
        }
        else if (DataManager.instant.url == "http://192.168.1.102:6088")
        {
            DataManager.instant.url = "http://203.0.113.35:6088";
            PlayerPrefs.SetString("url", "http://203.0.113.35:6088");
        }
        else if (DataManager.instant.url == "http://203.0.113.35:6088")
        {
            DataManager.instant.url = "http://192.168.2.187:6088";
            PlayerPrefs.SetString("url", "http://192.168.2.187:6088");
        }
        else if (DataManager.instant.url == "http://192.168.2.187:6088")
        {
            DataManager.instant.url = "http://192.168.2.176:6088";
            PlayerPrefs.SetString("url", "http://192.168.2.176:6088");
        }
        Test_IpLabel.text = DataManager.instant.url;
    }

    public void Test_ConClickWXLoginBtn(GameObject go)
    {
        DebugManager.Log("点击微信登陆按钮", DebugManager.DEBUG_TYPE.LOG);
        // Hides this view and clears ViewManager's current view before opening the WeChat login
        // panel.
        HideView();
        ViewManager.instance.curView = null;
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.WXLoginView, null, null, true, false);
        // Refreshes the panel after it is shown, passing true.
        WXLoginView.Instance.RefreshContent(true);
    }
    public void Test_OnClickGuestLoginBtn(GameObject go)
    {
        

        //播放按钮点击音效
        PlayBtnClickSound();

        string account = string.IsNullOrEmpty(Test_IdInput.value) ? "demo_user01" : Test_IdInput.value;
        string pwd = string.IsNullOrEmpty(Test_PassWordInput.value) ? "123456" : Test_PassWordInput.value;

        // An empty user name or password stops the flow with an alert, before any registration
        // call.
        if (string.IsNullOrEmpty(Test_IdInput.value))
        {
            DebugManager.AlertMsg("请输入用户名", true);

            return;
        }
        if (string.IsNullOrEmpty(Test_PassWordInput.value))
        {
            DebugManager.AlertMsg("密码", true);
            return;
        }
        // Registers with a fixed phone-number argument.
        LoginServerTest.Instance.RegistAccountNormal(account, pwd, "13000000000");


    }
    public void Test_OnClickClearGuestBtn(GameObject go)
    {
        //播放按钮点击音效
        PlayBtnClickSound();

        // The tip content is written into DataManager.instant, and then TipView is opened as a
        // child view with depth 1000.
        DataManager.instant.tipState = (int)TipType.Common;
        DataManager.instant.tipTitle = "清除数据" ;
        DataManager.instant.tipWord = "是否清除数据\n注意：你将无法找回你的账号";
        DataManager.instant.tipCommonText = "确定清除";
        ViewManager.instance.ShowChildView(ViewType.TipView, false, 1000f);
    }

    void OnGUI() {
       
	}


	public void OnRegister(GameObject go)
	{
		// Delegates registration to GameManager, then hides the register button.
		GameManager.instance.OnRegister ();
        Test_Register.SetActive(false);
	}
}
