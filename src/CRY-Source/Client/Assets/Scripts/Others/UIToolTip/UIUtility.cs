/*
 * Static helpers for NGUI screens: finding child controls by name, wiring click, press, drag,
 * select and toggle callbacks, filling popup lists, creating or reusing AItemBase wrappers around
 * GameObjects, placing widgets by pivot, and setting sprite, label and texture content. Most
 * lookups go through Control, which searches a transform's descendants by name. Most creation goes
 * through CreateItem or CreateItemNoClone, which build a wrapper with Activator and bind it with
 * setObj. The CreateItems methods treat a caller-owned list as a pool: wrappers are reused by
 * index, extra ones are cloned from a template, and surplus ones are hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;

/// <summary>
/// UI工具类。
/// 增加了一些用于快捷识别和查找UI中的控件的快捷方法。
/// 运用控件名字键值对的方式进行快捷访问。
/// 包括UIPopupList等常用UI控件。
/// </summary>
public class UIUtility
{
    #region EventDelgate
    //为UIEvent添加一个方法
    public static void AddFuncToEventList(ref List<EventDelegate> evtList, EventDelegate.Callback act)
    {
        // A null list or callback is ignored; otherwise the callback is appended, so adding the
        // same one twice makes it run twice.
        if (null == evtList || null == act)
        {
            return;
        }
        EventDelegate evt = new EventDelegate(act);
        evtList.Add(evt);
    }
    #endregion

    #region 类型转化
    /// <summary>
    /// UIPopList使用C#类型
    /// </summary>
    /// <typeparam name="?">类型</typeparam>
    /// <param name="pop">UIPopupList</param>
    public static void BindClassToPopUp<T>(UIPopupList pop)
    {
        #region 错误判定
        if (null == pop)
        {
            return;
        }
        #endregion
        Type type = typeof(T);
        // Type.GetFields with no binding flags returns only public fields, so only their names
        // reach the popup, appended after any items already there.
        FieldInfo[] fieldInfos = type.GetFields();
        if (null != fieldInfos && fieldInfos.Length != 0)
        {
            for (int i = 0; i < fieldInfos.Length; i++)
            {
                pop.AddItem (fieldInfos[i].Name);
            }
        }
    }


    /// <summary>
    /// 把类转化为对应的Item
    /// 方便赋值
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="name"></param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static T BindClassToGameObj<T>(string name, GameObject parent) where T : AItemBase
    {
        #region 错误判定
        if (null == parent)
        {
            return default(T);
        }
        #endregion
        // Resolves the name among parent's descendants first; a missing parent or a missing child
        // yields null instead of a wrapper.
        GameObject obj = UIUtility.Control(name, parent);
        #region 错误判定
        if (null == obj)
        {
            return default(T);
        }
        #endregion
        return BindClassToGameObj<T>(obj);
    }

    /// <summary>
    /// 通过一个gameobject初始化一个类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="gameObj"></param>
    /// <returns></returns>
    public static T BindClassToGameObj<T>(GameObject gameObj) where T : AItemBase
    {
        #region 错误判定
        if (null == gameObj)
        {
            return default(T);
        }
        #endregion
        // T needs a public parameterless constructor for Activator; setObj then attaches the new
        // wrapper to the given GameObject.
        T item = Activator.CreateInstance<T>();
        item.setObj(gameObj);
        return item;
    }

    public static T GetComponent<T>(Transform trans, string name) where T : Component
    {
        // Returns null both when no descendant has that name and when the found one has no T
        // component.
        Transform t = UIUtility.Control(name, trans);
        #region  错误判定
        if(null == t)
        {
            return default(T);
        }
        #endregion
        return t.GetComponent<T>();
    }
    #endregion

    #region 绑定UI事件
    /// <summary>
    /// UIPopList使用C#枚举类型
    /// </summary>
    /// <typeparam name="?">类型</typeparam>
    /// <param name="pop">UIPopupList</param>
    public static void BindEnumToPop<T>(UIPopupList pop)
    {
        #region 错误判定
        if (null == pop)
        {
            return;
        }
        #endregion
        // Adds the name of each value in the order Enum.GetValues returns, which follows the
        // numeric values rather than declaration order.
        foreach (var item in System.Enum.GetValues(typeof(T)))
        {
            pop.AddItem(item.ToString());
        }
    }


    /// <summary>
    /// 绑定装备筛选PopUpList.
    /// </summary>
    /// <param name="pop">绑定的目标</param>
    /// <param name="itemStr">内容结构</param>
    public static void BindPopUp(UIPopupList pop, string[] itemStr)
    {
        #region 错误判定
        // A null or empty array leaves the popup untouched; items are appended in array order.
        if (null == pop || null == itemStr || 0 == itemStr.Length)
        {
            return;
        }
        #endregion
        for (int i = 0; i < itemStr.Length; i++)
        {
            pop.AddItem(itemStr[i]);
        }
    }

    public static void BindPopUp(UIPopupList pop, List<string> itemList)
    {
        #region 错误判定
        if (null == itemList || 0 == itemList.Count)
        {
            return;
        }
        #endregion
        // A null popup is handled by the array overload.
        BindPopUp(pop, itemList.ToArray());
    }
    #endregion

    #region 绑定按钮事件
    //绑定按钮点击事件（文件名）
    public static GameObject BindClickEvent(Transform trans, string name, UIEventListener.VoidDelegate call, bool needCD = true)
    {
        #region 错误判定
        if (null == trans)
        {
            return null;
        }
        #endregion

        // Returns the bound descendant, or null when the parent or the named child is missing.
        Transform t = UIUtility.Control(name, trans);
        #region 错误判定
        if (null == t)
        {
            return null;
        }
        #endregion
        return BindClickEvent(t.gameObject, call, needCD);
    }
    
    //绑定物体拖拽事件
    public static UITexture BindDragEvent(Transform trans, string name, UIEventListener.VectorDelegate call)
    {
        #region 错误判定
        if (null == trans)
        {
            return null;
        }
        #endregion

        Transform t = UIUtility.Control(name, trans);
        #region 错误判定
        if (null == t)
        {
            return null;
        }
        #endregion
        // Only a descendant carrying a UITexture gets the drag callback; otherwise nothing is
        // bound and null is returned.
        UITexture texture = t.GetComponent<UITexture>();
        if(texture != null)
        {
            UIEventListener.Get(texture.gameObject).onDrag = call;
        }

        return texture;
    }

    //绑定toggle方法
    public static UIToggle BindToggleEvent(Transform trans, string name, EventDelegate.Callback call)
    {
        #region 错误判定
        if (null == trans)
        {
            return null;
        }
        #endregion

        Transform t = UIUtility.Control(name, trans);
        #region 错误判定
        if (null == t)
        {
            return null;
        }
        #endregion
        return BindToggleEvent(t.gameObject, call);
    }

    //绑定toggle
    public static UIToggle BindToggleEvent(GameObject obj, EventDelegate.Callback call)
    {
        #region 错误判定
        if (null == obj)
        {
            return null;
        }
        #endregion

        UIToggle toggle = obj.GetComponent<UIToggle>();
        // Appends to onChange, so binding the same toggle repeatedly runs the callback once per
        // binding.
        toggle.onChange.Add(new EventDelegate(call));
        return toggle;
    }

    //绑定按钮点击事件（GameObject）
    public static GameObject BindClickEvent(GameObject obj, UIEventListener.VoidDelegate call, bool needCD = true)
    {
        #region 错误判定
        if (null == obj)
        {
            return null;
        }
        #endregion
        // Assignment replaces any earlier click handler rather than adding to it.
        UIEventListener.Get(obj).onClick = call;

        //加入按钮冷却处理
        if (needCD)
        {
            // An existing ButtonCDEvent is reused so repeated binding does not stack cooldown
            // components; FindComponent runs in both cases.
            ButtonCDEvent cdEvent = obj.GetComponent<ButtonCDEvent>();
            if (cdEvent == null)
            {
                cdEvent = obj.AddComponent<ButtonCDEvent>();             
            }
            cdEvent.FindComponent();            
        }
        return obj;
    }

    //移除按钮点击事件（GameObject）
    public static void RemoveClickEvent(GameObject obj)
    {
        #region 错误判定
        if (null == obj)
        {
            return;
        }
        #endregion
        // Only the click callback is cleared; a ButtonCDEvent added by BindClickEvent stays on the
        // object.
        UIEventListener.Get(obj).onClick = null;
    }

    //移除点击事件（文件名）
    public static void RemoveClickEvent(Transform trans, string name)
    {
        #region 错误判定
        if (null == trans)
        {
            return;
        }
        #endregion

        Transform t = UIUtility.Control(name, trans);
        #region 错误判定
        if (null == t)
        {
            return;
        }
        #endregion

        RemoveClickEvent(t.gameObject);
    }

    /// <summary>
    /// 绑定Select事件
    /// </summary>
    /// <returns></returns>
    public static GameObject BindSelectEvent(Transform trans, string name, UIEventListener.BoolDelegate call)
    {
        #region 错误判定
        if (null == trans)
        {
            return null;
        }
        #endregion

        Transform t = UIUtility.Control(name, trans);
        #region 错误判定
        if (null == t)
        {
            return null;
        }
        #endregion

        // Replaces any previous select handler on the found object.
        UIEventListener.Get(t.gameObject).onSelect = call;
        return t.gameObject;
    }

    /// <summary>
    /// 默认通过名字来查找GameObject
    /// </summary>
    /// <param name="name"></param>
    /// <param name="gameObj"></param>
    public static GameObject Control(string name, GameObject gameObj)
    {
        #region 错误判定
        if (null == gameObj)
        {
            return null;
        }
        #endregion
        //先找同级       
        Transform t = UIUtility.Control(name, gameObj.transform);
        #region 错误判定
        if (t == null)
        {
            return null;
        }
        #endregion
        return t.gameObject;
    }

    /// <summary>
    /// Search order: first the direct children in index order, then a recursive search into each
    /// child in turn. The root itself is never matched, and a match under an earlier child wins
    /// over a shallower one under a later child. For example, with children A and B, an X nested
    /// anywhere under A is returned before an X that is a direct child of B.
    /// </summary>
    public static Transform Control(string name, Transform gameObj)
    {
        #region 错误判定
        if (null == gameObj || 0 == gameObj.childCount)
        {
            return null;
        }
        #endregion
        //先找同级       
        for (int i = 0; i < gameObj.childCount; i++)
        {
            Transform t = gameObj.GetChild(i);            
            if (t.name.Equals(name))
            {                
                return t;
            }
        }
        //如果没有再下一级找
        for (int i = 0; i < gameObj.childCount; i++)
        {
           Transform t = Control(name, gameObj.GetChild(i));
           if (null != t)
           {
               return t;
           }
        }

        return null;
    }

    /// <summary>
    /// 按键按下
    /// </summary>
    public static GameObject BindPressEvent(Transform trans, string name, UIEventListener.BoolDelegate call)
    {
        #region 错误判定
        if (null == trans)
        {
            return null;
        }
        #endregion

        Transform t = UIUtility.Control(name, trans);
        #region 错误判定
        if (null == t)
        {
            return null;
        }
        #endregion
        return BindPressEvent(t.gameObject, call);
    }

    public static GameObject BindPressEvent(GameObject obj, UIEventListener.BoolDelegate call)
    {
        #region 错误判定
        if (null == obj)
        {
            return null;
        }
        #endregion
        // Replaces any previous press handler.
        UIEventListener.Get(obj).onPress = call;
        return obj;
    }
    #endregion 绑定UI事件

    //设定碰撞组件是否打开
    public static void SetDisable(GameObject obj, bool isDisable)
    {
        #region 错误判定
        if (null == obj)
        {
            return;
        }
        #endregion
        // The flag is written straight to Collider.enabled, so passing true turns the collider on;
        // objects without a Collider are left alone.
        Collider t = obj.transform.GetComponent<Collider>();
        #region  错误判定
        if (t != null)
        {
            t.enabled = isDisable;
        }
        #endregion
    }
    #region 创建关系
    /// <summary>
    /// 添加子物体
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="child"></param>
    public static void Attach(Transform trans, GameObject child, bool isIncludeScale = false)
    {
        // Setting Transform.parent keeps the world pose, so local position and rotation are zeroed
        // afterwards to sit on the parent's origin; scale is reset only when isIncludeScale is
        // true.
        child.transform.parent = trans;
        child.transform.localPosition = Vector3.zero;
        child.transform.localRotation = Quaternion.identity;
        if(isIncludeScale)
        {
            child.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// 添加Unknow划为子物体
    /// </summary>
    public static GameObject Attach(GameObject parent, string childName)
    {
        // Loads the prefab from a Resources path under UI/ and instantiates a copy under parent,
        // then activates it and resets its local pose and scale.
        GameObject go = NGUITools.AddChild(parent.gameObject, Resources.Load("UI/"+childName) as GameObject);
        go.SetActive(true);
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    //设定父物体的位置
    public static GameObject Attach(Transform parent, GameObject ui)
    {
        // Instantiates a copy of ui under parent; the object passed in is not moved, and the copy
        // is activated only after its local pose is reset.
        GameObject go = NGUITools.AddChild(parent.gameObject, ui);
        go.transform.SetParent(parent.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        return go;
    }
    #endregion

    #region 创建方式
    /// <summary>
    /// 通过一个gameobject作为克隆创建目标并且放入类中.c#类需要继承自AItemBase
    /// 返回对应的类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="obj"></param>
    /// <returns></returns>
    public static T CreateItem<T>(GameObject obj, Transform parent) where T : AItemBase
    {
        #region 错误判定
        if (null == obj)
        {
            return default(T);
        }
        #endregion
        // The template itself is not changed; the clone is activated and has its local position,
        // rotation and scale reset under parent before being wrapped.
        GameObject go = GameObject.Instantiate(obj) as GameObject;
        go.SetActive(true);
        UIUtility.Attach(parent, go, true);
        T item = Activator.CreateInstance<T>();
        item.setObj(go);
        return item;
    }

    /// <summary>
    /// 创建类而不进行copy 默认使用本身物体作为克隆目标
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="trans"></param>
    /// <param name="parent"></param>
    /// <returns></returns>
    public static T CreateItemNoClone<T>(Transform trans, string name) where T : AItemBase
    {
        #region 错误判定
        if (null == trans)
        {
            return default(T);
        }
        #endregion
        // Wraps an existing descendant found by name instead of cloning; returns null when the
        // parent or the name is missing.
        Transform t = UIUtility.Control(name, trans);
        #region  错误判定
        if (null == t)
        {
            return default(T);
        }
        #endregion
        return CreateItemNoClone<T>(t.gameObject);
    }

    public static T CreateItemNoClone<T>(GameObject obj) where T:AItemBase
    {
        #region 错误判定
        if (null == obj)
        {
            return default(T);
        }
        #endregion
        // The object is activated before wrapping, so the wrapper starts visible.
        obj.SetActive(true);
        T item = Activator.CreateInstance<T>();
        item.setObj(obj);
        return item;
    }

    /// <summary>
    /// Each Safe_ helper does nothing for a null item; taking the item by ref lets the hide and
    /// destroy helpers clear the caller's own field.
    /// </summary>
    public static void Safe_ActiveItem<T>(ref T item, bool isActive = true) where T : AItemBase
    {
        if (!(null == item))
        {
            item.IsActive = isActive;
        }
    }

    public static void Safe_HideItem<T>(ref T item, bool isClear=true) where T : AItemBase
    {
        if (!(null == item))
        {
            // Hides without destroying; with isClear the caller's reference is dropped, so the
            // object stays in the scene but is no longer reachable through that field.
            item.IsActive = false;
            if (isClear)
                item = null;
        }
    }

    public static void Safe_DestoryItem<T>(ref T item, bool isClear = true) where T : AItemBase
    {
        if (!(null == item))
        {            
            item.Destroy();
            // With isClear false, the caller keeps a reference to the destroyed wrapper.
            if(isClear)
                item = null;
        }
    }

    public static void Safe_ClearItem<T>(ref T item) where T : AItemBase
    {
        if (!(null == item))
        {
            // Calls Clear on the wrapper but keeps the caller's reference, unlike the hide and
            // destroy helpers.
            item.Clear();
        }
    }
    #endregion

    #region 循序使用
    /// <summary>
    /// 批量创建目标。
    /// 会按照排列顺序根据数据来创建UI。并且完成初始化
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="list"></param>
    /// <param name="dataList"></param>
    public static void CreateItems<T, U, C>(ref List<T> list, List<U> dataList, GameObject cloneObj, Transform parent, Action<T,U> itemAction = null,  Action<T,U> refreshAction = null)
        where T : AItemBase
        where C:T
    {
        //通常这个时候需要隐藏旧的内容
        if (null != list && 0 != list.Count)
        {
            // Every pooled item is hidden first; only those that receive data below are shown
            // again.
            for (int i = 0; i < list.Count; i++)
            {
                T item = list[i];
                item.IsActive = false;
            }
        }
        #region 错误判定
        if (null == dataList || 0 == dataList.Count)
        {
            return;
        }
        #endregion

        T target = null;

        for (int i = 0; i < dataList.Count; i++)
        {
            // Example: a pool of 5 and 3 data entries reuses items 0 to 2 and leaves 3 and 4
            // hidden; 7 entries clone two new C items named 5 and 6.
            if (i >= list.Count)
            {
                //克隆出目标
                target = (T)CreateItem<C>(cloneObj, parent);
                target.m_gameobj.name = i.ToString();
                //这里处理初始化时的数据。比如设置点击回调
                if (null != itemAction)
                {
                    // itemAction runs only for newly cloned items, so one-time setup such as click
                    // callbacks is not repeated on reuse; refreshAction runs for every shown item.
                    itemAction(target, dataList[i]);
                }
                list.Add(target);
            }
            else
            {
                target = list[i];
            }

            target.IsActive = true;
            target.Refresh<U>(dataList[i]);
            if (null != refreshAction)
            {
                refreshAction(target, dataList[i]);
            }
        }
    }

    public static void CreateItems<T, U>(ref List<T> list, List<U> dataList, GameObject cloneObj, Transform parent, Action<T, U> itemAction = null, Action<T> refreshAction = null)  where T : AItemBase
    {
        #region 排错
        //例如有3个格子，而传入清理的只有2个
        //通常这个时候需要隐藏旧的内容
        if (null != list && 0 != list.Count)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].IsActive)
                {
                    T item = list[i];
                    item.IsActive = false;
                }
            }
        }

        #region 错误判定
        if (null == dataList || 0 == dataList.Count)
        {
            return;
        }
        #endregion
        #endregion
        int id = 0;
        T target = null;
        // With an empty pool, children already under parent are adopted without cloning. Because
        // id and list.Count both start at 0, the first child is skipped, and each later child is
        // wrapped and named by its child index.
        if (list.Count <= 0)
        {
            foreach (Transform item in parent)//list是UI格子,这里类似一个筛选器，如果下面不将隐藏的UI显示的话，
            {
                if (id > list.Count)
                {
                    target = CreateItemNoClone<T>(item.gameObject);
                    target.m_gameobj.name = id.ToString();
                    list.Add(target);
                }
                ++id;
            }
        }

        if (list.Count > 0)
        {
            for (int j = 0; j < list.Count; j++)
            {
                // Objects past the data count are deactivated directly, in addition to the
                // IsActive loop above.
                if (j >= dataList.Count)
                {
                    list[j].m_gameobj.SetActive(false);
                }
            }
        }

        for (int i = 0; i < dataList.Count; i++)//dataList是需要显示的Item
        {
            if (i >= list.Count)
            {
                //克隆出目标
                target = (T)CreateItem<T>(cloneObj, parent);
                target.m_gameobj.name = i.ToString();
                //这里处理初始化时的数据。比如设置点击回调
                if (null != itemAction)
                {
                    itemAction(target, dataList[i]);
                    
                }
                list.Add(target);
            }
            else
            {
                target = list[i];
            }

            
            if (!target.IsActive)
            {
                target.IsActive = true;
            }
            // dataIndex records the entry's position in dataList, and AddEventListener is called
            // on every refresh, not only on creation.
            target.dataIndex = i;
            target.AddEventListener();
            target.Refresh<U>(dataList[i]);
            if (null != refreshAction)
            {
                refreshAction(target);
            }
        }
    }

    public static void CreateItemsFix<T, U>(ref List<T> list, List<U> dataList, GameObject cloneObj, Transform parent, Action<T, U> itemAction = null, Action<T> refreshAction = null) where T : AItemBase
    {
        if (null != list && 0 != list.Count)
        {
            // Unlike CreateItems, only items beyond the data count are hidden, and items still in
            // use are never turned off first. Example: a pool of 5 with 3 entries hides items 3
            // and 4; an empty list hides all 5, while a null list hides none.
            if (null != dataList && dataList.Count < list.Count)
            {
                for (int i = dataList.Count; i < list.Count; i++)
                {
                    if (list[i].IsActive)
                    {
                        T item = list[i];
                        item.IsActive = false;
                    }
                }
            }
        }

        if (null == dataList || 0 == dataList.Count)
        {
            return;
        }

        T target = null;

        // 通过克隆数量与物体的数量创建TA们
        for (int i = 0; i < dataList.Count; i++)
        {
            // Reuse and cloning follow CreateItems: clones are named by index and itemAction runs
            // only on them.
            if (i >= list.Count)
            {
                //克隆出目标
                target = (T)CreateItem<T>(cloneObj, parent);
                target.m_gameobj.name = i.ToString();
                //这里处理初始化时的数据。比如设置点击回调
                if (null != itemAction)
                {
                    itemAction(target, dataList[i]);
                }
                list.Add(target);
            }
            else
            {
                target = list[i];
            }

            if (!target.IsActive)
            {
                target.IsActive = true;
            }

            // Every shown item is refreshed with its entry on each call, whether reused or new.
            target.Refresh<U>(dataList[i]);
            if (null != refreshAction)
            {
                refreshAction(target);
            }
        }
    }
    #endregion

    #region UI位置方法

    /// <summary>
    /// 判断左右
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="viewport"></param>
    /// <returns></returns>
    public static UIWidget.Pivot GetPivotByPos(Vector3 pos)
    {
        // Thresholds are in viewport space, 0 to 1 from the bottom-left. An x above 0.5 picks a
        // right pivot and below picks a left one; a y above 0.7 or below 0.3 makes it Top or
        // Bottom. Example: (0.8, 0.9) gives TopRight, and an x of exactly 0.5 falls through to
        // Center. Each call also logs the viewport point.
        Vector3 viewport = UICamera.currentCamera.WorldToViewportPoint(pos);
        Debug.Log(viewport);
        if (viewport.x > 0.5f && viewport.y > 0.7f)
        {
            return UIWidget.Pivot.TopRight;
        }
        if (viewport.x > 0.5f && viewport.y < 0.3f)
        {
            return UIWidget.Pivot.BottomRight;
        }
        if (viewport.x > 0.5f && (viewport.y <= 0.7f || viewport.y >= 0.3f))
        {
            return UIWidget.Pivot.Right;
        }

        if (viewport.x < 0.5f && viewport.y > 0.7f)
        {
            return UIWidget.Pivot.TopLeft;
        }
        if (viewport.x < 0.5f && viewport.y < 0.3f)
        {
            return UIWidget.Pivot.BottomLeft;
        }
        if (viewport.x < 0.5f && (viewport.y <= 0.7f || viewport.y >= 0.3f))
        {
            return UIWidget.Pivot.Left;
        }

        return UIWidget.Pivot.Center;
    }

    /// <summary>
    /// 设置为最左下
    /// </summary>
    /// <returns></returns>
    public static Vector3 GetBomLeftPos(Vector3 pos, Transform trans)
    {
        Vector3 viewport = UICamera.currentCamera.WorldToViewportPoint(pos);
        Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(trans);
        // Horizontally the point moves half the widget's width toward the screen centre: left on
        // the right half, right on the left half.
        float x = viewport.x > 0.5f ? pos.x - b.extents.x : pos.x + b.extents.x;
        float y = 0;
        // Checks whether a widget of this height placed above pos would cross the top of the
        // viewport. If so, it is pinned below the top edge; otherwise its centre sits half a
        // height above pos. The returned z is always 1.
        Vector3 viewport1 = UICamera.currentCamera.WorldToViewportPoint(pos + Vector3.up * b.size.y);
        if (viewport1.y > 1)
        {
            //超过上边界
            y = UICamera.currentCamera.ViewportToWorldPoint(new Vector3(0, 1, 1)).y - b.extents.y;
        }
        else
        {
            y = pos.y + b.extents.y;
        }
        return new Vector3(x, y, 1);
    }

    /// <summary>
    /// 获得边界点的位置
    /// </summary>
    /// <param name="pivot"></param>
    /// <returns></returns>
    public static Vector3 GetBoundPosition(Transform trans, UIWidget.Pivot pivot)
    {
        // Offsets from trans.position, not the bounds centre, by half the absolute widget size
        // toward the pivot. Example: extents (40, 20) with TopLeft give position plus (-40, 20,
        // 0). Center and any other pivot return Vector3.zero rather than the position.
        Bounds b = NGUIMath.CalculateAbsoluteWidgetBounds(trans);
        switch (pivot)
        {
            case UIWidget.Pivot.Top:
                return trans.position + (Vector3.up * b.extents.y);
            case UIWidget.Pivot.Left:
                return trans.position + (Vector3.left * b.extents.x);
            case UIWidget.Pivot.Right:
                return trans.position + (Vector3.right * b.extents.x);
            case UIWidget.Pivot.Bottom:
                return trans.position + (Vector3.down * b.extents.y);
            case UIWidget.Pivot.TopLeft:
                return trans.position + (Vector3.left * b.extents.x) + (Vector3.up * b.extents.y);
            case UIWidget.Pivot.TopRight:
                return trans.position + (Vector3.right * b.extents.x) + (Vector3.up * b.extents.y);
            case UIWidget.Pivot.BottomLeft:
                return trans.position + (Vector3.down * b.extents.y) + (Vector3.left * b.extents.x);
            case UIWidget.Pivot.BottomRight:
                return trans.position + (Vector3.down * b.extents.y) + (Vector3.right * b.extents.x);
        }
        return Vector3.zero;
    }

    /// <summary>
    /// 计算相对关系。获得对应锚点的位置
    /// </summary>
    /// <param name="trans1"></param>
    /// <param name="pivot1"></param>
    /// <param name="trans2"></param>
    /// <param name="pivot2"></param>
    /// <returns></returns>
    public static Vector3 GetRelativePos(Transform trans1, UIWidget.Pivot pivot1, Transform trans2, UIWidget.Pivot pivot2)
    {
        float worldX = 0;
        float worldY = 0;
        Bounds b1 = NGUIMath.CalculateRelativeWidgetBounds(trans1);
        BoxCollider box = trans2.GetComponent<BoxCollider>();
        // Builds an offset in trans1's local space. The first switch moves against pivot2 by
        // trans2's collider extents, the second moves toward pivot1 by trans1's widget extents,
        // and the sum is added to trans1's bounds centre. Example: pivot2 Left with a collider
        // extents.x of 20 and pivot1 Right with a widget extents.x of 50 give x = 70.
        switch (pivot2)
        {
            case UIWidget.Pivot.Top:
                worldX = 0;
                worldY = -box.extents.y;
                break;
            case UIWidget.Pivot.Left:
                worldX = box.extents.x;
                worldY = 0;
                break;
            case UIWidget.Pivot.Right:
                
                worldX = -box.extents.x;
                worldY = 0;
                break;
            case UIWidget.Pivot.Bottom:
                worldX = 0;
                worldY = box.extents.y;
                break;
            case UIWidget.Pivot.TopLeft:
                worldX = box.extents.x;
                worldY = -box.extents.y;
                break;
            case UIWidget.Pivot.TopRight:
                worldX = -box.extents.x;
                worldY = -box.extents.y;
                break;
            case UIWidget.Pivot.BottomLeft:
                worldX = box.extents.x;
                worldY = box.extents.y;
                break;
            case UIWidget.Pivot.BottomRight:
                worldX = -box.extents.x;
                worldY = box.extents.y;
                break;
        }
        switch (pivot1)
        {
            case UIWidget.Pivot.Top:
                worldY += b1.extents.y;
                break;
            case UIWidget.Pivot.Left:
                worldX -= b1.extents.x;
                break;
            case UIWidget.Pivot.Right:
                worldX += b1.extents.x;
                break;
            case UIWidget.Pivot.Bottom:
                worldY -= (b1.extents.y);
                break;
            case UIWidget.Pivot.TopLeft:
                worldX -= b1.extents.x;
                worldY += b1.extents.y;
                break;
            case UIWidget.Pivot.TopRight:
                worldX += b1.extents.x;
                worldY += b1.extents.y;
                break;
            case UIWidget.Pivot.BottomLeft:
                worldX -= b1.extents.x;
                worldY -= b1.extents.y;
                break;
            case UIWidget.Pivot.BottomRight:
                worldX += b1.extents.x;
                worldY -= b1.extents.y;
                break;
        }
        // TransformPoint converts the local result into a world position.
        return trans1.TransformPoint (b1.center + new Vector3(worldX, worldY, 0));
    }
    #endregion

    #region UI symbol处理函数
    /// <summary>
    /// 自动判定头截取文字
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    public static void WrapLabelText(UILabel label, string text)
    {
        // Only labels set to ClampContent are handled; a null label or null text also returns
        // without changes.
        if (null == label || null == text || UILabel.Overflow.ClampContent != label.overflowMethod)
        {
            return;
        }
        label.text = text;

        string originText = string.Empty;
        // When the text does not fit the label height, the last character of the fitted part is
        // replaced with an ellipsis. Example: fitted text abcdef becomes abcde...
        bool isWrap = label.Wrap(text, out originText, label.height);
        if (!isWrap)
        {
            originText = originText.Substring(0, originText.Length - 1);
            originText += "...";
        }
        label.text = originText;
    }
    public static void Safe_SetSpriteName(GameObject obj, string name)
    {
        if (null == obj)
        {
            return;
        }
        var sprite = obj.GetComponent<UISprite>();
        if (null == sprite)
        {
            return;
        }
        // Goes through Safe_NGUI, so an empty name leaves the current sprite unchanged.
        Safe_NGUI(ref sprite, name);
    }

    /// <summary>
    /// 安全设定NGUI组件，检查组件对象是否合法，检查参数是否合法
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="ui"></param>
    /// <param name="text"></param>        
    public static void Safe_NGUI<T>(ref T ui, object text)
    {
        if (null == ui)
        {
            return;
        }
        // Null content is allowed only for UITexture, where it clears mainTexture; for other types
        // it logs an error. An empty string returns silently and keeps the old value.
        if (null == text && !(ui is UITexture))
        {
            Debug.LogError(string.Format("设定{0}数据为空！", ui.ToString()));
            return;
        }
        if(text is string && string.IsNullOrEmpty (text.ToString()))
        {
            return;
        }
        // Dispatches by runtime type: sprites go through Safe_Sprite, labels take text.ToString()
        // so numbers work too, and textures take the value cast to Texture; any other component
        // type is left unchanged.
        if (ui is UISprite)
        {
            UISprite sp = ui as UISprite;
            Safe_Sprite(sp, text);
        }
        else if (ui is UILabel)
        {
            (ui as UILabel).text = text.ToString();
        }
        else if (ui is UITexture)
        {
            (ui as UITexture).mainTexture = (Texture)text;
        }
    }

    public static void Safe_Sprite(UISprite sp, object text)
    {
        if (text is string)
        {
            // The sprite name is set before the atlas check; if the current atlas is null or lacks
            // that name, AtlasMgr supplies an atlas looked up by the same name.
            sp.spriteName = text.ToString();
            //图集中查找不到这个名字的话则按名字切换图集
            bool isHas = null != sp.atlas && -1 != sp.atlas.spriteList.FindIndex(t => (t.name == text.ToString()));
            if (!isHas)
            {
                sp.atlas = MonoSingleton<AtlasMgr>.Instance.GetAtlasByName(text.ToString());
            }
        }
        else if (text is int)
        {
            // An int is resolved to a sprite name by AtlasMgr; any other content type changes
            // nothing.
            sp.spriteName = MonoSingleton<AtlasMgr>.Instance.GetIconByID(sp, (int)text);
        }
    }
    /// <summary>
    /// 按照模型来滚动
    /// </summary>
    /// <param name="point"></param>
    /// <param name="Grid"></param>
    public static void UIScrollToPivot(UIGrid Grid, UIWidget.Pivot Pivot)
    {
        if (Grid.gameObject == null)
            return;
        // Scrolling applies only when a parent panel clips its content, and the scroll view is
        // reset before moving.
        var panel = NGUITools.FindInParents<UIPanel>(Grid.gameObject);
        if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
        {
            var scrollView = panel.GetComponent<UIScrollView>();
            scrollView.ResetPosition();
            // GetPivotOffset runs from 0 at the bottom-left to 1 at the top-right, while a drag
            // amount y of 0 is the top, hence 1 - offset.y. Example: Top gives offset (0.5, 1) and
            // drag amounts (0.5, 0).
            Vector2 offset = NGUIMath.GetPivotOffset(Pivot);
            scrollView.SetDragAmount(offset.x, 1 - offset.y, false);
            scrollView.SetDragAmount(offset.x, 1 - offset.y, true);
        }
    }
    #endregion
    #region 错误调试
    /// <summary>

    /// 返回完整的父物体结构
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="isIncludeSelf">是否包含自己的名字</param>
    /// <returns></returns>
    public static string GetParentPath(Transform trans, bool isIncludeSelf = true)
    {
        #region 错误判定
        if (null == trans)
        {
            return string.Empty;
        }
        #endregion
        // Walks up to the root, prepending each name with a slash, so the result ends in a slash.
        // Example: Btn under Panel under Root gives Root/Panel/Btn/, or Root/Panel/ without self.
        Transform t = isIncludeSelf ? trans : trans.parent;
        string path = string.Empty;
        while (null != t)
        {
            path = string.Format("{0}/{1}", t.name, path);
            t = t.parent;
        }
        return path;
    }
    #endregion

    
    public static void Snap_Sprite(UISprite sprite, float size = 1f, bool resetPos = false)
    {
        // Free aspect lets width and height change independently; MakePixelPerfect restores the
        // sprite's native size, which is then scaled and rounded up. Example: 37 by 20 at size 1.5
        // becomes 56 by 30.
        sprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        sprite.MakePixelPerfect();
        sprite.width = Mathf.CeilToInt(sprite.width * size);
        sprite.height = Mathf.CeilToInt(sprite.height * size);

        if (resetPos)
            sprite.transform.localPosition = Vector3.zero;
    }


    /// <summary>
    /// 设置UI层级事件触发
    /// </summary>
    /// <param name="camera">需要设置的UICamera</param>
    /// <param name="canTouch">是否可以触发</param>
    public static void SetUITouchEvent(UICamera camera, bool canTouch = true)
    {
        #region 错误判定
        if(camera == null)
        {
            return;
        }
        #endregion
        
        // Touch and mouse input are switched together on the given UI camera; a null camera is
        // ignored.
        camera.useTouch = canTouch;
        camera.useMouse = canTouch;
    }
}
