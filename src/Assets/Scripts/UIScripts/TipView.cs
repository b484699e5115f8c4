/*
 * A tip view that copies its title, text and common label from DataManager each time it is shown
 * as a child view. Its sure button quits the application when tipState is 13, and otherwise
 * returns to the previous view.
 */
using UnityEngine;

/// <summary>
/// 通用提示:tipState 13 时退出游戏
/// </summary>
public class TipView : ViewBase
{
    public UILabel TitleLabel;
    public UILabel WordLabel;
    public UILabel CommonLabel;
    public GameObject SureBtn;

    public override ViewType viewType
    {
        get { return ViewType.TipView; }
    }

    public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true)
    {
        base.BeginShowViewAsChildView(parentView, isAddDepth);
        TitleLabel.text = DataManager.instant.tipTitle;
        WordLabel.text = DataManager.instant.tipWord;
        CommonLabel.text = DataManager.instant.tipCommonText;
    }

    public override bool BindUIEventListeners()
    {
        // If the base refuses binding, the button stays unbound and false is passed up.
        if (!base.BindUIEventListeners()) return false;
        UIEventListener.Get(SureBtn).onClick = OnClickSureBtn;
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        // Setting the handler to null undoes the assignment made in BindUIEventListeners.
        UIEventListener.Get(SureBtn).onClick = null;
    }

    void OnClickSureBtn(GameObject go)
    {
        PlayBtnClickSound();
        if (DataManager.instant.tipState == 13)
        {
            Application.Quit();
            return;
        }
        ViewManager.instance.ShowLastView();
    }
}
