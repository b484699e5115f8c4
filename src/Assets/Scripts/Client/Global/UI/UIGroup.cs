/*
 * Builds a list by cloning the object's first child once per data entry through
 * UIUtility.CreateItems. It then repositions a UIGrid or UITable found on the same object. Adding
 * listeners, label refresh and Update reach only active items, while removing listeners and
 * CloseUI reach every item, so items hidden later are still cleaned up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 列表:第一个子物体为模板,每行数据复制一个
/// </summary>
public class UIGroup<T> : AItemBase where T : AItemBase
{
    public List<T> CurList = new List<T>();
    GameObject cloneObj;

    //按数据顺序创建,以索引命名
    public void setObj(GameObject obj, Comparison<Transform> sort)
    {
        setObj(obj);
    }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        // Needs at least one child; the template is hidden so that only clones show.
        cloneObj = Trans.GetChild(0).gameObject;
        cloneObj.SetActive(false);
    }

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
            // Repositions after creation so that added and removed items are laid out again.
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
        // Iterates a snapshot, so an action that changes CurList does not break the loop.
        foreach (T item in CurList.ToArray())
        {
            if (item.IsActive)
            {
                action(item);
            }
        }
    }
}
