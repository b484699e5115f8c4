/*
 * Child popup that lists awards. On show it refills from DataManager: GetAwardTipViewTitle decides
 * the title and which of the close and confirm buttons is visible. Old rows are destroyed and one
 * prefab instance is created per AwardData, then the table lays them out. Both buttons return to
 * the previous view.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetAwardTipView : ViewBase
{
    /// <summary>
    /// 标题
    /// </summary>
    public UILabel Title;

    /// <summary>
    /// 布局
    /// </summary>
    public UITable table;

    /// <summary>
    /// 预制
    /// </summary>
    public GameObject AwardPrefab;

    /// <summary>
    /// 按钮
    /// </summary>
    public GameObject CloseBtn;

    public GameObject ConfirmBtn;

    /// <summary>
    /// 主动画
    /// </summary>
    public Animation MainAnimation;

    /// <summary>
    /// 实例
    /// </summary>
    private static GetAwardTipView m_instance;

    /// <summary>
    /// 类型
    /// </summary>
    public override ViewType viewType
    {
        get { return ViewType.GetAwardTipView; }
    }

    /// <summary> 
    /// 实例
    /// </summary>
    public static GetAwardTipView instance
    {
        get { return m_instance; }
    }

    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }

    // Use this for initialization

    protected override void Start()
    {
        base.Start();
    }

    public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true)
    {
        base.BeginShowViewAsChildView(parentView, isAddDepth);
        GetAllUiData();
        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "scene music01");
    }
    #region 绑定UI事件
    /// <summary>
    /// 绑定UI事件
    /// </summary>
    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners()) return false;

        UIEventListener.Get(CloseBtn).onClick = OnClickCloseBtn;
        // Confirm and close share one handler, so either one goes back to the last view.
        UIEventListener.Get(ConfirmBtn).onClick = OnClickCloseBtn;


        return true;
    }

    /// <summary>
    /// 移除UI事件绑定
    /// </summary>
    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();

        UIEventListener.Get(CloseBtn).onClick = null;
        UIEventListener.Get(ConfirmBtn).onClick = null;
    }

    #endregion

    #region UI点击回调

    private void OnClickCloseBtn(GameObject go)
    {
        PlayBtnClickSound();
        ViewManager.instance.ShowLastView();
    }

    #endregion

    #region UI数据填充

    /// <summary>
    /// 获得所有UI数据
    /// </summary>
    public override void GetAllUiData()
    {
        // True selects the received-state title and shows only the confirm button; false selects
        // the preview title and shows only the close button.
        if (DataManager.instant.GetAwardTipViewTitle)
        {
            Title.text = "领取成功";
            CloseBtn.SetActive(false);
            ConfirmBtn.SetActive(true);
        }
        else
        {
            Title.text = "预览奖励";
            CloseBtn.SetActive(true);
            ConfirmBtn.SetActive(false);
        }
        // Clears earlier rows first so that reopening does not stack duplicates; an empty awards
        // list leaves the table empty.
        NGUITools.DestroyChildren(table.transform);
        List<AwardData> awardsList = DataManager.instant.awards;
        for (int i = 0; i < awardsList.Count; i++)
        {
            // Each row is parented to the table, and the Reposition call after the loop arranges
            // the rows.
            GameObject tempAward = (GameObject)GameObject.Instantiate(AwardPrefab, new Vector3(1.0f, 1.0f, 1.0f), Quaternion.identity, table.transform);
            // Only the label text and the sprite name are copied onto each Award component.
            tempAward.GetComponent<Award>().awardLabelText = awardsList[i].awardLabelText;
            tempAward.GetComponent<Award>().awardSpriteName = awardsList[i].awardSpriteName;
        }
        table.Reposition();
    }

    #endregion
}
