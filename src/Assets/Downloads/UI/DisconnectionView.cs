/*
 * Drives a child view shown when the connection is lost. Its one button logs in again with the
 * guest id, password and phone number stored in PlayerPrefs. A successful login clears the
 * disconnection flag and returns from the title to home, and a failed login logs a network error.
 * When the view hides, it waits until every hide tween has finished before deactivating itself and
 * telling ViewManager.
 */
using UnityEngine;
using System;
[AddComponentMenu("Scripts/Views/DisconnectionView")]
public class DisconnectionView : ViewBase {

    public GameObject reConnectionBtn;
    public Animation MainAnimation;

    private static DisconnectionView m_instance;

    public override ViewType viewType
    {
        get { return ViewType.Shop_GardView; }
    }

    public static DisconnectionView instance
    {
        get
        {
            return m_instance;
        }
    }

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
        base.BeginShowViewAsChildView(parentView, isAddDepth);
        this.GetAllUiData();
        // Restarts the scene music01 track whenever the view opens as a child view.
        Notification.Push<string>(NotificationType.Sounds, (int)SoundsEvent.PlayMusic, "scene music01");
    }

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
        {
            return false;
        }
        UIEventListener.Get(reConnectionBtn).onClick = OnClickReConnectionBtn;
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(reConnectionBtn).onClick = null;
    }

    void OnClickReConnectionBtn(GameObject go)
    {
        PlayBtnClickSound();
        //重新获取

        StartCoroutine(DataManager.instant.Login(PlayerPrefs.GetString("kGuestId"), PlayerPrefs.GetString("GuestPassWord"), PlayerPrefs.GetString("kPhoneNum"),
        () => {
            // The disconnection flag is cleared before the home transition starts.
            DataManager.instant.disconnection = false;
            Singleton<GuideModel>.Instance.TitleToHome();
        },
        () =>
        {
            DebugManager.Log("网络异常", DebugManager.DEBUG_TYPE.ERROR);
        },
        () =>
        {

        },
        () =>
        {

        }, () =>
        {

        }));
    }

    public override void GetAllUiData()
    {


    }

    protected override void OnPlayHideAnimEnd(ViewBase newView, object[] args)
    {
        // Each finished hide tween calls this method, and the teardown below runs only on the last
        // one.
        tweenFinishCount++;

        Debug.Log("隐藏动画完成数:" + tweenFinishCount);

        if (tweenFinishCount == tweenList.Count)
        {
            // Resetting the count here lets the next hide animation count from zero.
            tweenFinishCount = 0;

            // Passing "0" as the first argument keeps the view active. The object cast turns this
            // into a reference comparison, so only the same interned "0" instance, such as a
            // string literal, matches.
            if (args == null || args.Length == 0 || args[0] != (object)"0")
            {
                gameObject.SetActive(false);
                mIsHided = true;
            }

            HideAttachView();

            // ViewManager is told the old view has finished hiding only after the attached views
            // are hidden.
            ViewManager.instance.OldViewHideFinish(newView, args);
        }
    }
}
