/*
 * Child view shown after a level-up: opening it pushes the scene music notification, and its only
 * handler, on the close button, switches DataManager back to home mode.
 */
using UnityEngine;

public class LevelUpRewardView : ViewBase
{
    public override ViewType viewType
    {
        get { return ViewType.LevelUpRewardView; }
    }

    public static LevelUpRewardView instance
    {
        get
        {
            return m_instance;
        }
    }

    public GameObject CloseBtn;

    public Animation MainAnimation;


    private static LevelUpRewardView m_instance;

    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true)
    {
        Debugger.LogWarnning("FInd");
        base.BeginShowViewAsChildView(parentView, isAddDepth);
        Notification.Push<string>(NotificationType.Sounds, 1, "scene music01");
    }

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
        {
            return false;
        }
        UIEventListener.Get(CloseBtn).onClick = OnClickCloseBtn;
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(CloseBtn).onClick = null;
    }

    void OnClickCloseBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Leaves through a mode switch to home instead of ViewManager.ShowLastView, which
        // LevelUpTipView's close button uses.
        DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
    }


}
