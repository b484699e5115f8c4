/*
 * Shows a shared confirmation dialog in one of two modes. In text mode it shows a message with yes
 * and no buttons. In input mode it takes a single-line name and charges a currency. The caller
 * shows the panel and then calls one of the RefreshContent overloads to set the mode, texts and
 * callbacks. Button clicks validate the input and then invoke those callbacks. OnDisable clears
 * every callback when the panel is hidden, so a later caller never fires an earlier caller's
 * actions.
 */
using UnityEngine;
using System;

public class UnionTipsView : APanelBase
{
    GameObject textState = null;
    GameObject inputState = null;
    GameObject Button_Sure = null;
    GameObject Button_Close = null;
    GameObject Button_Ok = null;
    GameObject Button_Cancel = null;

    UISprite need_icon = null;
    UILabel Label_Content = null;
    UILabel need_num = null;
    UILabel Label_Title = null;
    UILabel Label_tips = null;
    UIInput input = null;
    UITable labelTable = null;
    UITable inputTable = null;

    UILabel lb_input = null;
    UILabel lb_yes = null;
    UILabel lb_no = null;

    /// <summary>
    /// Yes and no callbacks for text mode. Each runs at most once and is then cleared.
    /// </summary>
    Action SureCallBack = null;
    Action CancelCallBack = null;
    /// <summary>
    /// Runs with the entered text after it passes validation. The dialog does not close itself; the
    /// callback is expected to do so.
    /// </summary>
    Action<string> InputCallBack = null;

    GoodsType curType = 0;

    /// <summary>
    /// Cost that OnInputCallBack checks against the player's stock of curType.
    /// </summary>
    int needNum = 0;
    string defmsg = null;

    /// <summary>
    /// Input length after the previous edit, used to run the width check only when the length
    /// changes.
    /// </summary>
    int inputCount = 0;
    public UnionTipsView()
    {
        isFilm = true;
    }

    static public UnionTipsView Instance
    {
        get
        {
            return Singleton<UnionTipsView>.Instance;
        }
    }

    public override void Init()
    {
        base.Init();

        textState = Control("label_mode");
        inputState = Control("input_mode");
        Button_Sure = Control("Button_Sure");
        Button_Close = Control("Button_Close");
        Button_Ok = Control("Button_Ok");
        Button_Cancel = Control("Button_Cancel");
        need_icon = UIUtility.GetComponent<UISprite>(inputState.transform, "need_icon");
        need_num = UIUtility.GetComponent<UILabel>(inputState.transform, "need_num");
        Label_Content = UIUtility.GetComponent<UILabel>(textState.transform, "Label_Content");
        labelTable = UIUtility.GetComponent<UITable>(textState.transform, "Table_Content");
        inputTable = UIUtility.GetComponent<UITable>(inputState.transform, "table");
        Label_Title = this.GetComponent<UILabel>("Label_Title");
        Label_tips = this.GetComponent<UILabel>("Label_tips");
        input = UIUtility.GetComponent<UIInput>(inputState.transform, "input");
        lb_yes = UIUtility.GetComponent<UILabel>(Button_Ok.transform, "Label");
        lb_no = UIUtility.GetComponent<UILabel>(Button_Cancel.transform, "Label");
        UIUtility.BindClickEvent(Button_Sure, OnClick);
        UIUtility.BindClickEvent(Button_Close, OnClick);
        UIUtility.BindClickEvent(Button_Ok, OnClick);
        UIUtility.BindClickEvent(Button_Cancel, OnClick);

        input.label.maxLineCount = 1;
        // Newlines and spaces are removed. If the length changed and the label is now wider than
        // its overflow width, the last character is dropped. For example, a 6th character that
        // widens the label past the limit is trimmed, leaving 5.
        EventDelegate.Add(input.onChange, delegate ()
        {
            input.value = input.value.Replace("\n", string.Empty);
            input.value = input.value.Replace(" ", string.Empty);
            if (input.value.Length > 0)
            {
                if (inputCount != input.value.Length)
                {
                    if (BadWordFitler.GetLabelWidth(input.label) > input.label.overflowWidth)
                    {
                        input.value = input.value.Substring(0, input.value.Length - 1);
                    }
                }
            }
            inputCount = input.value.Length;
        });

        lb_input = UIUtility.GetComponent<UILabel>(input.transform, "Label_input");
    }

    public override void Refresh()
    {
        base.Refresh();
        RefreshLabel();
    }

    /// <summary>
    /// 填写类型
    /// </summary>
    public void RefreshContent(UnionTipType type, int inputCount, string title, object desc, string def, int args, GoodsType goodType, Action<string> sureCall = null, Action cancelCall = null)
    {
        if (type == UnionTipType.Input)
        {
            showInput(args, desc, goodType);
        }
        input.value = string.Empty;
        defmsg = def;
        curType = goodType;
        InputCallBack = sureCall;
        CancelCallBack = cancelCall;

        SetComm(type, title);
    }
    /// <summary>
    /// 提示类型
    /// </summary>
    /// <param name="type"></param>
    /// <param name="title"></param>
    /// <param name="text"></param>
    /// <param name="sureCall"></param>
    /// <param name="cancelCall"></param>
    public void RefreshContent(UnionTipType type, string title, object text, Action sureCall = null, Action cancelCall = null)
    {
        if (type == UnionTipType.Text)
        {
            showText(text);
        }
        SureCallBack = sureCall;
        CancelCallBack = cancelCall;

        SetComm(type, title);
    }

    /// <summary>
    /// Sets the title and shows only the container that matches the mode.
    /// </summary>
    void SetComm(UnionTipType type, string title)
    {
        UIUtility.Safe_NGUI<UILabel>(ref Label_Title, title);
        textState.SetActive(type == UnionTipType.Text);
        inputState.SetActive(type == UnionTipType.Input);
    }

    void showText(object text)
    {
        UIUtility.Safe_NGUI<UILabel>(ref Label_Content, text);
        labelTable.Reposition();
    }

    void showInput(int need, object desc, GoodsType goodType)
    {
        needNum = need;
        UIUtility.Safe_NGUI<UILabel>(ref need_num, need);
        UIUtility.Safe_NGUI<UILabel>(ref Label_tips, desc);
        UIUtility.Safe_NGUI<UISprite>(ref need_icon, GameConst.Currency.getIconNameByType(goodType));
        inputTable.Reposition();
    }

    /// <summary>
    /// Checks run in order: empty input, then cost, then filtered words. The first that fails shows
    /// an alert and stops, so the callback gets only non-empty, affordable text without filtered
    /// words.
    /// </summary>
    void OnInputCallBack()
    {
        if (string.IsNullOrEmpty(input.value))
        {
            DebugManager.AlertMsg(defmsg);
            return;
        }
        if (Singleton<UserModel>.Instance.GetResourceNum(curType) < needNum)
        {
            Debug.Log(Singleton<UserModel>.Instance.GetResourceNum(curType));
            DebugManager.AlertMsg("货币不足");
            return;
        }

        if (BadWordFitler.Inst.Match(input.value))
        {
            DebugManager.AlertMsg("包含敏感字段");
            return;
        }
        if (InputCallBack != null)
        {
            InputCallBack(input.value);
        }
    }
    /// <summary>
    /// The callback is cleared before closing, so a second click cannot run it again.
    /// </summary>
    void OnSureCallBack()
    {
        if (SureCallBack != null)
        {
            SureCallBack();
            SureCallBack = null;
        }
        CloseUI();
    }
    void OnCancelCallBack()
    {
        if (CancelCallBack != null)
        {
            CancelCallBack();
            CancelCallBack = null;
        }
        CloseUI();
    }

    #region EVENT
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        else if (obj.Equals(Button_Sure))
        {
            OnInputCallBack();
        }
        else if (obj.Equals(Button_Ok))
        {
            OnSureCallBack();
        }
        else if (obj.Equals(Button_Cancel))
        {
            OnCancelCallBack();
        }
        else if (obj.Equals(Button_Close))
        {
            // Closing with the X button runs no callback.
            CloseUI();
        }
    }
    #endregion
    /// <summary>
    /// Dropping all callbacks on hide keeps a handler from a previous use from firing when the
    /// dialog is reused.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        CancelCallBack = null;
        SureCallBack = null;
        InputCallBack = null;
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        input.defaultText = StrUtil.GetText("输入公会名称");
        UIUtility.Safe_NGUI<UILabel>(ref lb_yes, StrUtil.GetText("是"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_no, StrUtil.GetText("否"));
    }
}
