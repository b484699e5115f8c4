/*
 * Name-entry screen. It plays music on show and binds only the confirm button. On confirm it sends
 * a non-empty name through DataManager's guest-naming coroutine, and the success callback moves
 * the guide from the title to home.
 */
using UnityEngine;


public class EnterNameView : ViewBase {
	
	
	public GameObject ConfirmBtn;
	
	/// <summary>
    /// 主动画
    /// </summary>
    public Animation MainAnimation;

    public UIInput NameInput;

    /// <summary>
    /// 实例
    /// </summary>
    private static EnterNameView m_instance;
	
	
	public override ViewType viewType
    {
        get { return ViewType.EnterNameView; }
    }
	public static EnterNameView instance
    {
        get { return m_instance; }
    }
	
	protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }
	
	protected override void Start () {
        base.Start();
	}
	
		
    //由其子类调用,开始显示视图动作—>动画播放完毕—》显示视图动作完毕
    public override void BeginShowView(object[] args) {
        base.BeginShowView(args);
        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "scene music01");

    }
	
	#region 绑定UI事件
    /// <summary>
    /// 绑定UI事件
    /// </summary>
    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners()) return false;

     

        UIEventListener.Get(ConfirmBtn).onClick = OnClickConfirmBtn;
       

        return true;
    }

    /// <summary>
    /// 移除UI事件绑定
    /// </summary>
    public override void UnbindUIEventListeners () {
        base.UnbindUIEventListeners();

        UIEventListener.Get(ConfirmBtn).onClick = null;
        
	}	
	
    #endregion
	    #region UI点击回调
  
    public void OnClickConfirmBtn(GameObject go)
    {
        PlayBtnClickSound();
        
		// Null or empty text only logs and returns, leaving the view open; a name of only spaces
		// passes this check.
		if(NameInput.value == null || NameInput.value == "" || NameInput.value == string.Empty)
		{
			DebugManager.Log("请输入角色名",DebugManager.DEBUG_TYPE.LOG);
			return;
		}
		
		print(NameInput.value);
        
        
        // Runs as a coroutine owned by this view. The first callback advances the guide to home
        // and the other four callbacks do nothing.
        StartCoroutine(DataManager.instant.GuestEnterName(NameInput.value, () =>
        {
            Singleton<GuideModel>.Instance.TitleToHome();
        }, () => { }, () => { }, () => { },() => { }));
    }

    #endregion
}
