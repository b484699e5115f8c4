/*
 * A registration screen that reads a user name and a password typed twice. It checks them locally,
 * then starts DataManager's Register coroutine and goes to the title view when that coroutine's
 * first callback runs. The return button also goes to the title view. Click listeners are attached
 * in BindUIEventListeners and cleared in UnbindUIEventListeners.
 */
using UnityEngine;

public class RegisterView : ViewBase
{
    #region 属性
    public override ViewType viewType
    {
        get
        {
            return ViewType.RegisterView;
        }
    }

    public static RegisterView instance
    {
        get
        {
            return m_instance;
        }
    }
    #endregion

    #region unity回调
    protected override void Awake()
    {
        base.Awake();
        // The static instance points at the RegisterView that awoke last.
        m_instance = this;
    }

    protected override void Start()
    {
        base.Start();
    }
    #endregion

    public override void BeginShowView(object[] args)
    {
        base.BeginShowView(args);
        // The scene music is started each time the view is shown.
        Notification.Push(NotificationType.Sounds, 1, "scene music01");
    }

    // 切换服务器
    public GameObject ReturnBtn;

    // 注册
    public GameObject RegisterBtn;

    // 主动画
    public Animation MainAnimation;

    // 输入账号名字
    public UIInput UnameInput;

    // 输入密码
    public UIInput NewPassWordInput;

    // 确认密码
    public UIInput NewPassWordConfirmInput;

    // 当前对象实例
    private static RegisterView m_instance;


    public UILabel IdLabel;

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
            return false;

        UIEventListener.Get(ReturnBtn).onClick = OnClickReturnBtn;
        UIEventListener.Get(RegisterBtn).onClick = OnClickRegisterBtn;
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(ReturnBtn).onClick = null;
        UIEventListener.Get(RegisterBtn).onClick = null;
    }

    private void OnClickReturnBtn(GameObject go)
    {
        PlayBtnClickSound();
        ViewManager.instance.ShowView(ViewType.TitleView);
    }

    public void OnClickRegisterBtn(GameObject go)
    {
        PlayBtnClickSound();

        // The checks run in order and stop at the first failure. Each failure is only written to
        // the debug log and is not shown to the player.
        if (UnameInput.value == string.Empty)
        {
            DebugManager.Log("用户名不能为空");
            return;
        }
        if (NewPassWordInput.value == string.Empty)
        {
            DebugManager.Log("密码不能为空");
            return;
        }
        if (NewPassWordConfirmInput.value == string.Empty)
        {
            DebugManager.Log("请确认密码");
            return;
        }

        // The passwords are compared only after both fields are known to be non-empty. For
        // example, "abc" and "abd" stop here.
        if (NewPassWordConfirmInput.value != NewPassWordInput.value)
        {
            DebugManager.Log("两次输入密码不一致");
            return;
        }
        // The request runs as a coroutine on this view, so it stops if the view's GameObject is
        // deactivated. Only the first of the three callbacks does anything: it switches to
        // TitleView. The other two are empty.
        StartCoroutine(DataManager.instant.Register(UnameInput.value, NewPassWordInput.value,
            () =>
            {
                ViewManager.instance.ShowView(ViewType.TitleView);
            }, () =>
            {
            },
            () =>
            {
            }));
    }
}
