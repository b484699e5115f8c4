/*
 * Hosts the union and friend center. Two tabs, pages 1 and 2, switch between a create-union page
 * and a shared control page whose sub-pages come from UnionPageList or FriendPageList. A tab click
 * stores the item and loads the page through that page's RefreshContent; only in its success
 * callback are the visible page, CurShowPage and the selected tab set. Both child pages are
 * fetched lazily from PreLoadMgr and start inactive. They are closed along with the panel and
 * handed back to PreLoadMgr on Destroy.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UnionCenterView : APanelBase
{
    #region 引用类
    GameObject Button_Close;
    GameObject parent;
    #endregion

    #region data
    private List<int> btnData;
    #endregion

    UISelectGridGroup<UnionCenterBtnItem> ButtonGroup;
    UnionCenterBtnItem curBtnItem;

    #region UI
    public int CurShowPage = -1;
    public UnionCreatePage createPage;
    public UnionFriendControlPage controlPage;
    #endregion

    #region data
    private List<UFPageType> UnionPageList;
    private List<UFPageType> FriendPageList;
    public bool HaveUnion;
    private int UnionOpenLv;
    #endregion

    #region init
    public static UnionCenterView Instance
    {
        get
        {
            return Singleton<UnionCenterView>.Instance;
        }
    }

    public UnionCenterView()
        : base()
    {
        isFilm = true;
    }

    public override void Init()
    {
        base.Init();

        Button_Close = Control("Button_Close");
        parent = Control("CenterPosHolder");

        ButtonGroup = new UISelectGridGroup<UnionCenterBtnItem>();
        ButtonGroup.setObj(UIUtility.Control("btn_list", m_gameobj), SortUtility.SortByNameUp);

        UIUtility.BindClickEvent(Button_Close, OnClick);

        btnData = new List<int>() { 1, 2 };
        // int.Parse throws if the constant's value text is not an integer. The result is the
        // MapLevel below which page 1 always shows the create page.
        UnionOpenLv = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(93).value);
        UnionPageList = new List<UFPageType>() { UFPageType.UnionLogPage, UFPageType.UnionListPage, UFPageType.UnionBoxPage };
        FriendPageList = new List<UFPageType>() { UFPageType.FriendListPage, UFPageType.FriendReqPage, UFPageType.FriendAddPage };
    }
    #endregion

    #region event
    public override void Refresh()
    {
        base.Refresh();

        // -1 opens the first tab of the refreshed list.
        RefreshContent(-1);
    }

    public void RefreshContent(int page)
    {
        HaveUnion = UnionModel.Instance.HaveUnion;

        ButtonGroup.DefaultRefresh(btnData, (item, info) =>
        {
            item.callBack = this.OnItemButtonClick;
        });
        int idx = 0;
        // A non-negative page must equal the Page of one item in the list, because FindIndex
        // returns -1 on no match and that index is used directly.
        if (page >= 0)
            idx = ButtonGroup.CurList.FindIndex(t => t.Page == page);
        OnItemButtonClick(ButtonGroup.CurList[idx]);
    }

    public void RefreshCurOpenPage(bool needNet = false)
    {
        if (controlPage != null && controlPage.IsActive)
            controlPage.RefreshCurOpenPage(needNet);

        if (createPage != null && createPage.IsActive)
            createPage.RefreshContent();

        RefreshCurPageRedPt();
    }

    public void RefreshCurPageRedPt()
    {
        foreach (UnionCenterBtnItem item in ButtonGroup.CurList)
        {
            item.RefreshCurPageRedPt();
        }        

        if (controlPage != null && controlPage.IsActive)
            controlPage.RefreshButtonRedPt();
    }

    /// <summary>
    /// 点击按钮切换
    /// </summary>
    /// <param name="item">Item.</param>
    public void OnItemButtonClick(UnionCenterBtnItem item)
    {
        // curBtnItem is saved before the page loads, so succeedCall acts on the most recently
        // clicked tab even if an earlier load finishes later. Pages other than 1 and 2 do nothing.
        curBtnItem = item;
        switch (item.Page)
        {
            case 1:
                RefreshPage1(() =>
                {
                    succeedCall();
                });
                break;
            case 2:
                RefreshPage2(() =>
                {
                    succeedCall();
                });
                break;
        }

    }

    private void succeedCall()
    {
        // Child page visibility is set from the page first, then CurShowPage, the tab selection
        // and that tab's red dot are updated.
        this.CloseOtherUI(curBtnItem.Page);
        CurShowPage = curBtnItem.Page;
        ButtonGroup.setSelectItem(curBtnItem);
        curBtnItem.RefreshCurPageRedPt();
    }
    public void CloseOtherUI(int idx)
    {
        // Page 1 shows the create page only when the player has no union, and the control page
        // only when the player has one. Page 2 always shows the control page, and any other index
        // hides both.
        if (createPage != null)
            createPage.IsActive = idx == 1 && !UnionModel.Instance.HaveUnion;
        if (controlPage != null)
            controlPage.IsActive = (idx == 1 && UnionModel.Instance.HaveUnion) || idx == 2;
    }

    private void RefreshPage1(Action callBack)
    {
        // Below the opening level, the create page is used whether or not the player has a union.
        if (UserModel.Instance.MapLevel < UnionOpenLv)//没等级
        {
            UnionCreatePage(callBack);
        }
        else//无公会，创建公会界面
        {
            if (!UnionModel.Instance.HaveUnion)
            {
                UnionCreatePage(callBack);
            }
            else
            {
                UnionControlPage(UnionPageList, callBack);
            }
        }
    }


    private void UnionCreatePage(Action callBack)
    {
        if (this.createPage == null)
        {
            // Created once and kept. It starts hidden and becomes visible only through
            // CloseOtherUI after its load reports success.
            this.createPage = PreLoadMgr.Instance.GetPreUIBindClass<UnionCreatePage>(parent.transform, "Union_CreatePage");
            createPage.IsActive = false;
        }
       
        // The recommended union list is requested each time the create page opens, and callBack
        // reaches the page only after that request succeeds.
        NetMsgControl.Instance.RequestUnionRecommendList(() =>
        {
            this.createPage.RefreshContent(callBack);
        });
    }
    
    private void RefreshPage2(Action callBack)
    {
        UnionControlPage(FriendPageList, callBack);
    }

    private void UnionControlPage(List<UFPageType> list, Action callBack)
    {
        if (this.controlPage == null)
        {
            this.controlPage = PreLoadMgr.Instance.GetPreUIBindClass<UnionFriendControlPage>(parent.transform, "Union_ControlPage");
            controlPage.IsActive = false;
        }
        this.controlPage.RefreshContent(list,callBack);
    }

    #endregion

    #region override
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (!CanClick())
            return;
        if (obj.Equals(Button_Close))
        {
            // The control page's data is cleared before the panel closes; OnDisable then resets
            // CurShowPage and closes both child pages.
            CloseChild();
            CloseUI();
        }
    }

    public override void Update()
    {
        base.Update();

        // Only the active control page receives per-frame updates; the create page gets none.
        if (controlPage != null && controlPage.IsActive)
            controlPage.Update();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        clearData();
        if (this.createPage != null)
            this.createPage.CloseUI();
        if (this.controlPage != null)
            this.controlPage.CloseUI();
    }
    public void CloseChild()
    {
        if (controlPage != null)
            controlPage.clearData();
    }
    public override void Destroy()
    {
        base.Destroy();
        clearData();
        DestroyChild();
    }

    #endregion

    #region private
    private void clearData()
    {
        this.CurShowPage = -1;
        this.curBtnItem = null;
    }
    private void DestroyChild()
    {
        // Each child page is destroyed and its transform handed back to PreLoadMgr. The fields are
        // then nulled, so the next load fetches new instances.
        if (this.createPage != null)
        {
            this.createPage.Destroy();
            PreLoadMgr.Instance.PutPreInstUI(this.createPage.Trans);
        }
        if (this.controlPage != null)
        {
            this.controlPage.Destroy();
            PreLoadMgr.Instance.PutPreInstUI(this.controlPage.Trans);
        }
        createPage = null;
        controlPage = null;
    }
    #endregion
}
