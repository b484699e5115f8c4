/*
 * Drives the settings tab: it toggles music and sound muting on SoundsManager, opens the help,
 * terms and privacy URLs, logs out, redeems a gift code and opens the language picker. setObj
 * binds each button to OnClick and keeps the returned objects, and OnClick compares the clicked
 * object with them to pick an action. Refresh redraws both toggle sprites from the current mute
 * flags, shows the center and right groups, and relabels. The language label text comes from the
 * current language setting rather than the text table.
 */
using UnityEngine;

public class PersonSetting : AItemBase
{
	GameObject Music_Open;
	UISprite Music_OpenSpr;
	GameObject Sound_Open;
	UISprite Sound_OpenSpr;
	GameObject HelpBtn;
	GameObject ConditionBtn;
	GameObject SecertyBtn;
	GameObject GetBtn;
	GameObject QuitBtn;
    GameObject LanguageBtn;


    /// <summary>
    /// Gift-code input, limited to one line in setObj and emptied after a redeem request's callback
    /// and on CloseUI.
    /// </summary>
    UIInput YourCode;

    GameObject center;
	GameObject right;
    UILabel lb_voice;
    UILabel lb_about;
    UILabel lb_conversion;  
    UILabel lb_music;       
    UILabel lb_sound;       
    UILabel lb_language;    
    UILabel lb_help;        
    UILabel lb_server;      
    UILabel lb_privacy;     
    UILabel lb_btnconver;   
    UILabel lb_exit;       
    UILabel ti_language;
    UILabel lb_input;       

    bool isCanShow;
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Music_Open = UIUtility.BindClickEvent(Trans, "Music_Open", OnClick, false);
        Sound_Open = UIUtility.BindClickEvent(Trans, "Sound_Open", OnClick, false);
        HelpBtn = UIUtility.BindClickEvent(Trans, "Help", OnClick);
        ConditionBtn = UIUtility.BindClickEvent(Trans, "Condition", OnClick);
        SecertyBtn = UIUtility.BindClickEvent(Trans, "Scerty", OnClick);
        GetBtn = UIUtility.BindClickEvent(Trans, "GetBtn", OnClick);
        QuitBtn = UIUtility.BindClickEvent(Trans, "QuitBtn", OnClick);
        LanguageBtn = UIUtility.BindClickEvent(Trans, "Button_Language", OnClick);

        YourCode = UIUtility.GetComponent<UIInput>(Trans, "InputValue");
        Music_OpenSpr = UIUtility.GetComponent<UISprite>(Trans, "Music_OpenSpr");
        Sound_OpenSpr = UIUtility.GetComponent<UISprite>(Trans, "Sound_OpenSpr");
        center = UIUtility.Control("Center", m_gameobj);
		right = UIUtility.Control ("Right", m_gameobj);
        YourCode.label.maxLineCount = 1;

        lb_voice = UIUtility.GetComponent<UILabel>(Trans, "lb_voice");
        lb_about = UIUtility.GetComponent<UILabel>(Trans, "lb_about");
        lb_conversion = UIUtility.GetComponent<UILabel>(Trans, "lb_conversion");
        lb_music = UIUtility.GetComponent<UILabel>(Trans, "music");
        lb_sound = UIUtility.GetComponent<UILabel>(Trans, "sound");
        ti_language = UIUtility.GetComponent<UILabel>(Trans, "title_language");
        lb_language = UIUtility.GetComponent<UILabel>(LanguageBtn.transform, "Label");
        lb_help = UIUtility.GetComponent<UILabel>(HelpBtn.transform, "Label");
        lb_server = UIUtility.GetComponent<UILabel>(ConditionBtn.transform, "Label");
        lb_privacy = UIUtility.GetComponent<UILabel>(SecertyBtn.transform, "Label");
        lb_btnconver = UIUtility.GetComponent<UILabel>(GetBtn.transform, "Label");
        lb_exit = UIUtility.GetComponent<UILabel>(QuitBtn.transform, "Label");
        lb_input = UIUtility.GetComponent<UILabel>(YourCode.transform, "Label");
    }

    public override void Refresh()
    {
        base.Refresh();
        // A muted channel shows the "Off" sprite and an unmuted one the "On" sprite.
        Music_OpenSpr.spriteName = SoundsManager.instance.isMuteMusic ? "Config_Off_Btn" : "Config_On_Btn";
        Sound_OpenSpr.spriteName = SoundsManager.instance.isMuteSound ? "Config_Off_Btn" : "Config_On_Btn";
        center.SetActive(true);
		right.SetActive (true);
        RefreshLabel();
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (obj.Equals(Music_Open))
        {
            // The flag is flipped first and Refresh then redraws the toggle sprite from the new
            // value.
            SoundsManager.instance.isMuteMusic = !SoundsManager.instance.isMuteMusic;
            Refresh();
        }
        else if (obj.Equals(Sound_Open))
        {
            SoundsManager.instance.isMuteSound = !SoundsManager.instance.isMuteSound;
            Refresh();
        }
        else if (obj.Equals(HelpBtn))
        {
            // The URL opened is the value of constant entry 37; the terms and privacy buttons use
            // entries 35 and 36.
            Application.OpenURL(Singleton<TCommonConstantHorizManager>.Instance.GetItem(37).value);
        }
        else if (obj.Equals(ConditionBtn))
        {
            Application.OpenURL(Singleton<TCommonConstantHorizManager>.Instance.GetItem(35).value);
        }
        else if (obj.Equals(SecertyBtn))
        {
            Application.OpenURL(Singleton<TCommonConstantHorizManager>.Instance.GetItem(36).value);
        }
        else if (obj.Equals(QuitBtn))
        {
            // The logout steps run in this order: stop, clear stored user data, cancel the WeChat
            // authorization, then show the connect screen.
            GameManager.instance.StopValue();
            Singleton<UtilsTools>.Instance.ClearUserData();
            ShareSdkConnector.Instance.CancelWeChatAuthorize();
            GameManager.instance.ShowGameConnect();
        }
        else if (obj.Equals(GetBtn))
        {
            // An empty code only raises an alert and sends no request.
            if (string.IsNullOrEmpty(YourCode.value))
            {
                DebugManager.AlertMsg("请输入兑换码");
                return;
            }
            // The input is cleared inside the callback passed to RequestCDKCard, not right after
            // the request is sent.
            Singleton<NetMsgControl>.Instance.RequestCDKCard(YourCode.value, () =>
            {
                YourCode.value = string.Empty;
            });
        }
        else if (obj.Equals(LanguageBtn))
        {
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LanguageView, null, null, true, false);
        }
    }
    public override void CloseUI()
    {
        base.CloseUI();
        // Closing the view also discards any code typed but not sent.
        YourCode.value = string.Empty;
    }
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref lb_voice, StrUtil.GetText("声音"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_about, StrUtil.GetText("关于"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_conversion, StrUtil.GetText("兑换礼品"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_music, StrUtil.GetText("音乐"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_sound, StrUtil.GetText("音效"));
        UIUtility.Safe_NGUI<UILabel>(ref ti_language, StrUtil.GetText("语言"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_help, StrUtil.GetText("帮助与支持"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_server, StrUtil.GetText("服务条款"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_privacy, StrUtil.GetText("隐私政策"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_btnconver, StrUtil.GetText("兑换"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_exit, StrUtil.GetText("退出登陆"));
        // The input's placeholder text is localized along with the labels.
        YourCode.defaultText = StrUtil.GetText("请输入礼品兑换码");
        LanguageType type = Singleton<UserModel>.Instance.CurLanguage;
        // The button shows the display name of the player's current language.
        UIUtility.Safe_NGUI<UILabel>(ref lb_language, GameConst.GetLanguageName(type));
    }
}
