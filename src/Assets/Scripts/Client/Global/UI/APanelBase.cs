/*
 * Drives a panel's lifecycle. ShowUI creates the prefab under the UIRoot on first use, activates
 * it and adds listeners only when it was closed, refreshes, fires OnOpenEvent and then plays the
 * show tweens. CloseUI removes the listeners, tells UIMgr and plays the tweens backwards.
 * canControl blocks clicks from the start of either animation until the show finishes. The four
 * callback fields are one-shot: each is cleared just before it is invoked.
 */
using System;
using UnityEngine;

/// <summary>
/// 界面基类:首次显示时加载 Resources/UI/界面名
/// </summary>
public abstract class APanelBase
{
    public string m_strPanelViewName;
    public GameObject m_gameobj;
    public Transform Trans;
    //资源栏
    public AccountBaseGroup accountGroup;

    //弹出层:显示时不关闭其它界面
    public bool isFilm;
    public bool IsFirstOrder;
    public bool m_IsKeepOpen;
    public bool isCommon;
    public bool isAutoClose;
    //动画播放中不响应点击
    public bool canControl;

    public GameObject alb;
    public UITweener[] TweenPos;

    public Action<APanelBase> OnOpenEvent;
    public Action<APanelBase> OnCloseEvent;
    public Action<APanelBase> OnCloseDoneCallBack;
    public Action OnCloseTweenDone;

    public bool IsOpen
    {
        get { return m_gameobj != null && m_gameobj.activeSelf; }
    }

    public virtual void ShowUI(string uiName, bool isPlayTween = true)
    {
        // Read before creation, so a freshly built panel counts as opening.
        bool opening = !IsOpen;
        if (m_gameobj == null)
        {
            m_gameobj = UIUtility.Attach(GameObject.FindObjectOfType<UIRoot>().gameObject, uiName);
            m_gameobj.name = uiName;
            Trans = m_gameobj.transform;
            Init();
        }
        if (opening)
        {
            m_gameobj.SetActive(true);
            // Happens only on opening, so calling ShowUI on an open panel refreshes it without
            // adding listeners twice.
            AddEventListener();
        }
        Refresh();
        if (OnOpenEvent != null)
        {
            Action<APanelBase> call = OnOpenEvent;
            // Cleared before invoking, so the handler may register a new callback for the next
            // open.
            OnOpenEvent = null;
            call(this);
        }
        if (isPlayTween)
        {
            PlayShowAnim();
        }
        else
        {
            OpenOver();
        }
    }

    public virtual void Init()
    {
        alb = Control("alb");
        TweenPos = m_gameobj.GetComponents<UITweener>();
        accountGroup = new AccountBaseGroup();
    }

    protected virtual void PlayShowAnim()
    {
        canControl = false;
        foreach (UITweener tween in TweenPos)
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
        if (TweenPos.Length > 0)
        {
            // Only the first tweener's finish re-enables clicks; other tweeners that are still
            // running are not awaited.
            TweenPos[0].SetOnFinished(OpenOver);
        }
        else
        {
            OpenOver();
        }
    }

    void OpenOver()
    {
        canControl = true;
        OnOpenOverEvent();
    }

    public virtual void OnOpenOverEvent()
    {
    }

    public virtual void CloseUI()
    {
        // A closed, pause-hidden or destroyed panel returns here and fires no callbacks.
        if (!IsOpen)
        {
            return;
        }
        RemoveEventListener();
        Singleton<UIMgr>.Instance.RemoveByClose(this);
        PlayHideAnim();
    }

    public void CloseUINow()
    {
        if (!IsOpen)
        {
            return;
        }
        RemoveEventListener();
        Singleton<UIMgr>.Instance.RemoveByClose(this);
        // Skips the hide animation and runs the close callbacks at once.
        CloseDone();
    }

    protected virtual void PlayHideAnim()
    {
        canControl = false;
        foreach (UITweener tween in TweenPos)
        {
            tween.PlayReverse();
        }
        if (TweenPos.Length > 0)
        {
            TweenPos[0].SetOnFinished(CloseDone);
        }
        else
        {
            CloseDone();
        }
    }

    void CloseDone()
    {
        if (OnCloseTweenDone != null)
        {
            Action call = OnCloseTweenDone;
            OnCloseTweenDone = null;
            call();
        }
        if (OnCloseDoneCallBack != null)
        {
            Action<APanelBase> call = OnCloseDoneCallBack;
            OnCloseDoneCallBack = null;
            call(this);
        }
        // Runs after both callbacks: OnCloseTweenDone first, then OnCloseDoneCallBack, then
        // deactivation and OnCloseEvent.
        OnDisable();
    }

    //关闭结束
    public virtual void OnDisable()
    {
        if (m_gameobj != null)
        {
            m_gameobj.SetActive(false);
        }
        if (OnCloseEvent != null)
        {
            Action<APanelBase> call = OnCloseEvent;
            OnCloseEvent = null;
            call(this);
        }
    }

    public void StartPauseHide()
    {
        // Pause hiding only toggles activity and changes no listeners or callbacks. IsOpen reads
        // false in the meantime.
        m_gameobj.SetActive(false);
    }

    public void EndPauseHide()
    {
        m_gameobj.SetActive(true);
    }

    public virtual void Destroy()
    {
        GameObject.Destroy(m_gameobj);
        // Nulling the reference makes the next ShowUI rebuild the prefab and call Init again.
        m_gameobj = null;
        Trans = null;
    }

    public void ResetData()
    {
        OnOpenEvent = null;
        OnCloseEvent = null;
        OnCloseDoneCallBack = null;
        OnCloseTweenDone = null;
    }

    public virtual void Clear()
    {
    }

    public virtual void Refresh()
    {
    }

    public virtual void Refresh<T>(T data)
    {
    }

    public virtual void RefreshLabel()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void AddEventListener()
    {
    }

    public virtual void RemoveEventListener()
    {
    }

    public virtual void OnClick(GameObject obj)
    {
    }

    public virtual void OnHandle(BaseEvent evt)
    {
    }

    public bool CanClick()
    {
        // canControl starts false, so a panel ignores clicks until its first show completes.
        return canControl;
    }

    public GameObject Control(string name)
    {
        // Lookups need the panel object that ShowUI builds.
        return UIUtility.Control(name, m_gameobj);
    }

    public T GetComponent<T>(string name) where T : Component
    {
        return UIUtility.GetComponent<T>(Trans, name);
    }
}
