/*
 * Displays a scrollable rule text with a title and a close button. RefreshContent localizes both
 * strings through StrUtil.GetText, turns escaped line breaks into real ones and scrolls back to
 * the top. Refresh sets the scroll view's own panel one depth above the outer panel so the
 * scrolled text draws on top of it. Clicks are ignored while the base class's CanClick returns
 * false.
 */
using UnityEngine;
using System;

[PanelAttribute(UIPanelName.SeasonRuleView)]
public class SeasonRuleView : APanelBase
{
    private UIPanel panel;
    private UIPanel svPanel;
    private UIScrollView scrollView;
    private GameObject Button_Close;
    private UILabel Label_Content;
    private UILabel Label_Title;
    private string unionDesc;
    private string worldDesc;


    public SeasonRuleView()
    {
        isFilm = true;
    }

    public static SeasonRuleView Instance
    {
        get { return Singleton<SeasonRuleView>.Instance; }
    }

    public override void Init()
    {
        base.Init();
        Button_Close = Control("Button_Close");
        Label_Content = GetComponent<UILabel>("Label_Content");
        Label_Title = GetComponent<UILabel>("Label_Title");
        panel = Trans.GetComponent<UIPanel>();
        svPanel = GetComponent<UIPanel>("sv");
        scrollView = svPanel.GetComponent<UIScrollView>();
        UIUtility.BindClickEvent(Button_Close, OnClick, true);
        unionDesc = Singleton<TCommonConstantHorizManager>.Instance.GetItem(111, true).value;
    }

    public override void Refresh()
    {
        base.Refresh();
        panel.depth = 25;
        svPanel.depth = 26;
    }

    public void RefreshContent(string title, string des)
    {
        // Data text can hold the two characters backslash and n; this replaces them with a real
        // newline before localization.
        des = des.Replace("\\n", "\n");

        UIUtility.Safe_NGUI(ref Label_Title, StrUtil.GetText(title));
        UIUtility.Safe_NGUI(ref Label_Content, StrUtil.GetText(des));
        // Without this reset, new content would open at the scroll offset left by the previous
        // text.
        scrollView.ResetPosition();
    }


    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        if (obj.Equals(Button_Close))
        {
            CloseUI();
        }
    }
}
