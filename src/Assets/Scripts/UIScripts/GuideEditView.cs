/*
 * Guide version of the edit screen, with no buttons of its own: on show it plays music and, at
 * guide state 7, opens the guide view as a child above itself.
 */
using UnityEngine;

public class GuideEditView : ViewBase {
	
	/// <summary>
    /// 主动画
    /// </summary>
    public Animation MainAnimation;

    /// <summary>
    /// 实例
    /// </summary>
    private static GuideEditView m_instance;
	
	
	public override ViewType viewType
    {
        get { return ViewType.GuideEditView; }
    }
	public static GuideEditView instance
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
        
        GetAllUiData();
        
	} 
	#region 绑定UI事件
    /// <summary>
    /// 绑定UI事件
    /// </summary>
    public override bool BindUIEventListeners()
    {
        // Binds nothing beyond what the base binds.
        if (!base.BindUIEventListeners()) return false;

  
        return true;
    }

    /// <summary>
    /// 移除UI事件绑定
    /// </summary>
    public override void UnbindUIEventListeners () 
	{
        base.UnbindUIEventListeners();

        
	}	
	
    #endregion
    #region UI数据填充

    /// <summary>
    /// 获得所有UI数据
    /// </summary>
    public override void GetAllUiData()
    {
       
        // Other guide states add nothing to this view.
        if (DataManager.instant.homeLocalData.guideState == 7)
		{
			ViewManager.instance.ShowChildView(ViewType.GuideView, true, 1000f);
		}
    }

    #endregion

	
}
