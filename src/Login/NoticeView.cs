/*
 * Popup that shows a server notice. RefreshContent puts the text into the content label and then
 * re-applies the translated title. The close button closes the panel once CanClick allows.
 */
using UnityEngine;

/// <summary>
/// 服务器公告
/// </summary>
public class NoticeView : APanelBase
{
    public static NoticeView Instance
    {
        get { return Singleton<NoticeView>.Instance; }
    }

    public NoticeView()
    {
        isFilm = true;
    }

    GameObject Button_Close;
    UILabel Label_Title;
    UILabel Label_Content;

    public override void Init()
    {
        base.Init();
        Button_Close = Control("Button_Close");
        Label_Title = GetComponent<UILabel>("Label_Title");
        Label_Content = GetComponent<UILabel>("Label_Content");
        UIUtility.BindClickEvent(Button_Close, OnClick);
    }

    public void RefreshContent(string notice)
    {
        UIUtility.Safe_NGUI(ref Label_Content, notice);
        RefreshLabel();
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        // The title is fetched again through StrUtil.GetText on every RefreshLabel, so it follows
        // the current language.
        UIUtility.Safe_NGUI(ref Label_Title, StrUtil.GetText("公告"));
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
