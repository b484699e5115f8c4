/*
 * Seven-day activity panel. Init binds the close and claim buttons, two status sprites and a grid
 * of ActiveSevenDayItem cells, and RefreshContent pushes the day list into that grid. Refresh
 * redraws only from the last list given to RefreshContent. The public isGetReward flag is set from
 * outside; it picks which status sprite shows and whether the claim button reports the reward as
 * already claimed.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveSevenDayView : APanelBase
{
    private GameObject Button_Close;
    private GameObject Button_Get;
    private GameObject sprite_get;
    private GameObject sprite_isdone;
    private UISprite active_sevenday;
    private UILabel Label_leftTime;
    private UIGrid grid;
    private UIGridGroup<ActiveSevenDayItem> itemGroup;
    private List<ActivityItemBean> itemDataList;
    private List<ShowItemInfo> RewardList;
    private int activityId;
    public int CurDayIdx;
    private int ConditionId;
    public bool isGetReward;
    public ActiveSevenDayView()
    {
        isFilm = true;
    }

    /// <summary>
    /// Resolves through Singleton, so every caller gets the same panel instance.
    /// </summary>
    public static ActiveSevenDayView Instance
    {
        get { return Singleton<ActiveSevenDayView>.Instance; }
    }

    #region 初始化
    public override void Init()
    {
        base.Init();
        Button_Get = UIUtility.Control("Button_Get", m_gameobj);
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);

        sprite_get = UIUtility.Control("sprite_get", m_gameobj);
        sprite_isdone = UIUtility.Control("sprite_isdone", m_gameobj);
        active_sevenday = UIUtility.GetComponent<UISprite>(Trans, "active_sevenday");
        Label_leftTime = UIUtility.GetComponent<UILabel>(Trans, "Label_leftTime");
        grid = UIUtility.GetComponent<UIGrid>(Trans, "grid");

        itemGroup = new UIGridGroup<ActiveSevenDayItem>();
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj), SortUtility.SortByNameUp);
    }

    /// <summary>
    /// 添加监听
    /// </summary>
    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Get, OnClick);
        UIUtility.BindClickEvent(Button_Close, OnClick);
        // The cell group's listeners are added here and removed in RemoveEventListener, together
        // with the two buttons.
        itemGroup.AddEventListener();
    }

    /// <summary>
    /// 移除监听
    /// </summary>
    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Get);
        UIUtility.RemoveClickEvent(Button_Close);
        itemGroup.RemoveEventListener();
    }

    #endregion

    public void RefreshContent(List<ActivityItemBean> list)
    {
        itemDataList = list;
        itemGroup.DefaultRefresh(itemDataList);
        
        // Only one of the two status sprites is active: sprite_get when isGetReward is true, and
        // sprite_isdone otherwise.
        sprite_get.SetActive(isGetReward);
        sprite_isdone.SetActive(!isGetReward);
    }

    public override void Refresh()
    {
        base.Refresh();
        // Skips redrawing until RefreshContent has stored a non-empty list. An empty list passed
        // there is shown once but never redrawn here.
        if (itemDataList != null && itemDataList.Count > 0)
        {
            RefreshContent(itemDataList);
        }
    }

    #region 领取施舍
    private void getReward()
    {
        // When isGetReward is false, the player gets an alert saying today's reward was already
        // claimed.
        if (!isGetReward)
        {
            DebugManager.AlertMsg("今日奖励已领取", true);
            return;
        }
    }
    #endregion

    public override void CloseUI()
    {
        base.CloseUI();
    }

    #region 点击事件

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        // Buttons are matched against the objects bound in Init; any other clicked object reaches
        // only the base handler.
        if (obj.Equals(Button_Close))
        {
            CloseUI();
        }
        else if (obj.Equals(Button_Get))
        {
            getReward();
        }
    }
    #endregion

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        // The null check lets RefreshLabel run before Init has created the cell group.
        if (itemGroup != null)
        {
            itemGroup.RefreshLabel();
        }
    }
}
