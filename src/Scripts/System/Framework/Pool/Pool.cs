/*
 * Keeps a stack of reusable T instances: Pop hands out the most recently pushed item, or a new T
 * when the stack is empty. Push returns an item, and items implementing IPoolMark get OnPush and
 * OnPop calls. Gc clears the record of popped items and trims the stack.
 */
using UnityEngine;
using System.Collections.Generic;


public class Pool<T>:Singleton<Pool<T>> where T:new()
{
    private List<T> _itemList;
    List<T> _tempList;
    public Pool()
    {
        _itemList = new List<T>();
        _tempList = new List<T>();
    }

    public void Push(T item)
    {
        IPoolMark mark = item as IPoolMark;
        if (mark != null)
        {
            mark.OnPush();
        }

        if (item != null)
        {
            _itemList.Add(item);
        }
    }

    public T Pop()
    { 
        if (_itemList.Count == 0)
        {
            return new T();
        }

        T item = _itemList[_itemList.Count - 1];

        IPoolMark mark = item as IPoolMark;
        if (mark != null)
        {
            mark.OnPop();
        }
        _itemList.RemoveAt(_itemList.Count - 1);

        _tempList.Add(item);
        return item;
    }

    public void Gc()
    {
        if(_tempList.Count > 0)
        {
            _tempList.Clear();
        }

        int count = _itemList.Count;
        int maxSize = 1000;
        // The oldest pushed entries sit at the front and are dropped first. For example, 1200
        // stored items lose 200, which leaves the 1000 most recently pushed.
        if(count > maxSize)
        {
            int num = count - maxSize;
            for (int i = 0; i < num; i++)
            {
                _itemList.RemoveAt(0); 
            }
        }
    }
}
