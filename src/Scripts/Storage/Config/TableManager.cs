/*
 * Base class for per-table singletons. Rows are parsed from the named table on first access and
 * cached both as an array and by Key, with a later duplicate key overwriting the earlier row.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class TableManager<T, U> : Singleton<U>, ITableManager where T : ITableItem, new() where U : new()
{
    private T[] m_items;
    private Dictionary<int, T> m_itemDic;

    public abstract string TableName();

    public object TableData { get { return GetAllItem(); } }

    public T[] GetAllItem()
    {
        if (m_items == null)
        {
            m_items = TableParser.Parse<T>(TableParser.ReadText(TableName()));
            m_itemDic = new Dictionary<int, T>();
            for (int i = 0; i < m_items.Length; i++)
            {
                m_itemDic[m_items[i].Key()] = m_items[i];
            }
        }
        return m_items;
    }

    public T GetItem(int key, bool logMissing = false)
    {
        T item;
        GetAllItem();
        // A missing key returns default(T), which is null for class rows; a warning is logged only
        // when asked.
        if (!m_itemDic.TryGetValue(key, out item) && logMissing)
        {
            Debug.LogWarning(TableName() + " has no row " + key);
        }
        return item;
    }
}
