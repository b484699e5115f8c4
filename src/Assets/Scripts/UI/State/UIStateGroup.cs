/*
 * Manages a set of state items so that exactly one of them appears selected. setObj builds one T
 * for each child of the transform, gives each its index as m_Status, routes their clicks to
 * OnClickChild, and selects index 0. A click remembers the item, moves the selection to its index
 * and raises SelectCallBack.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UIStateGroup<T> : AItemBase where T : AStateBase, new() {

    public AStateBase m_LastStateBase;

    public Action<AStateBase> SelectCallBack;


    protected List<AStateBase> _list = new List<AStateBase>();

    public UIStateGroup()
    {
       
    }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);

        int length = Trans.childCount;

        T m_state = null;

        for (int i = 0; i < length; i++)
        {
            m_state = new T();
            m_state.m_Status = i;
            m_state.setObj(Trans.GetChild(i).gameObject);
            m_state.CallBack = OnClickChild;
            _list.Add(m_state);
        }

        // Selects the first child after building. With no children, the Value setter returns
        // without doing anything.
        this.Value = 0;
    }

    //根据索引得到StateBase
    public AStateBase GetChildByIndex(int index)
    {
        if (index < 0 || index >= _list.Count)
        {
            return null;
        }
        else
        {
            return _list[index];
        }
    }

    protected virtual void OnClickChild(AStateBase state) 
    {
        m_LastStateBase = state;
        this.Value = state.m_Status ;

        if (SelectCallBack != null)
        {
            SelectCallBack(state);
        }
    }

    public virtual void Reset(bool state)//state true reset  false 记录
    {
        // Passing true always goes back to the first item. Passing false restores the last clicked
        // item, unless none is remembered or it is no longer in the list, in which case the first
        // item is used.
        if (state || m_LastStateBase == null || !_list.Contains(m_LastStateBase))
        {
            if (_list.Count > 0)
            {
                OnClickChild(_list[0]);
            }
        }
        else 
        {
            OnClickChild(this.m_LastStateBase);
        }
    }

    //设置默认值
    public virtual void Set(int index)
    {
        if (_list.Count > 0)
        {
            OnClickChild(_list[index]);
        }
    }

    /// <summary>
    /// The property has only a setter. It selects the item at the given index and deselects every
    /// other item, so an index outside the range deselects all of them.
    /// </summary>
    public virtual int Value
    {
        set
        {
            if (_list == null || _list.Count == 0)
            {
                return;
            }
            for (int i = 0; i < _list.Count; i++)
            {
                if(value == i)
                {
                    _list[i].Select();
                }
                else
                {
                    _list[i].NoSelect();
                }
            }

        }
    }

    public override void Clear()
    {
        base.Clear();
        this.m_LastStateBase = null;
    }

}
