/*
 * Shows one guard's name, description, level and icon. RefreshPanel fills the labels from a skin,
 * and the ElementDataInfo overload first looks up the skin that unit uses. OpenFromUI(false) marks
 * the panel as opened from the scene and takes control away from the current mode. OnDisable gives
 * control back only in that case, so each scene opening must go through OpenFromUI(false).
 */
using UnityEngine;

/// <summary>
/// 守卫图鉴
/// </summary>
public class HandbookView : APanelBase
{
    GameObject Button_Close;
    UILabel Label_Name;
    UILabel Label_Level;
    UILabel Label_Desc;
    UISprite Sprite_Icon;
    bool fromScene;

    public static HandbookView Instance { get { return Singleton<HandbookView>.Instance; } }

    public HandbookView()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        Button_Close = Control("Button_Close");
        Label_Name = GetComponent<UILabel>("Label_Name");
        Label_Level = GetComponent<UILabel>("Label_Level");
        Label_Desc = GetComponent<UILabel>("Label_Desc");
        Sprite_Icon = GetComponent<UISprite>("Sprite_Icon");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);
    }

    public void RefreshPanel(TElement ele, TSkin skin, int lv, bool isSpecial = false)
    {
        if (skin == null)
        {
            // A null skin falls back to the default skin for the element's action type and level.
            skin = Singleton<TSkinManager>.Instance.getDefaultSkin(ele.actionType, lv);
        }
        UIUtility.Safe_NGUI(ref Label_Name, StrUtil.GetText(skin.elementName));
        UIUtility.Safe_NGUI(ref Label_Desc, StrUtil.GetText(skin.desc));
        UIUtility.Safe_NGUI(ref Label_Level, lv);
        // The sprite name joins action type and skin ID, e.g. action type 3 with skin 12 gives
        // upgrade_3_12.
        UIUtility.Safe_NGUI(ref Sprite_Icon, string.Format("upgrade_{0}_{1}", ele.actionType, skin.ID));
    }

    public void RefreshPanel(ElementDataInfo info, int type, bool isSpecial)
    {
        RefreshPanel(info.Table, Singleton<TSkinManager>.Instance.GetItem(info.UseSkin), info.Level, isSpecial);
    }

    public void OpenFromUI(bool fromUI = true)
    {
        fromScene = !fromUI;
        if (fromScene)
        {
            ModeManager.instant.currentMode.canControl = false;
        }
    }

    public override void OnDisable()
    {
        base.OnDisable();
        if (fromScene)
        {
            // The flag is reset so the next opening counts as from UI unless OpenFromUI(false) is
            // called again.
            fromScene = false;
            ModeManager.instant.currentMode.canControl = true;
        }
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (CanClick() && obj.Equals(Button_Close))
        {
            CloseUI();
        }
    }
}
