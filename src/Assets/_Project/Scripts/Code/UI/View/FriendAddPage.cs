/*
 * Builds the add-friend page: a grid of FriendAddItem rows, filled either by the recommendation
 * list from FriendModel or by a single search result. The batch button asks the server for a new
 * recommendation list, and the search button looks up one player id. Both redraw the grid from
 * FriendModel once the server answers. RefreshContent is the entry point the host page uses, and
 * its callback, when given, runs after the grid and labels are drawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendAddPage : AItemBase
{
    GameObject btn_batch;
    GameObject btn_search;
    UIInput input;
    UIScrollView scrollView;

    UILabel lb_change;
    UILabel lb_search; 
    UILabel lb_searchTips; 
    UILabel lb_createTip; 
    UILabel lb_input;

    /// <summary>
    /// Current rows: either the recommendation list or a one-element list holding the search
    /// result.
    /// </summary>
    List<GayfriendInfo> itemDate;
    UIGridGroup<FriendAddItem> itemGroup;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        btn_batch = UIUtility.Control("btn_batch", m_gameobj);
        btn_search = UIUtility.Control("btn_search", m_gameobj);
        input = UIUtility.GetComponent<UIInput>(Trans, "input");
        scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "sv");
        itemGroup = new UIGridGroup<FriendAddItem>();
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj));

        UIUtility.BindClickEvent(btn_batch, OnClick);
        UIUtility.BindClickEvent(btn_search, OnClick);
        // The input is capped at the digit count of the player's own id. For example, an own id of
        // 1234567 allows at most 7 characters.
        input.characterLimit = Singleton<UserModel>.Instance.UserId.ToString().Length;
        EventDelegate.Add(input.onChange, delegate
        {
        });

        lb_change = UIUtility.GetComponent<UILabel>(btn_batch.transform, "label_batch");
        lb_search = UIUtility.GetComponent<UILabel>(btn_search.transform, "Label_search");
        lb_searchTips = UIUtility.GetComponent<UILabel>(Trans, "Label_bg");
        lb_createTip = UIUtility.GetComponent<UILabel>(Trans, "Label_tips");
        lb_input = UIUtility.GetComponent<UILabel>(input.transform, "Label_input");



    }

    public void RefreshContent(Action callBack = null)
    {
        RefreshChild();
        RefreshLabel();
        // Only callers that pass a callback get the scroll reset. RefreshContent(null) keeps the
        // current scroll position.
        if(callBack != null)
        {
            scrollView.ResetPosition();
            callBack();
            callBack = null;
        }
    }

    void RefreshChild()
    {
        itemDate = Singleton<FriendModel>.Instance.GetFriendRecommendList();
        itemGroup.DefaultRefresh(itemDate);
    }

    void OnChangeNext()
    {
        // After the new batch arrives, the grid is rebuilt and scrolled back to the start.
        Singleton<NetMsgControl>.Instance.RequestFriendRecommend(delegate
        {
            RefreshContent();
            scrollView.ResetPosition();
        });
    }

    void OnSearch()
    {
        if (string.IsNullOrEmpty(input.value))
        {
            DebugManager.AlertMsg("请输入要搜索的玩家ID", true);
            return;
        }
        // TryParse leaves id at 0 when parsing fails, so text such as abc and the input 0 both end
        // at the invalid-id alert.
        long id = 0;
        long.TryParse(input.value, out id);
        if(id == 0)
        {
            DebugManager.AlertMsg("输入的玩家ID不合法", true);
            return;
        }
        Singleton<NetMsgControl>.Instance.RequestFriendSearch(id, delegate
        {
            // The grid is replaced by a list holding only FriendModel.SearchFriend. The
            // recommendations stay hidden until the next batch or refresh.
            itemDate = new List<GayfriendInfo>()
            {
                Singleton<FriendModel>.Instance.SearchFriend
            };
            itemGroup.DefaultRefresh(itemDate);
            scrollView.ResetPosition();
        });
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
        {
            return;
        }
        if(obj.Equals(btn_batch))
        {
            OnChangeNext();
        }else if(obj.Equals(btn_search))
        {
            OnSearch();
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref lb_change, StrUtil.GetText("换一批"));
        UIUtility.Safe_NGUI(ref lb_search, StrUtil.GetText("搜索"));
        UIUtility.Safe_NGUI(ref lb_searchTips, StrUtil.GetText("搜索玩家:"));
        UIUtility.Safe_NGUI(ref lb_createTip, StrUtil.GetText("我们为您推荐了一些玩家:"));
        // defaultText is the placeholder shown while the input is empty.
        input.defaultText = StrUtil.GetText("输入您想要搜索的玩家ID");
    }
}
