/*
 * Binds a recycling UIWrapContentGroup to a list of U data entries, with one T item per child
 * object of the group. setObj hands the group its clone template and item callback. Refresh resets
 * the index range, rebuilds the GameObject-to-item map from the group's current children, then
 * fills from index 0. After that the group calls OnInitializeItem to push one data entry into
 * whichever item owns a child object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ExtendLoopGroup<T, U> : AItemBase where T : AStateLoopItemBase, new()
{
    protected UIWrapContentGroup Loop;

    protected List<U> _dataList;

    public List<U> DataList { get { return _dataList; }  set { _dataList = value; } }

    protected GameObject OriginObj;

    public Dictionary<GameObject, T> _itemDic = new Dictionary<GameObject, T>();

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        Loop = obj.GetComponent<UIWrapContentGroup>();

        if (Loop != null)
        {
            // OriginObj is copied into the group only here, so a subclass must assign it before
            // this base setObj runs.
            Loop.CloneObj = OriginObj;
            Loop.onInitializeItem = this.OnInitializeItem;
        }
    }
	
	public virtual void Refresh(List<U> dataList, System.Action<T> itemAction)
    {
        _dataList = dataList;
        if (dataList != null && Loop != null)
        {
			Loop.mFirstTime = true;
            Loop.minIndex = 0;
            // An empty list gives maxIndex -1, below minIndex 0.
            Loop.maxIndex = dataList.Count - 1;
            Loop.SortBasedOnScrollMovement();
            // Cleared first because Add throws on a key already present from an earlier Refresh.
            _itemDic.Clear();
            for (int i = 0; i < Loop.ChildList.Count; i++)
            {
                var item = new T();
                item.setObj(Loop.ChildList[i].gameObject);
                _itemDic.Add(item.m_gameobj, item);

                if (itemAction != null)
                {
                    itemAction(item);
                }
            }
            Loop.FillContent(0);
			Loop.mFirstTime = false;
        }
    }

    public virtual void ReFillAllContent(int leftindex)
    {
        if (Loop != null && _dataList != null)
        {
            Loop.FillContent(leftindex);
        }
    }

    protected virtual void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // A negative realIndex such as -3 maps to entry 3; objects not in the map or indexes past
        // the list end are skipped.
        int index = Mathf.Abs(realIndex);
        if (_itemDic.ContainsKey(go) && _dataList != null && _dataList.Count > index)
            _itemDic[go].Refresh(_dataList[index]);
    }

    public virtual List<T> GetAllItem()
    {
        var ret = _itemDic.Values.ToList();
        return ret;
    }
}
