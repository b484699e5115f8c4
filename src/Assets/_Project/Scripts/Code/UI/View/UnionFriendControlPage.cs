/*
 * Hosts a row of tab buttons and the union and friend pages they switch between, all placed under
 * the right container. RefreshContent stores the tab list and selects a tab. Each tab click lazily
 * takes its page from PreLoadMgr, sends the matching server request, and on reply refreshes the
 * page with succeedCall, which leaves only that page active and selects its button. Only active
 * pages get Update and RefreshCurOpenPage. Destroy returns every created page to PreLoadMgr, so
 * the next click creates it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnionFriendControlPage : AItemBase
{
    GameObject parent;
    UISelectGridGroup<UnionCtrBtnItem> btnGroup;
    /// <summary>
    /// Tab pages in the order given to RefreshContent. The button group is rebuilt from this list
    /// on every RefreshPage.
    /// </summary>
    List<UFPageType> btnData;

    public UnionLogPage logPage;
    public UnionMemberListPage memberListPage;
    public UnionBoxPage boxPage;
    public FriendListPage friendListPage;
    public FriendRequestPage friendReqPage;
    public FriendAddPage friendAddPage;

    /// <summary>
    /// The last clicked tab. succeedCall reads it when the server reply arrives, not at the time of
    /// the click.
    /// </summary>
    UnionCtrBtnItem curBtnItem;

    /// <summary>
    /// The page currently shown. It changes only in succeedCall, so it still names the old page
    /// while a request is pending.
    /// </summary>
    public UFPageType CurShowPage = UFPageType.None;

    public bool IsOpen
    {
        // activeInHierarchy is false when this object or any of its parents is inactive.
        get { return m_gameobj != null && m_gameobj.activeInHierarchy; }
    }
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        parent = UIUtility.Control("right", m_gameobj);

        btnGroup = new UISelectGridGroup<UnionCtrBtnItem>();
        btnGroup.setObj(UIUtility.Control("grid", m_gameobj),
             SortUtility.SortByNameUp);
    }

    public void RefreshContent(List<UFPageType> pages, Action callBack)
    {
       btnData = pages;
        // Passing UFPageType.None here picks a starting tab; RefreshPage decides which index that
        // becomes.
        RefreshPage(UFPageType.None);
        if(callBack != null)
        {
            callBack();
            callBack = null;
        }
    }

    public void RefreshPage(UFPageType page)
    {
        // Rebuilds the buttons from btnData and points each button's callBack at
        // OnItemButtonClick.
        btnGroup.DefaultRefresh(btnData, (UnionCtrBtnItem item, UFPageType info) =>
        {
            item.callBack = OnItemButtonClick;
        });
        btnGroup.sendPara(this);
        int index = 0;
        // When page compares at least 0, the index is looked up by Page, so that page must be
        // among btnData. Otherwise index stays 0 and the first sorted button is chosen.
        if(page >= 0)
        {
            index = btnGroup.CurList.FindIndex(t => t.Page == page);
        }
        // Selecting a tab goes through the same path as a click, so it also sends that tab's
        // server request.
        OnItemButtonClick(btnGroup.CurList[index]);
    }

    /// <summary>
    /// Refreshes only the pages that are currently active, each with a null callback, so selection
    /// and scroll position stay as they are. needNet matters only for the member list: when it is
    /// true, guild info is fetched again through RefreshPage2 before the list is redrawn.
    /// </summary>
    public void RefreshCurOpenPage(bool needNet=false)
    {
        if(logPage != null && logPage.IsActive)
        {
            logPage.RefreshContent(null);
        }
        if(memberListPage != null && memberListPage.IsActive)
        {
            if(needNet)
            {
                RefreshPage2(null);
            }
            else
            {
                memberListPage.RefreshContent(null);
            }
        }
        if(boxPage != null && boxPage.IsActive)
        {
            boxPage.RefreshContent(null);
        }
        if(friendListPage != null && friendListPage.IsActive)
        {
            friendListPage.RefreshContent(null);
        }
        if(friendReqPage != null && friendReqPage.IsActive)
        {
            friendReqPage.RefreshContent(null);
        }
        if(friendAddPage != null && friendAddPage.IsActive)
        {
            friendAddPage.RefreshContent(null);
        }
    }

    public void OnItemButtonClick(UnionCtrBtnItem item)
    {
        curBtnItem = item;
        // Each case passes succeedCall, so the tab switch completes only after that page's request
        // returns. A Page outside these six cases does nothing.
        switch(item.Page)
        {
            case UFPageType.UnionLogPage:
                RefreshPage1(succeedCall);
                break;
            case UFPageType.UnionListPage:
                RefreshPage2(succeedCall);
                break;
            case UFPageType.UnionBoxPage:
                RefreshPage3(succeedCall);
                break;
            case UFPageType.FriendListPage:
                RefreshPage4(succeedCall);
                break;
            case UFPageType.FriendReqPage:
                RefreshPage5(succeedCall);
                break;
            case UFPageType.FriendAddPage:
                RefreshPage6(succeedCall);
                break;
        }
    }

    public void RefreshButtonRedPt()
    {
        // Every tab button updates its own red point. The log page also checks the union red point
        // when it is the active page.
        foreach (var item in btnGroup.CurList)
        {
            item.UpdatePageRedPt();
        }
        if(logPage != null && logPage.IsActive)
        {
            logPage.CheckUnionRedPt();
        }
       
    }

    /// <summary>
    /// Deactivates the other pages and activates the chosen one, then records it as shown and
    /// selects its button. If two tabs are clicked quickly, both replies use the latest curBtnItem,
    /// so the tab clicked last ends up shown.
    /// </summary>
    void succeedCall()
    {
        CloseOtherUI(curBtnItem.Page);
        CurShowPage = curBtnItem.Page;
        btnGroup.setSelectItem(curBtnItem);
        curBtnItem.Refresh(curBtnItem.Page);
    }
    public void CloseOtherUI(UFPageType pageType)
    {
        // Each created page is active only when it matches pageType. A page that has not been
        // created yet is skipped.
        if (logPage != null) logPage.IsActive = pageType == UFPageType.UnionLogPage;
        if (memberListPage != null) memberListPage.IsActive = pageType == UFPageType.UnionListPage;
        if (boxPage != null) boxPage.IsActive = pageType == UFPageType.UnionBoxPage;
        if (friendListPage != null) friendListPage.IsActive = pageType == UFPageType.FriendListPage;
        if (friendReqPage != null) friendReqPage.IsActive = pageType == UFPageType.FriendReqPage;
        if (friendAddPage != null) friendAddPage.IsActive = pageType == UFPageType.FriendAddPage;
    }

    void RefreshPage1(Action callBack)
    {
        // On the first visit, the page is taken from PreLoadMgr under the right container and kept
        // hidden until succeedCall activates it.
        if (logPage == null)
        {
            logPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<UnionLogPage>(parent.transform, "Union_LogPage");
            logPage.IsActive = false;
        }
        // The log page and the member list page both fetch guild info for MyUnionID before
        // drawing.
        Singleton<NetMsgControl>.Instance.RequestGuildInfo(Singleton<UnionModel>.Instance.MyUnionID, () =>
        {
            logPage.RefreshContent(callBack);
        });
    }

    void RefreshPage2(Action callBack)
    {
        if (memberListPage == null)
        {
            memberListPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<UnionMemberListPage>(parent.transform, "Union_ListPage");
            memberListPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestGuildInfo(Singleton<UnionModel>.Instance.MyUnionID, 
            delegate
        {
            memberListPage.RefreshContent(callBack);
        });
    }

    void RefreshPage3(Action callBack)
    {
        if (boxPage == null)
        {
            boxPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<UnionBoxPage>(parent.transform, "Union_BoxPage");
            boxPage.IsActive = false;
        }
        // Box info is fetched before the box page is drawn.
        Singleton<NetMsgControl>.Instance.RequestGuildBoxInfo(() =>
        {
            boxPage.RefreshContent(callBack);
        });
    }

    void RefreshPage4(Action callBack)
    {
        if (friendListPage == null)
        {
            friendListPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<FriendListPage>(parent.transform, "Friend_ListPage");
            friendListPage.IsActive = false;
        }
        // The friend pages follow the same pattern: the list, request list and recommendation
        // requests each complete before their page draws.
        Singleton<NetMsgControl>.Instance.RequestFriendList(
            delegate
            {
                friendListPage.RefreshContent(callBack);
            }
            );
    }

    void RefreshPage5(Action callBack)
    {
        if (friendReqPage == null)
        {
            friendReqPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<FriendRequestPage>(parent.transform, "Friend_RequestPage");
            friendReqPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestFriendCheckList(
            delegate
            {
                friendReqPage.RefreshContent(callBack);
            }
            );
    }

    void RefreshPage6(Action callBack)
    {
        if (friendAddPage == null)
        {
            friendAddPage = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<FriendAddPage>(parent.transform, "Friend_AddPage");
            friendAddPage.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestFriendRecommend(
            delegate
            {
                friendAddPage.RefreshContent(callBack);
            }
            );
    }
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
    }

    public override void Update()
    {
        base.Update();
        // Per-frame updates go only to active pages, so hidden pages do no work.
        if (logPage != null && logPage.IsActive)
        {
            logPage.Update();
        }
        if (memberListPage != null && memberListPage.IsActive)
        {
            memberListPage.Update();
        }
        if (boxPage != null && boxPage.IsActive)
        {
            boxPage.Update();
        }
        if (friendListPage != null && friendListPage.IsActive)
        {
            friendListPage.Update();
        }
        if (friendReqPage != null && friendReqPage.IsActive)
        {
            friendReqPage.Update();
        }
        if (friendAddPage != null && friendAddPage.IsActive)
        {
            friendAddPage.Update();
        }
    }

    public override void CloseUI()
    {
        base.CloseUI();
    }

    public override void Destroy()
    {
        base.Destroy();
        // Resets the shown page to None and drops the clicked tab before the pages are released.
        clearData();
        DestroyChild();
    }

    public void clearData()
    {
        CurShowPage = UFPageType.None;
        curBtnItem = null;
    }

    void DestroyChild()
    {
        // Each created page is closed and its transform handed back to PreLoadMgr.
        if(memberListPage != null)
        {
            memberListPage.CloseUI();
            MonoSingleton<PreLoadMgr>.Instance.PutPreInstUI(memberListPage.Trans);
        }
        if (logPage != null)
        {
            logPage.CloseUI();
            MonoSingleton<PreLoadMgr>.Instance.PutPreInstUI(logPage.Trans);
        }
        if (boxPage != null)
        {
            boxPage.CloseUI();
            MonoSingleton<PreLoadMgr>.Instance.PutPreInstUI(boxPage.Trans);
        }
        if (friendListPage != null)
        {
            friendListPage.CloseUI();
            MonoSingleton<PreLoadMgr>.Instance.PutPreInstUI(friendListPage.Trans);
        }
        if (friendReqPage != null)
        {
            friendReqPage.CloseUI();
            MonoSingleton<PreLoadMgr>.Instance.PutPreInstUI(friendReqPage.Trans);
        }
        if (friendAddPage != null)
        {
            friendAddPage.CloseUI();
            MonoSingleton<PreLoadMgr>.Instance.PutPreInstUI(friendAddPage.Trans);
        }

        // The references are cleared so that the next RefreshPageN takes a new page from
        // PreLoadMgr instead of using one that was handed back.
        memberListPage = null;
        logPage = null;
        boxPage = null;
        friendListPage = null;
        friendReqPage = null;
        friendAddPage = null;

    }
}
