/*
 * Shows the friend list as a looping scroll group of FriendListItem rows, filled from
 * FriendModel.GetFriendList. The host calls RefreshContent after the friend list request
 * completes. When a callback is given, the scroll view is first reset to the start and then the
 * callback runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FriendListPage : AItemBase
{
    UIScrollView scrollView;
    GameObject prefab;
    UILoopGroup<FriendListItem, GayfriendInfo> itemGroup;
    List<GayfriendInfo> itemData;
    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "sv");
        prefab = UIUtility.Control("item", scrollView.gameObject);
        itemGroup = new UILoopGroup<FriendListItem, GayfriendInfo>();
        itemGroup.setObj(UIUtility.Control("grid", m_gameobj));
        // The row template under the scroll view is hidden, so only the rows built by the group
        // are visible.
        prefab.SetActive(false);
    }
    public void RefreshContent(Action callBack = null)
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
        itemData = Singleton<FriendModel>.Instance.GetFriendList();
        itemGroup.DefaultRefresh(itemData, true);
    }

}
