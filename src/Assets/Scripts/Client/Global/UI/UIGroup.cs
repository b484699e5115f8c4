using System;
using System.Collections.Generic;
using UnityEngine;

// A list of items T over a UIGrid or UITable: its first child is the template, cloned once per data row.
public class UIGroup<T> : AItemBase where T : AItemBase
{
    public List<T> CurList = new List<T>();
    GameObject cloneObj;

    // children are created in data order, named by index: the order sort gives
    public void setObj(GameObject obj, Comparison<Transform> sort)
    {
        setObj(obj);
    }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        cloneObj = Trans.GetChild(0).gameObject;
        cloneObj.SetActive(false);
    }

    // callers pass 0: the first row, where a fresh list starts anyway
    public void DefaultRefresh<U>(List<U> dataList, int startIdx)
    {
        DefaultRefresh(dataList);
    }

    public virtual void DefaultRefresh<U>(List<U> dataList, Action<T, U> itemAction = null, Action<T> refreshAction = null, int startIdx = 0)
    {
        UIUtility.CreateItems(ref CurList, dataList, cloneObj, Trans, itemAction, refreshAction);
        UIGrid grid = m_gameobj.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
        UITable table = m_gameobj.GetComponent<UITable>();
        if (table != null)
        {
            table.Reposition();
        }
    }

    public void sendPara(object args)
    {
        CurList.ForEach(item => item.getPara(args));
    }

    public override void RefreshLabel()
    {
        ForShown(item => item.RefreshLabel());
    }

    public override void AddEventListener()
    {
        ForShown(item => item.AddEventListener());
    }

    public override void RemoveEventListener()
    {
        CurList.ForEach(item => item.RemoveEventListener());
    }

    public override void Update()
    {
        ForShown(item => item.Update());
    }

    public override void CloseUI()
    {
        CurList.ForEach(item => item.CloseUI());
    }

    void ForShown(Action<T> action)
    {
        foreach (T item in CurList.ToArray())
        {
            if (item.IsActive)
            {
                action(item);
            }
        }
    }
}
