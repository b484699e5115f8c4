/*
 * Switches game mode and then opens a panel or view, as coroutines for the caller to run.
 * AsynLoadMode asks ModeManager to change mode and waits frame by frame until other code sets
 * modeLoadFinish true. IsShowing stays true from then until just before the finishing callback.
 * The show and hide helpers only flip IsShowing around a one-frame wait.
 */
using System;
using System.Collections;

/// <summary>
/// 加载中切换模式,然后打开模式的界面
/// </summary>
public class LoadingView
{
    public static readonly LoadingView instance = new LoadingView();

    public bool IsShowing;
    public bool modeLoadFinish;
    public bool oldViewHideFinih;

    public IEnumerator AsynLoadModeAndNewView(ModeType mode, string panelName, Action callback = null)
    {
        return AsynLoadModeAndNewView(mode, panelName, true, callback);
    }

    public IEnumerator AsynLoadModeAndNewView(ModeType mode, string panelName, bool isClearAll, Action callback = null)
    {
        yield return AsynLoadMode(mode);
        // isClearAll is also passed on to ShowUI.
        if (isClearAll)
        {
            //上个模式的弹窗一起关闭
            Singleton<UIMgr>.Instance.CloseAllUI(true);
        }
        Singleton<UIMgr>.Instance.ShowUI(panelName, null, null, isClearAll);
        Finish(callback);
    }

    public IEnumerator AsynLoadModeAndView(ModeType mode, ViewType viewType, Action callback = null)
    {
        yield return AsynLoadMode(mode);
        ViewManager.instance.ShowView(viewType);
        Finish(callback);
    }

    public IEnumerator AsyncShowLoading(Action callback)
    {
        IsShowing = true;
        yield return null;
        callback();
    }

    public IEnumerator AsyncHideLoading(Action callback)
    {
        yield return null;
        IsShowing = false;
        callback();
    }

    //状态机离开加载状态即加载完成
    private IEnumerator AsynLoadMode(ModeType mode)
    {
        IsShowing = true;
        // The flag is cleared before ChangeMode so that a true value left from an earlier load
        // cannot end the wait at once.
        modeLoadFinish = false;
        ModeManager.instant.ChangeMode(mode);
        // The wait has no timeout; it ends only when modeLoadFinish becomes true.
        while (!modeLoadFinish)
        {
            yield return null;
        }
    }

    private void Finish(Action callback)
    {
        // IsShowing is cleared before the callback runs, so the callback already sees loading as
        // finished.
        IsShowing = false;
        if (callback != null)
        {
            callback();
        }
    }
}
