/*
 * A menu screen with three buttons. Return shows the title view, while attack and edit each run a
 * loading-view coroutine that loads a mode and its view. Showing the view pushes a sound
 * notification, and button handlers are set when listeners are bound and cleared when they are
 * unbound.
 */
using UnityEngine;

public class TestView : ViewBase 
{
    public GameObject ReturnBtn;
    public GameObject AttackBtn;
    public GameObject EditBtn;
    // 动画
    public Animation MainAnimation;


	// single instance

	private static TestView m_instance;
	public static TestView instance { get { return m_instance; } }


    #region func

    public override ViewType viewType { get { return ViewType.TestView; } }


	protected override void Awake()
	{
		base.Awake();
		// The static points at the most recently awoken instance.
		m_instance = this;
	}
	
	protected override void Start()
	{
		base.Start();
	}

	
	
	public override void BeginShowView(object[] args)
	{
		base.BeginShowView(args);
		
		Notification.Push(NotificationType.Sounds, 1, "scene music01");
	}
	
	
	
	
	
	public override bool BindUIEventListeners()
	{
		// If the base binding fails, no button gets a handler and false is returned.
		if(!base.BindUIEventListeners()) return false;
		
		UIEventListener.Get(ReturnBtn).onClick = OnClickReturnBtn;
        UIEventListener.Get(AttackBtn).onClick = OnClickAttackBtn;
        UIEventListener.Get(EditBtn).onClick = OnClickEditBtn;
		
		return true;
	}
	
	public override void UnbindUIEventListeners()
	{
		base.UnbindUIEventListeners();
		
		// Nulling onClick drops the handlers assigned when listeners were bound.
		UIEventListener.Get(ReturnBtn).onClick = null;
        UIEventListener.Get(AttackBtn).onClick = null;
        UIEventListener.Get(EditBtn).onClick = null;
	}
	
	private void OnClickReturnBtn(GameObject go)
	{
		PlayBtnClickSound();
		
		ViewManager.instance.ShowView(ViewType.TitleView, null, null);
	}

    private void OnClickAttackBtn(GameObject go)
    {
        PlayBtnClickSound();
        // The coroutine is started on this view, so it stops if this object is disabled or
        // destroyed.
        StartCoroutine(LoadingView.instance.AsynLoadModeAndView(ModeType.attackMode, ViewType.AttackView, null));
    }

    private void OnClickEditBtn(GameObject go)
    {
        PlayBtnClickSound();
        StartCoroutine(LoadingView.instance.AsynLoadModeAndView(ModeType.editMode, ViewType.EditView, null));
    }
	
	#endregion
}
