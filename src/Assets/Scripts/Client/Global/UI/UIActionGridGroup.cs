/*
 * Group whose Refresh takes per-item and refresh actions and passes them to DefaultRefresh.
 */
using System;
using System.Collections.Generic;

public class UIActionGridGroup<T> : UIGroup<T> where T : AItemBase
{
    public void Refresh<U>(List<U> dataList, Action<T, U> itemAction, Action<T> refreshAction = null)
    {
        DefaultRefresh(dataList, itemAction, refreshAction);
    }
}
