/*
 * Leaderboard window with two tabs, world and guild. RankListBtnItem tabs live in a selection
 * grid, and a click forwards to OnItemButtonClick only when the tab's page differs from the one
 * shown. That method requests ranking data from the server and creates the page from PreLoadMgr on
 * first use. When the page's RefreshContent calls succeedCall, the other page is hidden,
 * CurShowPage is updated and the tab is marked selected. On disable the pages are closed, and on
 * destroy they are returned to the preload pool; Update is forwarded only to the active page.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// One tab button whose Page selects the leaderboard.
/// </summary>
public class RankListBtnItem : ASelectItemBase
{
    UILabel Label_unactive;
    UILabel Label_active;

    GameObject choose;
    GameObject nor;

    public Action<RankListBtnItem> callBack;
    public RankListType Page;
    public RankListBtnItem() { }
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Label_unactive = UIUtility.GetComponent<UILabel>(Trans, "Label_unactive");
        Label_active = UIUtility.GetComponent<UILabel>(Trans, "Label_active");

        choose = UIUtility.Control("btn_active", m_gameobj);
        nor = UIUtility.Control("btn_unactive", m_gameobj);
        UIUtility.BindClickEvent(m_gameobj, OnClick);
    }

    public override void Refresh<T>(T data)
    {
        base.Refresh<T>(data);
        // The data arrives as a RankListType through an object cast. Both the active and inactive
        // labels get the same text, and any page other than World or Union gets an empty string.
        Page = (RankListType)(object)(data);
        UIUtility.Safe_NGUI<UILabel>(ref Label_unactive, getNameBuyPage(Page));
        UIUtility.Safe_NGUI<UILabel>(ref Label_active, getNameBuyPage(Page));
    }

    string getNameBuyPage(RankListType page)
    {
        switch (page)
        {
            case RankListType.World:
                return StrUtil.GetText("全球排行");
            case RankListType.Union:
                return StrUtil.GetText("公会排行");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Forwards only when a callback is set, the page is not None and that page is not already
    /// showing.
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
                if (Page != RankListType.None)
                {
                    if (Page != RankListCenterView.Instance.CurShowPage)
                    {
                        callBack(this);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The selected and unselected states swap the two background objects.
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
public class RankListCenterView : APanelBase
{
    public RankListCenterView()
    {
        isFilm = true;
    }

    public static RankListCenterView Instance
    {
        get
        {
            return Singleton<RankListCenterView>.Instance;
        }
    }
    GameObject CloseBtn;
    UISelectGridGroup<RankListBtnItem> btnGroup;
    private List<RankListType> btnData;
    GameObject parent;

    RankWorldListPage seniority;
    RankUnionListPage unionList;

    RankListBtnItem curBtnItem;
    /// <summary>
    /// Starts as World, and clearData resets it to World.
    /// </summary>
    public RankListType CurShowPage = RankListType.World;

    public override void Init()
    {
        base.Init();
        CloseBtn = UIUtility.BindClickEvent(Trans, "Button_Close", OnClick);
        parent = Control("CenterPosHolder");

        btnGroup = new UISelectGridGroup<RankListBtnItem>();
        // Tab items are ordered with SortUtility.SortByNameUp.
        btnGroup.setObj(UIUtility.Control("Grid_Tab", m_gameobj), SortUtility.SortByNameUp);
        btnData = new List<RankListType>
        {
            RankListType.World,
            RankListType.Union
        };
    }
    public override void Refresh()
    {
        base.Refresh();
        // Every refresh of the window starts on the World tab.
        RefreshPage(RankListType.World);
    }
    public void RefreshPage(RankListType page)
    {
        // Rebuilds the tab items each time and rewires their callback to OnItemButtonClick.
        btnGroup.DefaultRefresh(btnData, (item, info) =>
        {
            item.callBack = OnItemButtonClick;
        });
        btnGroup.sendPara(this);
        int idx = 0;
        // A negative page keeps index 0. Otherwise the index is the position of the tab whose Page
        // matches in the sorted CurList.
        if (page >= 0)
        {
            idx = btnGroup.CurList.FindIndex((t) =>
           {
               return t.Page == page;
           }
           );
        }
        // Goes straight to OnItemButtonClick, skipping the tab's CurShowPage check, so the data
        // reloads even for the page already shown.
        OnItemButtonClick(btnGroup.CurList[idx]);
    }
    public void OnItemButtonClick(RankListBtnItem item)
    {

        // Stored before the request, so succeedCall and RefreshContent know which page is current.
        curBtnItem = item;
        switch (item.Page)
        {
            case RankListType.World:
                RefreshPage1(succeedCall);
                break;
            case RankListType.Union:
                RefreshPage2(succeedCall);
                break;
        }
    }

    /// <summary>
    /// Redraws the current page with no completion callback.
    /// </summary>
    public void RefreshContent()
    {
        switch (curBtnItem.Page)
        {
            case RankListType.World:
                seniority.RefreshContent(null);
                break;
            case RankListType.Union:
                unionList.RefreshContent(null);
                break;
        }
    }

    /// <summary>
    /// Runs only after a page has refreshed, so the page switch and the tab highlight change
    /// together once the data is shown.
    /// </summary>
    void succeedCall()
    {
        CloseOtherUI(curBtnItem.Page);
        CurShowPage = curBtnItem.Page;
        btnGroup.setSelectItem(curBtnItem);
    }

    /// <summary>
    /// Each existing page is active only when it matches; pages not yet created are skipped.
    /// </summary>
    public void CloseOtherUI(RankListType idx)
    {
        if (seniority != null)
            seniority.IsActive = idx == RankListType.World;

        if (unionList != null)
            unionList.IsActive = idx == RankListType.Union;
    }

    /// <summary>
    /// Created on first use and kept hidden until succeedCall activates it. CurSenority is reset to
    /// 1 before it is passed to the request, and the success callback refreshes the page with
    /// callBack.
    /// </summary>
    void RefreshPage1(System.Action callBack)
    {
        // 初始化
        if (seniority == null)
        {
            seniority = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<RankWorldListPage>(parent.transform, "RankList_WroldPage");
            seniority.IsActive = false;
        }
        RankWorldListPage.CurSenority = 1;
                Singleton<NetMsgControl>.Instance.RequestGetRanking(1, RankWorldListPage.CurSenority, () =>
                    {
                        seniority.RefreshContent(callBack);
                    }, null, true);
    }

    /// <summary>
    /// Same flow as RefreshPage1, with the request's second argument fixed at 4.
    /// </summary>
    void RefreshPage2(System.Action callBack)
    {
        // 初始化
        if (unionList == null)
        {
            unionList = MonoSingleton<PreLoadMgr>.Instance.GetPreUIBindClass<RankUnionListPage>(parent.transform, "RankList_UnionPage");
            unionList.IsActive = false;
        }
        Singleton<NetMsgControl>.Instance.RequestGetRanking(1, 4, () =>
        {
            unionList.RefreshContent(callBack);
        }, null, true);
    }
    /// <summary>
    /// Resets the selection and closes both pages, but keeps them for reuse; Destroy is what
    /// returns them to the pool.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        clearData();

        if (seniority != null)
        {
            seniority.CloseUI();
        }

        if (unionList != null)
        {
            unionList.CloseUI();
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        clearData();
        DestroyChild();
    }

    void clearData()
    {
        CurShowPage = RankListType.World;
        curBtnItem = null;
    }

    /// <summary>
    /// Nulling the references makes RefreshPage1 and RefreshPage2 fetch fresh instances the next
    /// time.
    /// </summary>
    void DestroyChild()
    {
        if (seniority != null)
        {
            seniority.CloseUI();
            MonoSingleton<PreLoadMgr>.Instance.PutPreInstUI(seniority.Trans);
        }

        if (unionList != null)
        {
            unionList.CloseUI();
            MonoSingleton<PreLoadMgr>.Instance.PutPreInstUI(unionList.Trans);
        }

        seniority = null;
        unionList = null;
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        if (obj.Equals(CloseBtn))
        {
            CloseUI();
        }
    }

    /// <summary>
    /// Only the page that is currently active receives Update.
    /// </summary>
    public override void Update()
    {
        base.Update();

        if (seniority != null && seniority.IsActive)
        {
            seniority.Update();
        }

        if (unionList != null && unionList.IsActive)
        {
            unionList.Update();
        }
    }
}
