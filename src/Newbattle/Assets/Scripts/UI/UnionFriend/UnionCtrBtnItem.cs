/********************************************************************
	created:	2015/8/11 14:20:37
	filename: 	UnionCtrBtnItem.cs
	purpose:	公会跟好友切换按钮
*********************************************************************/

using UnityEngine;
using System;

public class UnionCtrBtnItem : ASelectItemBase
{
    /// <summary>
    /// Only one of the two labels is visible at a time; Refresh writes the same page name into both
    /// so switching between selected and unselected never shows stale text.
    /// </summary>
    private UILabel Label_unactive;
    private UILabel Label_active;

    private GameObject choose;
    private GameObject nor;
    private GameObject RedPt;

    /// <summary>
    /// Invoked by OnClick with this item, but only when the item's page is set and differs from the
    /// page the parent is already showing.
    /// </summary>
    public Action<UnionCtrBtnItem> callBack;

    public UFPageType Page;
    /// <summary>
    /// Set through getPara; OnClick reads parent.CurShowPage, so getPara has to run before a click
    /// reaches the callback check.
    /// </summary>
    private UnionFriendControlPage parent;


    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        Label_unactive = UIUtility.GetComponent<UILabel>(Trans, "Label_unactive");
        Label_active = UIUtility.GetComponent<UILabel>(Trans, "Label_active");

        choose = UIUtility.Control("btn_active", m_gameobj);
        nor = UIUtility.Control("btn_unactive", m_gameobj);

        RedPt = UIUtility.Control("RedPt",m_gameobj);

        UIUtility.BindClickEvent(m_gameobj, OnClick, true);
    }

    /// <summary>
    /// The data is boxed to object and then unboxed to UFPageType, so T must be UFPageType itself;
    /// any other type makes the unboxing throw InvalidCastException.
    /// </summary>
    public override void Refresh<T>(T data)
    {
        base.Refresh(data);

        object obj = data;

        Page = (UFPageType)obj;

        UIUtility.Safe_NGUI<UILabel>(ref Label_unactive, getNameBuyPage(Page));
        UIUtility.Safe_NGUI<UILabel>(ref Label_active, getNameBuyPage(Page));

        UpdatePageRedPt();
    }

    public override void getPara(object args)
    {
        base.getPara(args);
        parent = args as UnionFriendControlPage;
    }

    /// <summary>
    /// Maps each page to its localized tab text; a page not listed here, such as UFPageType.None,
    /// gets an empty string.
    /// </summary>
    string getNameBuyPage(UFPageType page)
    {
        switch (page)
        {
            case UFPageType.UnionLogPage:
                return StrUtil.GetText("公会消息");
            case UFPageType.UnionListPage:
                return StrUtil.GetText("成员列表");
            case UFPageType.UnionBoxPage:
                return StrUtil.GetText("公会宝箱");
            case UFPageType.FriendListPage:
                return StrUtil.GetText("好友列表");
            case UFPageType.FriendReqPage:
                return StrUtil.GetText("好友请求");
            case UFPageType.FriendAddPage:
                return StrUtil.GetText("添加好友");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Only the union box and friend request pages have a red-dot source. Every other page hides
    /// the dot directly, without asking RedPointModel.
    /// </summary>
    public void UpdatePageRedPt()
    {
        switch (Page)
        {
            case UFPageType.UnionBoxPage:
                UnionBoxRedPt();
                break;
            case UFPageType.FriendReqPage:
                FriendtRedPt();
                break;
            default:
                RedPt.SetActive(false);
                break;
        }
    }

    void UnionCheckRedPt()
    {
        if (RedPt != null)
        {
            RedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.UnionCheck, -1));
        }
    }

    /// <summary>
    /// The dot's visibility comes from RedPointModel for the UnionBox type; nothing changes when
    /// RedPt was not found on the prefab.
    /// </summary>
    void UnionBoxRedPt()
    {
        if (RedPt != null)
        {
            RedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.UnionBox, -1));
        }
    }

    void FriendtRedPt()
    {
        if (RedPt != null)
        {
            RedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.Friend, -1));
        }
    }

    /// <summary>
    /// Clicking the tab that is already showing, or a tab whose page is None, does nothing. For
    /// example, with CurShowPage equal to FriendListPage, a click on the FriendListPage tab is
    /// ignored.
    /// </summary>
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!CanClick())
            return;

        if (obj.Equals(m_gameobj))
        {
            if (callBack != null)
            {
                if (Page != UFPageType.None && Page != parent.CurShowPage)
                {
                    callBack(this);
                }
            }
        }
    }

    /// <summary>
    /// InSelect and NoSelect swap the active and inactive button graphics, so exactly one of choose
    /// and nor is visible.
    /// </summary>
    public override void InSelect()
    {
        base.InSelect();

        choose.SetActive(true);
        nor.SetActive(false);
    }

    public override void NoSelect()
    {
        base.NoSelect();

        choose.SetActive(false);
        nor.SetActive(true);
    }
}
