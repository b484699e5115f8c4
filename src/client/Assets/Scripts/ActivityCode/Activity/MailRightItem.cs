/*
 * Shows the selected mail in the right-hand pane: title, content, an attachment grid and a live
 * expiry countdown, with delete and receive buttons. MailListItem calls Refresh with the clicked
 * MailItemInfo and calls Update every frame while the pane is active. Both buttons send a request
 * for this mail's OnlyId and, on success, have LogView reload the mail tab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 详细邮件信息
/// </summary>
public class MailRightItem : AItemBase
{
    private UILabel Label_Content;
    private UILabel Label_Title;
    private UILabel Label_LeftTime;
    private UILabel lb_delete;
    private UILabel lb_get;

    private GameObject Button_Delete;
    private GameObject Button_Receive;

    private UIActiveObj ActObj_HasItems;
    private UIGridGroup<PropItem> Grid_Prop;
    
    /// <summary>
    /// Public so MailListItem can switch the pane's state; taken from the pane's root object.
    /// </summary>
    public UIState State_Self;

    private MailItemInfo _info;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_Content = UIUtility.GetComponent<UILabel>(Trans, "Label_Content");
        Label_Title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
        Label_LeftTime = UIUtility.GetComponent<UILabel>(Trans, "Label_LeftTime");
        ActObj_HasItems = UIUtility.GetComponent<UIActiveObj>(Trans, "ActObj_HasItems");
        State_Self = obj.GetComponent<UIState>();
        // Buttons are bound here in setObj, which is why AddEventListener has nothing to add.
        Button_Delete = UIUtility.BindClickEvent(Trans, "Button_Delete", OnClick);
        Button_Receive = UIUtility.BindClickEvent(Trans, "Button_Receive", OnClick);

        Grid_Prop = new UIGridGroup<PropItem>();
        Grid_Prop.setObj(UIUtility.Control("Grid_Prop", m_gameobj));

        lb_delete = UIUtility.GetComponent<UILabel>(Button_Delete.transform, "Label");
        lb_get = UIUtility.GetComponent<UILabel>(Button_Receive.transform, "Label");

    }

    public override void AddEventListener()
    {
    }


    public override void RemoveEventListener()
    {
        
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        _info = data as MailItemInfo;

        if (_info == null)
        {
            return;
        }
        UIUtility.Safe_NGUI(ref Label_Title, StrUtil.GetText(_info.Title));
        // Literal two-character \n sequences in the content become real newlines before
        // localization, so a\nb shows on two lines.
        string str = _info.Content.Replace("\\n", "\n");
        UIUtility.Safe_NGUI(ref Label_Content, StrUtil.GetText(str));
        // Type 2 marks a mail that carries items, so only then is the attachment area shown.
        ActObj_HasItems.value = _info.Type == 2;//带物品的邮件
        
		if (_info.Type == 2)//带物品的邮件
        {
            // The accessory string is parsed by StringToLis with 3 into lists of ints; each
            // PropItem shows only a list of exactly three values.
            Grid_Prop.DefaultRefresh(StringUtils.StringToLis(_info.DataMsg.accessory, 3), 0);
        }
        else
        {
            // Other types pass an empty list, so the grid gets no entries.
            Grid_Prop.DefaultRefresh(new List<List<int>>(), 0);
        }
        RefreshLabel();
    }
    public override void Update()
    {
        base.Update();
		// Before the first Refresh there is no mail, so nothing is drawn.
		if (_info==null)
		{
			return;
		}
        // Redrawn every frame so the remaining time keeps counting down toward expiretime.
        UIUtility.Safe_NGUI(ref Label_LeftTime, StrUtil.GetText("剩余时间") + string.Format(":  {0}", TimeUtility.EndTimeToDHMS(_info.DataMsg.expiretime)));
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Delete and receive both act on the mail last passed to Refresh and reload the mail tab
        // only on success.
        if (obj.Equals(Button_Delete))
        {
            Singleton<NetMsgControl>.Instance.RequestDeleteMail(_info.OnlyId, () =>
            {
                LogView.Instance.RefrehLog();
            }, null, true);
        }
        else if (obj.Equals(Button_Receive))
        {
            Singleton<NetMsgControl>.Instance.RequestReceiveMailItems(_info.OnlyId,()=>
            {
                LogView.Instance.RefrehLog();
            }, null, true);
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref lb_delete, StrUtil.GetText("删除"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_get, StrUtil.GetText("领取"));
    }
}
