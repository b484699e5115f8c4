using System;
using System.Collections;

// Switches the game mode behind the loading screen, then opens the mode's panel (new UI) or view (old UI).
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
        if (isClearAll)
        {
            // the last mode's popups (result, tips) close with it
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

    // The mode says it has loaded when its state machine leaves its load state.
    private IEnumerator AsynLoadMode(ModeType mode)
    {
        IsShowing = true;
        modeLoadFinish = false;
        ModeManager.instant.ChangeMode(mode);
        while (!modeLoadFinish)
        {
            yield return null;
        }
    }

    private void Finish(Action callback)
    {
        IsShowing = false;
        if (callback != null)
        {
            callback();
        }
    }
}
