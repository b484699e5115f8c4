/*
 * Group backed by a UILoop, which is added when missing. After each refresh the loop receives only
 * the active items, in list order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 滚动列表
/// </summary>
public class UILoopGroup<T, U> : UIGroup<T> where T : LoopItemBase
{
    public UILoop Loop;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Loop = obj.GetComponent<UILoop>();
        if (Loop == null)
        {
            Loop = obj.AddComponent<UILoop>();
        }
    }

    public void DefaultRefresh<V>(List<V> dataList, bool resetPosition)
    {
        // Resolves to the virtual DefaultRefresh, so the loop list is updated before the optional
        // position reset.
        DefaultRefresh(dataList);
        if (resetPosition)
        {
            Loop.ResetPosition();
        }
    }

    public void LimitRefresh<V>(List<V> dataList)
    {
        DefaultRefresh(dataList);
    }

    public override void DefaultRefresh<V>(List<V> dataList, Action<T, V> itemAction = null, Action<T> refreshAction = null, int startIdx = 0)
    {
        base.DefaultRefresh(dataList, itemAction, refreshAction, startIdx);
        // Hidden items are left out; five items with two hidden give three loop items.
        Loop.LoopItemList = CurList.FindAll(item => item.IsActive).ConvertAll<LoopItemBase>(item => item);
    }
}
