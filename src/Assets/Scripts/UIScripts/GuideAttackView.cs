/*
 * Guide overlay for the attack step. On show it reveals the confirm tip, hides all four corner
 * arrows and plays music, while OnEnable sets the tip label's text. DisableBtn, the only bound
 * button, finds the first unit of type 301 in currentUnitsData and sets its animator's targetState
 * to 2. It then hides the tip and unbinds itself. The skip handler writes the tip state and text
 * into DataManager and opens the tip view as a child.
 */
using UnityEngine;


public class GuideAttackView : ViewBase {
	
	
	
	public GameObject ConfirmTip;
    private UILabel lb_comfirm;

	public GameObject LBArrow;
	public GameObject LTArrow;
	public GameObject RBArrow;
	public GameObject RTArrow;

	public GameObject DisableBtn;
	
	public GameObject SkipGuideBtn;
	
	
	/// <summary>
    /// 主动画
    /// </summary>
    public Animation MainAnimation;

    /// <summary>
    /// 实例
    /// </summary>
    private static GuideAttackView m_instance;
	
	
	public override ViewType viewType
    {
        get { return ViewType.GuideAttackView; }
    }
	public static GuideAttackView instance
    {
        get { return m_instance; }
    }
	
	
	
	protected override void Awake()
    {
        base.Awake();
        m_instance = this;
        // Cached in Awake from the child named Label, because OnEnable uses it.
        lb_comfirm = ConfirmTip.transform.GetComponent<UILabel>("Label");
    }
	
	protected override void Start () {
        base.Start();
	}

    protected override void OnEnable()
    {
        base.OnEnable();

        // Runs on every enable, so the label text is refreshed each time the view turns active.
        UIUtility.Safe_NGUI(ref lb_comfirm, StrUtil.GetText("点击闯入"));
    }
	
    //由其子类调用,开始显示视图动作—>动画播放完毕—》显示视图动作完毕
    public override void BeginShowView(object[] args) {
        base.BeginShowView(args);
        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "scene music02");
        GetAllUiData();
	} 
	
	
    #region 绑定UI事件
    /// <summary>
    /// 绑定UI事件
    /// </summary>
    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners()) return false;

        UIEventListener.Get(DisableBtn).onClick = OnClickDisableBtn;

        return true;
    }

    /// <summary>
    /// 移除UI事件绑定
    /// </summary>
    public override void UnbindUIEventListeners () 
	{
        base.UnbindUIEventListeners();

       UIEventListener.Get(DisableBtn).onClick = null;
	}	
	
    #endregion
   	

    #region UI数据填充

    /// <summary>
    /// 获得所有UI数据
    /// </summary>
    public override void GetAllUiData()
    {

        ConfirmTip.SetActive(true);
        LBArrow.SetActive(false);
        LTArrow.SetActive(false);
        RBArrow.SetActive(false);
        RTArrow.SetActive(false);

    }

    #endregion
	
	
	
	public void EnterNextGuide()
	{
		
	}
	
	
    #region UI点击回调
    private void OnClickSkipGuideBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Writes tip state 5 and the title and text into DataManager before the tip view opens.
        DataManager.instant.tipState = 5;
        DataManager.instant.tipTitle = "跳过引导";
        DataManager.instant.tipWord = "是否跳过引导？";
        ViewManager.instance.ShowChildView(ViewType.TipView, false, 1000f);

    }

    public void OnClickDisableBtn(GameObject go)
    {
        PlayBtnClickSound();
		Entity carEntity = null; 
		// Stops at the first entry of type 301, so when several match, the dictionary's
		// enumeration order decides which one is used.
		foreach(var d in DataManager.instant.currentUnitsData)
		{
			if(d.Value.type == 301)
			{
				carEntity = d.Key as Entity;
				break;
			}
		}
		carEntity.MainModelAnimator.SetInteger("targetState",2);
		ConfirmTip.SetActive(false);
		// Clears the handler directly, so later clicks do nothing.
		UIEventListener.Get(DisableBtn).onClick = null;
    }

    #endregion
}
