/*
 * Runs the task panel, a tabbed view whose tab buttons switch between page objects bound to child
 * game objects. RefreshContent builds the tabs from btnData and opens the requested page. A tab
 * click first asks the server for that page's data, and the page's RefreshContent then receives
 * succeedCall, which hides the other pages, records CurShowPage and marks the tab selected. Update
 * and RefreshCurOpenPage forward only to pages whose IsActive is set. Disabling the panel clears
 * the current page and closes every page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class NewTaskView : APanelBase
{
    public static NewTaskView Instance
    {
        get
        {
            return Singleton<NewTaskView>.Instance;
        }
    }

    public NewTaskView()
        : base()
    {
        isFilm = true;
    }
    #region 初始化操作
    public override void Init()
    {
        base.Init();
        Button_Close = UIUtility.Control("Button_Close", this.m_gameobj);
        parent = Control("CenterPosHolder");

        btnGrid = UIUtility.GetComponent<UIGrid>(Trans, "TaskChooseList");

        ButtonGroup = new UISelectGridGroup<TaskBtnItem>();
        ButtonGroup.setObj(UIUtility.Control("TaskChooseList", m_gameobj),
                           SortUtility.SortByNameUp);

        page1 = UIUtility.BindClassToGameObj<TaskPageOneView>("page1", m_gameobj);
        page2 = UIUtility.BindClassToGameObj<TaskPageTwoView>("page2", m_gameobj);
        page3 = UIUtility.BindClassToGameObj<TaskPageThreeView>("page3", m_gameobj);
        UIUtility.BindClickEvent(Button_Close, OnClick);

        // Only page1 and page2 get tab buttons; page3 is bound above but has no tab in this list.
        btnData = new List<TaskPageType>
        {
            TaskPageType.page1,
            TaskPageType.page2
        };
    }
    #endregion
    /// <summary>
    /// page must be one of the btnData entries. For any other value FindIndex returns -1, and
    /// indexing CurList with it throws.
    /// </summary>
    public void RefreshContent(TaskPageType page)
    {
        ButtonGroup.DefaultRefresh(btnData, (item, info) =>
                                            {
                                                item.callBack =
                                                    OnItemButtonClick;
                                            });
        btnGrid.Reposition();

        //----------进来后刷新状态！！---------
        var curIdx =
            ButtonGroup.CurList.FindIndex(t => t.Page == page);
        OnItemButtonClick(ButtonGroup.CurList[curIdx]);
    }

    public void OnItemButtonClick(TaskBtnItem item)
    {
        // Stored before the request is sent. succeedCall reads this field when it runs, so a
        // second click before the reply arrives changes which tab the reply selects.
        curBtnItem = item;
        switch (item.Page)
        {
            case TaskPageType.page1:   //-----一
                RefreshPage1(succeedCall);
                break;
            case TaskPageType.page2:   //-----二
                RefreshPage2(succeedCall);
                break;
            case TaskPageType.page3:   //-----三
                RefreshPage3(succeedCall);
                break;
        }
    }

    /// <summary>
    /// Passed through to a page's RefreshContent, or called at once for page3, so the highlight and
    /// CurShowPage follow the page refresh.
    /// </summary>
    void succeedCall()
    {
        CloseOtherUI(curBtnItem.Page);
        CurShowPage = curBtnItem.Page;
        ButtonGroup.setSelectItem(curBtnItem);
    }

    public void CloseOtherUI(TaskPageType idx)
    {
        if (this.page1 != null)
        {
            page1.IsActive = idx == TaskPageType.page1;
        }
        if (this.page2 != null)
        {
            page2.IsActive = idx == TaskPageType.page2;
        }
    }

    #region //----------刷新显示-----------

    public void RefreshPage1(Action callBack)
    {
            Singleton<NetMsgControl>
                .Instance.RequestDailyTaskShowInfo(
                    () =>
                    {
                        page1.RefreshContent(callBack);
                    });
    }

    void RefreshPage2(Action callBack)
    {

            Singleton<NetMsgControl>
                .Instance.RequestAchieveTaskList(
                    () =>
                    {
                        page2.RefreshContent(callBack);
                    });
    }

    /// <summary>
    /// page3 makes no request, so the callback runs immediately.
    /// </summary>
    void RefreshPage3(Action callBack)
    {
            callBack();
    }

    /// <summary>
    /// Re-renders whichever pages are active with a null callback, so the tab selection and
    /// CurShowPage stay as they are.
    /// </summary>
    public void RefreshCurOpenPage()
    {
        if (this.page1 != null && page1.IsActive)
        {
            page1.RefreshContent(null);
        }
        if (this.page2 != null && page2.IsActive)
        {
            page2.RefreshContent(null);
        }
        if (this.page3 != null && page3.IsActive)
        {
            page3.RefreshContent(null);
        }
    }

    #endregion

    public void RefreshRedPt()
    {
        foreach (TaskBtnItem item in ButtonGroup.CurList)
        {
            item.RefreshRedPt();
        }
    }

    #region //------------------------------------------------------界面默认函数

    /// <summary>
    /// Clears CurShowPage and curBtnItem before closing the pages, so the next open starts from
    /// TaskPageType.None.
    /// </summary>
    public override void OnDisable()
    {
        base.OnDisable();
        clearData();
        // 关闭子界面
        if (page1 != null) { page1.CloseUI(); }
        if (page2 != null) { page2.CloseUI(); }
        if (page3 != null) { page3.CloseUI(); }
    }

    public override void Destroy()
    {
        base.Destroy();
        clearData();
    }

    private void clearData()
    {
        CurShowPage = TaskPageType.None;
        curBtnItem = null;
    }

    #endregion

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Clicks are ignored while CanClick returns false.
        if (!CanClick())
        {
            return;
        }
        if (obj.Equals(Button_Close))
        {
            CloseUI();
        }
    }

    /// <summary>
    /// Pages receive per-frame updates only through this forwarding, and only while active.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (page1 != null && page1.IsActive)
        {
            page1.Update();
        }
        if (page2 != null && page2.IsActive)
        {
            page2.Update();
        }
        if (page3 != null && page3.IsActive)
        {
            page3.Update();
        }
    }

    #region View上的操作

    GameObject Button_Close;
    GameObject parent;
    UIGrid btnGrid;
    List<TaskPageType> btnData;
    UISelectGridGroup<TaskBtnItem> ButtonGroup;
    TaskPageOneView page1;
    TaskPageTwoView page2;
    TaskPageThreeView page3;

    public TaskPageType CurShowPage;
    TaskBtnItem curBtnItem;
    #endregion
}
