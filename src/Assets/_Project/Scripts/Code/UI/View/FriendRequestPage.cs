/*
 * Lists incoming friend requests in a looping group of FriendRequestItem rows taken from
 * FriendModel, and shows a placeholder when there are none. Each refresh also clears the friend
 * red point, so opening or refreshing this page marks the requests as seen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendRequestPage : AItemBase
{

    UIScrollView scrollView;
    GameObject prefab;
    UILoopGroup<FriendRequestItem, GayfriendInfo> itemGroup;
    List<GayfriendInfo> itemData;
    GameObject none;
    UILabel lb_none;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "sv");
        prefab = UIUtility.Control("item", scrollView.gameObject);
        itemGroup = new UILoopGroup<FriendRequestItem, GayfriendInfo>();
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj));
        none = UIUtility.Control("none", m_gameobj);

        lb_none = UIUtility.GetComponent<UILabel>(none.transform, "Label");
        prefab.SetActive(false);
    }

    public void RefreshContent(Action callBack =null)
    {
        RefreshChild();
        if(callBack != null)
        {
            scrollView.ResetPosition();
            callBack();
            callBack = null;
        }
    }

    void RefreshChild()
    {
        itemData = Singleton<FriendModel>.Instance.GetFriendRequsetList();
        itemGroup.DefaultRefresh(itemData, true);
        // With an empty list, for example after the last request is handled and the page
        // refreshed, the none placeholder and its text appear instead of rows.
        none.SetActive(itemData.Count == 0);
        Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Friend, 1);
        UIUtility.Safe_NGUI(ref lb_none, StrUtil.GetText("没有好友请求"));
    }

}
