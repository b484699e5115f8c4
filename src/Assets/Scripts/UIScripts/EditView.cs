/*
 * Drives the layout-editing screen. On show it plays music, hides the map bar and the activate and
 * random buttons, selects layout 1 in MapModel and plays only the first map tab's tween forward.
 * Once every show tween has finished, OnPlayShowAnimEnd wires the buttons, unless the guide state
 * is 7, in which case it opens the guide view instead. Picking a map tab stores its 1-based
 * sibling index as the edited layout, rebuilds the current mode's entities from it and reveals the
 * activate button. The activate button sends that index to the server and then returns home.
 */
using UnityEngine;
using System.Collections.Generic;

public class EditView : ViewBase
{
    /// <summary>
    /// 按钮
    /// </summary>
    public GameObject ReturnBtn;

    public GameObject SaveBtn;

    /// <summary>
    /// 标题
    /// </summary>
    public UILabel TitleLabel;

    /// <summary>
    /// 主动画
    /// </summary>
    public Animation MainAnimation;

    /// <summary>
    /// 实例
    /// </summary>
    private static EditView m_instance;

    public GameObject RandomBuildBtn;

    public GameObject ActivateMapBtn;

    public GameObject Maps;

    public GameObject watchResult;

    public UILabel catStep;

    public GameObject changeMapBtn;
    /// <summary>
    /// 类型
    /// </summary>
    public override ViewType viewType
    {
        get { return ViewType.EditView; }
    }

    /// <summary> 
    /// 实例
    /// </summary>
    public static EditView instance
    {
        get { return m_instance; }
    }

    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }

	// Use this for initialization
	protected override void Start ()
    {
        DataManager.instant.isEdit = false;
        base.Start();
	}

	protected override void Update ()
    {
        base.Update();
	}
    
   

    /***由其子类调用,开始显示视图动作—>动画播放完毕—》显示视图动作完毕 */
    public override void BeginShowView(object[] args)
    {
        base.BeginShowView(args);

        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "scene music01");
        Maps.SetActive(false);
        ActivateMapBtn.SetActive(false);
        RandomBuildBtn.SetActive(false);
        // Layouts are numbered from 1 while children are numbered from 0, so layout 1 maps to
        // child 0 under Maps.
        MapModel.Instance.EditEnableLayout = 1;
        // Plays the first UIPlayTween of each tab in reverse, and the next step plays only the
        // selected tab forward. Every child needs at least one UIPlayTween for the [0] index to
        // succeed.
        for (int i = 0; i < Maps.transform.childCount; i++)
        {
            
            Maps.transform.GetChild(i).GetComponents<UIPlayTween>()[0].Play(false);
        }
        Maps.transform.GetChild(MapModel.Instance.EditEnableLayout - 1).GetComponents<UIPlayTween>()[0].Play(true);
    }

    /// <summary>
    /// Returns at once for an index of 0 or below; otherwise it logs the index and reads the
    /// solution list of that layout's defense info.
    /// </summary>
    private void HasStep(int index)
    {
        if (index <= 0)
        {
            return;
        }
        Debugger.LogWarnning("index >>>" + index);
        List<int> solution = UserModel.Instance.GetDefenseInfo(index).solution;
    }
    /// <summary>
    /// 绑定UI事件
    /// </summary>
    /// <returns></returns>
    public override bool BindUIEventListeners()
    {
        // Reports false and binds nothing here when the base class declines to bind.
        if (!base.BindUIEventListeners()) return false;

        UIEventListener.Get(ReturnBtn).onClick = OnClickReturnBtn;

        UIEventListener.Get(SaveBtn).onClick = OnClickSaveBtn;

        UIEventListener.Get(RandomBuildBtn).onClick = OnClickRandomBuildBtn;

        UIEventListener.Get(ActivateMapBtn).onClick = OnClickActivateMapBtn;

        UIEventListener.Get(changeMapBtn).onClick = OnClickChangeMap;
        UIEventListener.Get(watchResult).onClick = OnClickWatchResult;
        // All children of Maps share OnClickMapBarBtn; the handler tells the tabs apart by sibling
        // index.
        Transform tem = Maps.transform;
        for (int i = 0; i < tem.childCount; i++)
        {
            UIEventListener.Get(tem.GetChild(i).gameObject).onClick = OnClickMapBarBtn;
        }

        return true;
    }

    /// <summary>
    /// 移除UI事件绑定
    /// </summary>
    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();

        UIEventListener.Get(ReturnBtn).onClick = null;
        UIEventListener.Get(SaveBtn).onClick = null;
        UIEventListener.Get(RandomBuildBtn).onClick = null;
        UIEventListener.Get(ActivateMapBtn).onClick = null;

        UIEventListener.Get(changeMapBtn).onClick = null;
        UIEventListener.Get(watchResult).onClick = null;
        Transform tem = Maps.transform;
        for (int i = 0; i < tem.childCount; i++)
        {
            UIEventListener.Get(tem.GetChild(i).gameObject).onClick = null;
        }
    }

    private void OnClickWatchResult(GameObject go)
    {
        PlayBtnClickSound();
        Debugger.LogWarnning("Watch Result!");
        //去看历史
        NewSolutionView.FromTo = 1;
        DataManager.instant.TransformMode(TransformModeType.ToWatchResulut);

    }

    private void OnClickChangeMap(GameObject go)
    {
        PlayBtnClickSound();
        // The dialog's confirm action requests a map change and re-enters edit mode only from the
        // request's callback; cancel is null. The last argument is item 14 of the common constant
        // table, converted to int.
        NewTipView.Instance.ShowTip(TipType.LackRes, "更换地图", "确认更换地图吗?您将随机获得一张地图。\n重新布局并保存后，才会扣除钻石 ? ",
                                        () =>
                                        {
                                            NetMsgControl.Instance.RequestChangeMap(() =>
                                            {
                                                DataManager.instant.TransformMode(TransformModeType.ToEditMode);
                                            });
                                        }, null,
                                        3, System.Convert.ToInt32(TCommonConstantHorizManager.Instance.GetItem(14).value));
    }

    #region UI点击回调
    /// <summary>
    /// 回退按钮点击
    /// </summary>
    /// <param name="go"></param>
    /// 
    private void OnClickReturnBtn(GameObject go)
    {
        PlayBtnClickSound();
        DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
    }
    /// <summary>
    /// 保存按钮点击
    /// </summary>
    /// <param name="go"></param>
    private void OnClickSaveBtn(GameObject go)
    {
        PlayBtnClickSound();
    }

    private void OnClickRandomBuildBtn(GameObject go)
    {
        PlayBtnClickSound();
    }
    private void OnClickActivateMapBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Sends the layout picked by the last tab click, or 1 as set on show, and goes home only
        // when the request's callback runs.
        NetMsgControl.Instance.RequestEnableLayout(MapModel.Instance.EditEnableLayout, () =>
        {
            DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
        });
    }

    private void OnClickMapBarBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Converts the 0-based sibling index to a 1-based layout, so the third tab (index 2)
        // selects layout 3.
        int index = go.transform.GetSiblingIndex() + 1;
        ActivateMapBtn.SetActive(true);
        HasStep(index);
        // Stores the choice locally and loads that layout into MapModel. The current mode then
        // resets, deletes its entities, recreates them from the new layout and shows the danger
        // points.
        DataManager.instant.homeLocalData.LocalEnabledEditNum = index;
        MapModel.Instance.InitNewLayout(index);
        ModeManager.instant.currentMode.ResetParam();
        ModeManager.instant.currentMode.DeleteAllEntity();
        ModeManager.instant.currentMode.CreatAllEntity();
        ModeManager.instant.currentMode.ShowDangerPoints();
    }
    #endregion
    
    protected override void OnPlayShowAnimEnd()
    {
        // Counts finished show tweens. The block below runs once, when the count reaches
        // tweenList's size, and the counter is reset to 0 for the next show.
        tweenFinishCount++;
        if (tweenFinishCount == tweenList.Count)
        {
            tweenFinishCount = 0;
            // At guide state 7 the guide view opens as a child, and this view's buttons are left
            // unbound.
            if (DataManager.instant.homeLocalData.guideState == 7)
            {
                ViewManager.instance.ShowChildView(ViewType.GuideView, true, 1000f);
            }
            else
            {
                BindUIEventListeners();
            }
        }
    }
}
