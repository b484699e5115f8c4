/*
 * Plays the guide story one line at a time. Each GetAllUiData call clears TextParent and creates a
 * Text instance holding the entry at index in ConfigDataGuideContext.id_taskDic. It sets that
 * instance's first TweenAlpha delay from the entry's Time, chains GetAllUiData to the tween's
 * finish, and advances index. When index reaches the dictionary count, or Skip is clicked,
 * finished asks GuideModel to message the server if the guide is at step 0.
 */
using UnityEngine;

public class GuideStoryView : ViewBase {
	
	/// <summary>
	/// Key of the next entry to show in id_taskDic; it is incremented after each line is created.
	/// </summary>
	public int index;
	
	public GameObject Text;
	
	public Transform TextParent;
	
	public GameObject SkipBtn;
	
    private UILabel lb_skip;
	/// <summary>
    /// 主动画
    /// </summary>
    public Animation MainAnimation;

    /// <summary>
    /// 实例
    /// </summary>
    private static GuideStoryView m_instance;
	
	
	public override ViewType viewType
    {
        get { return ViewType.GetAwardTipView; }
    }
	public static GuideStoryView instance
    {
        get { return m_instance; }
    }
	
	
	
	protected override void Awake()
    {
        base.Awake();
        m_instance = this;

        lb_skip = SkipBtn.transform.GetComponent<UILabel>("Label");
    }
	
	protected override void Start () {
        base.Start();
	}
	
	void Update()
	{
	}
    //由其子类调用,开始显示视图动作—>动画播放完毕—》显示视图动作完毕
    public override void BeginShowView(object[] args) {
        base.BeginShowView(args);
      
       
        
		GetAllUiData();
		 // Music stops after the first line has been set up.
		 Notification.Push(NotificationType.Sounds, SoundsEvent.StopMusic);
	} 
	
	
    #region 绑定UI事件
    /// <summary>
    /// 绑定UI事件
    /// </summary>
    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners()) return false;

        UIEventListener.Get(SkipBtn).onClick = OnClickSkipBrn;
       

        return true;
    }

    /// <summary>
    /// 移除UI事件绑定
    /// </summary>
    public override void UnbindUIEventListeners () {
        base.UnbindUIEventListeners();

        UIEventListener.Get(SkipBtn).onClick = null;
        
	}	
	
    #endregion
	public void OnClickSkipBrn(GameObject go)
	{
		finished();
	}
   	

    #region UI数据填充

    /// <summary>
    /// 获得所有UI数据
    /// </summary>
    public override void GetAllUiData()
    {
        NGUITools.DestroyChildren(TextParent);

        // Compares against Count, so keys are expected to run from 0 to Count-1; for example, with
        // 3 entries, index 3 ends the story.
        if (index >= ConfigDataGuideContext.id_taskDic.Count)
        {
           
            finished();
            
            return;
        }
        GameObject guideText = GameObject.Instantiate(Text, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity, TextParent) as GameObject;
        guideText.GetComponent<UILabel>().text = StrUtil.GetText(ConfigDataGuideContext.id_taskDic[index].Text);
        lb_skip.text = StrUtil.GetText("跳过");
        // The entry's Time becomes the fade's start delay, which controls how long the line waits
        // before its tween runs.
        guideText.GetComponents<TweenAlpha>()[0].delay = ConfigDataGuideContext.id_taskDic[index].Time;
        // Chains a new delegate on the fresh instance, so the next line appears only after this
        // line's fade finishes.
        guideText.GetComponents<TweenAlpha>()[0].onFinished.Add(new EventDelegate(this, "GetAllUiData"));
        index++;
        
    }

    public void finished()
    {
        // Sends only at guide step 0; at any other step, ending or skipping does nothing here.
        if (Singleton<GuideModel>.Instance.curStep == 0)
        {
            Singleton<GuideModel>.Instance.sendMessageToServer();
        }
    }
    #endregion

	
}
