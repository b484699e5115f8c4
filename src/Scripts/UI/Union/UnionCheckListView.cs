/*
 * Shows the guild's pending join requests: UnionCheckListView takes the list from
 * UnionModel.GetCheckList, feeds it to a loop group of UnionCheckListItem rows and shows a "none"
 * placeholder when the list is null or empty. Each row displays one applicant and sends an accept
 * or reject decision for that applicant's id; when the request callback runs,
 * UnionModel.UnionCheckCallBack receives the same id.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnionCheckListItem : LoopItemBase
{
    UITexture head;
    UISprite rank_icon;
    GameObject btn_reject;
    GameObject btn_agree;
    UILabel Label_name;
    UILabel cap_num;
    UILabel lb_reject;
    UILabel lb_agree;

    public GuildRoleInfo itemInfo;

    public UnionCheckListItem()
    {

    }
    #region 初始化
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        head = UIUtility.GetComponent<UITexture>(Trans, "head");
        rank_icon = UIUtility.GetComponent<UISprite>(Trans, "medal_icon");
        Label_name = UIUtility.GetComponent<UILabel>(Trans, "Label_name");
        cap_num = UIUtility.GetComponent<UILabel>(Trans, "cap_num");
        btn_reject = UIUtility.Control("btn_reject", m_gameobj);
        btn_agree = UIUtility.Control("btn_agree", m_gameobj);
        lb_reject = UIUtility.GetComponent<UILabel>(btn_reject.transform, "Label_reject");
        lb_agree = UIUtility.GetComponent<UILabel>(btn_agree.transform, "Label_agree");
        // Both buttons share one handler; OnClick tells them apart by comparing the clicked
        // object.
        UIUtility.BindClickEvent(btn_reject, OnClick);
        UIUtility.BindClickEvent(btn_agree, OnClick);
    }
    #endregion
    #region 刷新
    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);

        itemInfo =data as GuildRoleInfo;

        UIUtility.Safe_NGUI(ref Label_name, itemInfo.name);
        UIUtility.Safe_NGUI(ref cap_num, itemInfo.cup);

        Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, itemInfo.pic, itemInfo.id);

        // Button captions are set here as well as through RefreshLabel, so they are filled
        // whenever a row receives data.
        RefreshLabel();
    }
    #endregion
    #region 点击方法
    void OnReject()
    {
        // Decision code 0 rejects and 1 (in OnAgree) accepts; the callback reads itemInfo when it
        // runs, not when the request was sent.
        Singleton<NetMsgControl>.Instance.RequestGuildCheck(itemInfo.id, 0, () =>
            {
                Singleton<UnionModel>.Instance.UnionCheckCallBack(itemInfo.id);
            });
    }
    void OnAgree()
    {
        Singleton<NetMsgControl>.Instance.RequestGuildCheck(itemInfo.id, 1, () =>
            {
                Singleton<UnionModel>.Instance.UnionCheckCallBack(itemInfo.id);
            });
    }
    #endregion
    #region 相应事件
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;

        if(obj.Equals(btn_reject))
        {
            //拒绝
            OnReject();
        }
        else if(obj.Equals(btn_agree))
        {
            OnAgree();
        }
    }
    #endregion
    #region 翻译
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_reject, StrUtil.GetText("拒绝"));
        UIUtility.Safe_NGUI(ref lb_agree, StrUtil.GetText("同意"));
    }
    #endregion
}

public class UnionCheckListView : APanelBase
{
    #region 参数
    UIPanel panel;
    UILabel Label_Title;
    GameObject Button_Close;
    UIPanel scrollPanel;
    GameObject none;
    UILabel lb_title;
    UILabel lb_none;

    private UILoopGroup<UnionCheckListItem, int> itemGroup;
    private List<GuildRoleInfo> itemData;
    #endregion
    #region 公式参数
	/// <summary>
	/// Static access to the shared Singleton instance, so other code can reach the view without
	/// holding a reference.
	/// </summary>
	public static UnionCheckListView Instance
	{
		get{ return Singleton<UnionCheckListView>.Instance; }
	}
	#endregion
    public UnionCheckListView() : base()
	{
        isFilm = true;
	}

    #region 初始化
    public override void Init()
    {
        base.Init();
        Button_Close = Control("Button_Close");
        none = Control("none");

        // panel is the UIPanel on the view's root, scrollPanel the one under "sv"; Refresh sets
        // both depths.
        panel = Trans.GetComponent<UIPanel>();
        scrollPanel = GetComponent<UIPanel>("sv");
        // Label_Title and lb_title look up the same label; only lb_title receives text, in
        // RefreshLabel.
        Label_Title = GetComponent<UILabel>("Label_Title");
        lb_title = GetComponent<UILabel>("Label_Title");
        lb_none = UIUtility.GetComponent<UILabel>(none.transform, "Label");
        
        itemGroup = new UILoopGroup<UnionCheckListItem, int>();
        itemGroup.setObj(Control("grid"));

        Control("item").SetActive(false);

        UIUtility.BindClickEvent(Button_Close, OnClick);
    }
    #endregion
    #region 显示
    public override void Refresh()
    {
        base.Refresh();
        
        // The scroll panel is one depth above the root panel, so the list draws over the frame.
        panel.depth = 25;
        scrollPanel.depth = 26;

        RefreshContent();
        RefreshLabel();
    }
    public void RefreshContent()
    {
        itemData = Singleton<UnionModel>.Instance.GetCheckList();
        itemGroup.DefaultRefresh(itemData);

        // The placeholder appears whenever RefreshContent gets a null list or 0 entries and hides
        // otherwise.
        none.SetActive(itemData == null || itemData.Count == 0);
    }
    #endregion
    #region 相应事件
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
    #endregion

    #region 翻译
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_title, StrUtil.GetText("入会审核"));
        UIUtility.Safe_NGUI(ref lb_none, StrUtil.GetText("空空如也~"));
    }
    #endregion
}
