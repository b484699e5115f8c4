/*
 * Language picker popup. Init binds the close button and one button per language, found by the
 * name "Button_" plus the enum name. Picking a language passes it to UtilsTools, stores it on
 * UserModel and calls RefreshLabel on every open panel, so their texts switch at once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 语言选择
/// </summary>
public class LanguageView : APanelBase
{
    public static LanguageView Instance { get { return Singleton<LanguageView>.Instance; } }

    Dictionary<GameObject, LanguageType> buttons = new Dictionary<GameObject, LanguageType>();

    public LanguageView()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);
        foreach (LanguageType type in new[] { LanguageType.china, LanguageType.english, LanguageType.zhtw, LanguageType.japan })
        {
            buttons[UIUtility.BindClickEvent(Trans, "Button_" + type, OnClick)] = type;
        }
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick()) return;
        LanguageType type;
        if (buttons.TryGetValue(obj, out type))
        {
            Singleton<UtilsTools>.Instance.SetLanguageData(type);
            Singleton<UserModel>.Instance.CurLanguage = type;
            foreach (APanelBase panel in Singleton<UIMgr>.Instance.m_openUIbaseList)
            {
                panel.RefreshLabel();
            }
        }
        // Every click that passes CanClick reaches this line, so both a language choice and the
        // close button close the panel.
        CloseUI();
    }
}
