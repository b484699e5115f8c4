/*
 * Confirmation popup for giving up an attack. When shown as a child it fills in the cup count from
 * DataManager.CountCupWithStarLevel and plays music. No returns to the previous view. Yes hides
 * this view and calls GiveUp on AttackingView.instance, so an AttackingView must already exist.
 */
using UnityEngine;

public class GiveUpTipView : ViewBase
{
    /// <summary>
    /// 主动画
    /// </summary>
    public Animation MainAnimation;

    /// <summary>
    /// 实例
    /// </summary>
    private static GiveUpTipView m_instance;

    public GameObject YesBtn;

    public GameObject NoBtn;

    public UITable Table;
    #region 奖杯

    public UILabel lostCups;

    #endregion
    /// <summary>
    /// 类型
    /// </summary>
    public override ViewType viewType
    {
        get { return ViewType.GiveUpTipView; }
    }

    /// <summary> 
    /// 实例
    /// </summary>
    public static GiveUpTipView instance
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
        Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "scene music02");
    }
    #region 绑定UI事件
    /// <summary>
    /// 绑定UI事件
    /// </summary>
    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners()) return false;

        UIEventListener.Get(NoBtn).onClick = OnClickNoBtn;
        UIEventListener.Get(YesBtn).onClick = OnClickYesBtn;

        return true;
    }

    /// <summary>
    /// 移除UI事件绑定
    /// </summary>
    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();

        UIEventListener.Get(NoBtn).onClick = null;
        UIEventListener.Get(YesBtn).onClick = null;
    }

    #endregion

    #region UI点击回调

    private void OnClickNoBtn(GameObject go)
    {
        PlayBtnClickSound();
        ViewManager.instance.ShowLastView();
    }

    private void OnClickYesBtn(GameObject go)
    {
        PlayBtnClickSound();
        HideView();
        AttackingView.instance.GiveUp();
    }

    #endregion

    #region UI数据填充

    /// <summary>
    /// 获得所有UI数据
    /// </summary>
    public override void GetAllUiData()
    {
        // All four SafeInts start at 0 and are filled through ref; only cup is displayed.
        SafeInt cup = 0;
        SafeInt initialGold = 0;
        SafeInt gpGold = 0;
        SafeInt bpGold = 0;
        // Passes star level 0 and false, and shows only the cup result.
        DataManager.instant.CountCupWithStarLevel(ref cup, ref initialGold, ref gpGold, ref bpGold, 0, false);

        string str = cup.ToString();
        lostCups.text = str;
        // Resizes the label to fit its new text before the table recomputes the layout.
        lostCups.MakePixelPerfect();
        Table.Reposition();

    }

    #endregion
}
