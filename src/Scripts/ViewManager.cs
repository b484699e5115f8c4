/*
 * Keeps one loaded view object per view type, loads each on first request and caches it, and
 * tracks the current view plus a stack of earlier view types for going back. ShowView pushes the
 * current type and asks the old view to hide itself. It makes the new view current directly only
 * when no view is current; otherwise m_curView stays unchanged in that call. ShowChildView instead
 * switches at once and places the child in front by Z depth.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class ViewManager : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake, so the instance property returns null until this component has woken.
    /// </summary>
    static ViewManager m_instance;

	ViewBase m_curView;
	
	public GameObject dialogWindowPrefab;


    /// <summary>
    /// Cache filled lazily by GetView or ahead of time by PreLoadView, and emptied by DestoryView
    /// and DestoryAllUI.
    /// </summary>
    Dictionary<ViewType, ViewBase> m_typeViewDic = new Dictionary<ViewType, ViewBase>();
    /// <summary>
    /// Holds the types of views that were left, so ShowLastView can return to the most recent one.
    /// </summary>
    Stack<ViewType> m_viewStack = new Stack<ViewType>();

    public static ViewManager instance
    {
        get
        {
            return m_instance;
        }
    }

    public ViewBase curView
    {
        get
        {
            return m_curView;
        }

        set
        {
            m_curView = value;
        }
    }

    void Awake()
    {
        m_instance = this;
        // Keeps the cache, stack and current view alive across scene loads.
        DontDestroyOnLoad(this);
    }

	//先隐藏UI资源，后面需要用到的时候来调用
    void Start()
    {
        // The dialog window is created inactive under this manager; the instance is not stored
        // here.
        GameObject go = GameObject.Instantiate(dialogWindowPrefab) as GameObject;
        go.SetActive(false);
		
        go.transform.SetParent(transform);

        TransformUtilty.Reset(go.transform, true);
    }

    public void PushViewType(ViewType viewType)
    {
        m_viewStack.Push(viewType);
    }

    public void ClearViewStack()
    {
        m_viewStack.Clear();
    }

    public ViewBase ShowView(ViewType viewType, object[] args = null, Action cb = null)
    {
        ViewBase view = GetView(viewType);
        if (cb != null)
        {
            view.OnLoaded = cb;
        }
        // Reshowing the current view leaves the stack alone, though a given callback is still
        // assigned.
        if (m_curView == view)
        {
            return view;
        }
        else if (m_curView == null)
        {
            OldViewHideFinish(view, args);
        }
        else if (m_curView != null)
        {
            // Pushed before hiding so the outgoing view can be returned to later.
            m_viewStack.Push(m_curView.viewType);
            HideView(m_curView, view, args);
        }
        return view;
    }

    public ViewBase OldViewHideFinish(ViewBase view, params object[] args)
    {
        if (view == null)
        {
            return null;
        }
        // Guards against restarting the show sequence for a view that is already current.
        if (m_curView == view)
        {
            return view;
        }
        m_curView = view;
        view.BeginShowView(args);
        if (view.attachViewType != ViewType.None)
        {
            ShowAttachView(view);
        }
        Notification.Push(NotificationType.GuideEvent, GuideEvent.OpenView, (int)m_curView.viewType);
        return view;
    }

    ViewBase ShowAttachView(ViewBase view, params object[] args)
    {
        view.attachView = GetView(view.attachViewType);
        view.attachView.BeginShowView(args);
        return view.attachView;
    }

    public void HideView(ViewBase view, ViewBase newView, params object[] args)
    {
        // Recurses up the parent chain, stopping at a view that is its own parent or at the view
        // being shown.
        if (view.parentView != null && view.parentView != view && view.parentView != newView)
        {
            HideView(view.parentView, newView, args);
            view.parentView.HideView(newView, args);
        }
        view.HideView(newView, args);
    }

    public ViewBase ShowChildView(ViewType viewType, bool isAddDepth = true, float val = 1000f)
    {
        m_curView.UnbindUIEventListeners();
        ViewBase view = GetView(viewType);
        // With the current view at Z 0 and the default val of 1000, the child goes to Z -1000.
        TransformUtilty.SetPosZ(view.transform, m_curView.transform.localPosition.z - val, true);
        m_viewStack.Push(m_curView.viewType);
        ViewBase lastView = m_curView;
        m_curView = view;
        view.BeginShowViewAsChildView(lastView, isAddDepth);
        if (view.attachViewType != 0)
        {
            ShowAttachView(view);
        }
        Notification.Push(NotificationType.GuideEvent, GuideEvent.OpenView, (int)m_curView.viewType);
        return view;
    }

    public ViewBase ShowLastView(params object[] args)
    {
        if (m_viewStack.Count == 0)
        {
            return null;
        }
        // ShowView pushes the outgoing type again. With stack [A, B] and current C, count is 1; B
        // is popped, C is pushed, and Count 2 > 1 pops C.
        int count = m_viewStack.Count - 1;
        ViewBase view = ShowView(m_viewStack.Pop(), new object[] { "NoShowMusic" });
        if (m_viewStack.Count > count) m_viewStack.Pop();  // 不要顺序错了
        return view;
    }

    ViewBase GetView(ViewType viewType)
    {
        ViewBase viewBase;
        // A view is loaded and cached only on its first request.
        if (!m_typeViewDic.TryGetValue(viewType, out viewBase))
        {
            viewBase = LoadView(viewType);
            m_typeViewDic.Add(viewType, viewBase);
        }
        return viewBase;
    }

    ViewBase LoadView(ViewType viewType)
    {
        ViewBase viewBase;
        var obj = Singleton<ResourcesManager>.Instance.InstantiateGameObject(GetViewResPathByViewType(viewType));
        viewBase = obj.GetComponent<ViewBase>();
            
        viewBase.transform.SetParent(transform);
        TransformUtilty.Reset(viewBase.transform, true);
        return viewBase;
    }

    public void DestoryView(ViewType viewType)
    {
        ViewBase view;
        if (m_typeViewDic.TryGetValue(viewType, out view))
        {
            m_typeViewDic.Remove(viewType);
            GameObject.Destroy(view.gameObject);
        }
    }

    public IEnumerator PreLoadView(ViewType viewType)
    {
        ViewBase view;
        if (m_typeViewDic.TryGetValue(viewType, out view))
        {
            yield break;
        }

        // The lookup failed, so view is null here; this exits only when no view is current.
        if (m_curView == view)
        {
            yield break;
        }

        yield return StartCoroutine(Singleton<ResourcesManager>.Instance.AsyncLoad(GetViewResPathByViewType(viewType), obj =>
        {
            view = Singleton<ResourcesManager>.Instance.InstantiateObject(obj as GameObject).GetComponent<ViewBase>();
            view.name = obj.name;
            view.transform.SetParent(transform);
            TransformUtilty.Reset(view.transform, true);
            // Activating once runs the view's startup before it is hidden again.
            view.gameObject.SetActive(true);
            view.gameObject.SetActive(false);
            m_typeViewDic.Add(viewType, view);
        }));

        // 预加载过程中要执行一次，否则，会是动画卡住一小段时间。因为Awake中获取子节点信息卡住主线程
        if (viewType == ViewType.TestView)
        {
            view.gameObject.SetActive(true);
            yield return new WaitForEndOfFrame();
            view.gameObject.SetActive(false);
        }
    }

    string GetViewResPathByViewType(ViewType viewType)
    {
        // The indexer throws KeyNotFoundException for a type with no prefab path entry.
        var pretabPath = ViewDefine.s_viewPrefabPathDic[viewType];
        return pretabPath;
    }

    public void closeAllUI()
    {
        foreach (var kv in m_typeViewDic)
        {
            // HomeView and views already hidden are skipped; the stack and current view are left
            // as they are.
            if (kv.Key != ViewType.HomeView && kv.Value.isHided == false)
            {
                kv.Value.HideView(null, new object[] { "0" });
            }
        }
    }

    public void DestoryAllUI()
    {
        foreach (var kv in m_typeViewDic)
        {
            GameObject.Destroy(kv.Value.gameObject);
        }
        // Cleared after the loop, since changing a Dictionary while enumerating it throws.
        m_typeViewDic.Clear();
        ClearViewStack();
        m_curView = null;
    }
}
