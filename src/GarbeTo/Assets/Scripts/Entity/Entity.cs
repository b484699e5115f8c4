/*
 * Base behaviour for a home-scene building that shows an upgrade countdown, a level label and an
 * upgrade effect for one ElementDataInfo. InitInfo must supply the data before UpdateTag does
 * anything. UpdateTag then calls UpdateUpgradeTag, which refreshes the countdown and, once the
 * time is overdue, sends a finish request through NetMsgControl. OnUpgradeFinished, BeginUpgrade
 * and OnCancleUpgrade switch the upgrade tag's first child and EffectUpgrading on or off.
 * Subclasses override ActivateTrueModel and UpdateTag to add their own display.
 */
using UnityEngine;

public class Entity : MonoBehaviour
{

    public UpgradeTag UpgradeTag;
    public LevelTag LevelTag;
    public FullTag FullTag;
    public ChooseTag ChooseTag;
    public GetGoldTag GetGoldTag;
    public GetKeyTag GetKeyTag;
    public TurnTag TurnTag;
    public CanGetGoldTag CanGetGoldTag;
    public CanGetCupTag CanGetCupTag;
    public IceAttackTag IceAttackTag;
    public LifeReduceTag LifeReduceTag;
    public ArrowTag ArrowTag;
    public SkinnedMeshRenderer MainModelSkin;
    public GameObject ShadowGo;
    public GameObject BgLight;
    public GameObject EffectUpgrading;
    public Animator MainModelAnimator;
    public Transform ModelsParent;

    public int enableModelIndex;
    /// <summary>
    /// Set by InitInfo; while it is still null, UpdateTag returns at once.
    /// </summary>
    protected ElementDataInfo _info;

    void Start()
    {
        // When no effect object is assigned in the scene, one is obtained from UIUtility.Control
        // under this object.
        if (EffectUpgrading == null)
        {
            EffectUpgrading = UIUtility.Control("blueAndYellowSpiritEffect",
                                      gameObject);
        }
    }

    public virtual void UpdateTag()
    {
        if (_info == null)
        {
            return;
        }
        if (DataManager.instant.serving == true)
            return;

        //更新时间
        UpdateUpgradeTag();


    }

    /// <summary>
    /// 更新升级标签
    /// </summary>
    public virtual void UpdateUpgradeTag()
    {

        // The countdown is driven only while the element is upgrading and HomeMode with its open
        // home view is showing; otherwise the tag keeps its last state.
        if (_info.IsUpgrade &&
            ModeManager.instant.currentMode != null &&
            ModeManager.instant.currentMode is HomeMode && NewHomeView.Instance.IsOpen)
        {
            long num = _info.UpgradeLeftTime;


            // During the guide a negative remaining time is shown as zero, and the -100 check
            // below is skipped, so no finish request is sent while the guide runs.
            if (Singleton<GuideModel>.Instance.showGuide && num < 0)
                num = 0;
            UpgradeTag.LeftTimeLabel.text = TimeUtility.TimeToDHMS(num, false);

            UpgradeTag.LeftTimeLabel.gameObject.SetActive(num > 0);

            // The bar is the remaining value divided by the cost time and then by 1000; for
            // example 30000 remaining with a cost time of 60 gives 0.5.
            UpgradeTag.LeftTimeBar.value = num * 1f / _info.GetUpgradeCostTime() / 1000;
            // Gold and stone creator types are left out here because ResProducer.UpdateTag chooses
            // among its own effects for them.
            if (_info.type != UnitType.GoldCreator&&_info.type != UnitType.StoneCreator) 
            { 
            if (!EffectUpgrading.activeInHierarchy) EffectUpgrading.SetActive(true);
            }
            // Once the remaining time reaches -100 or below, a finish request is sent unless this
            // OnlyId is already in the upgrade list. The failure callback removes the id, so a
            // later call can send the request again.
            if (num <= -100 && !Singleton<GuideModel>.Instance.showGuide)
            {
                if (Singleton<ElementModel>.Instance.IsInUpgradeList(_info.OnlyId))
                {
                    return;
                }
                // The second argument is 1 for a level-0 element and 2 otherwise; on success
                // OnUpgradeFinished runs.
                Singleton<NetMsgControl>.Instance.RequestAccelerateUpgradeElement(_info.OnlyId, (_info.Level == 0 ? 1 : 2), 4, () =>
                {
                    OnUpgradeFinished();
                }, () =>
                {
                    //移除
                    Singleton<ElementModel>.Instance.RemoveUpgradeList(_info.OnlyId);

                }, true);
            }
        }

    }
    /// <summary>
    /// 升级完成
    /// </summary>
    public void OnUpgradeFinished()
    {
        // Acts only in HomeMode; in any other mode the tag and effect keep their state.
        if (ModeManager.instant.currentMode != null && ModeManager.instant.currentMode is HomeMode)
        {
            //转入升级结束动画
            Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "finishUnits");

            EffectManager.instant.CreateEffect(EffectType.Upgrade, transform.position);
            LevelTag.LevelLabel.text = _info.Level + string.Empty;
            LevelTag.LongClick.text = StrUtil.GetText("长按");
            // The model level comes from DataManager.FormatLevel; the base ActivateTrueModel is
            // empty, so only subclasses change the model.
            ActivateTrueModel(DataManager.instant.FormatLevel(_info.Level));
            //显示第N级模型

            //主界面升级特效停止
            if (EffectUpgrading != null) EffectUpgrading.SetActive(false);
            //打开升级标签
            LevelTag.Pos.SetActive(true);
            // Hiding the upgrade tag's first child undoes what BeginUpgrade showed.
            TransformUtilty.SetActive(UpgradeTag.transform.GetChild(0), false);
            NewHomeView.Instance.Refresh();
        }
    }
    /// <summary>
    /// 取消升级 就是取消正在升级的状态
    /// </summary>
    public void OnCancleUpgrade()
    {
        TransformUtilty.SetActive(UpgradeTag.transform.GetChild(0), false);
        if (EffectUpgrading != null) EffectUpgrading.SetActive(false);
    }
    /// <summary>
    /// 开始升级
    /// </summary>
    public virtual void BeginUpgrade()
    {
        TransformUtilty.SetActive(UpgradeTag.transform.GetChild(0), true);
        if (EffectUpgrading != null) EffectUpgrading.SetActive(true);
    }
    /// <param name="ModelLevel">Model level.</param>
    public virtual void ActivateTrueModel(int ModelLevel)
    {
    }
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="data">Data.</param>
    public virtual void InitInfo(ElementDataInfo data)
    {
        // Only stores the reference; ResProducer calls this first so _info is set before it reads
        // the type.
        _info = data;
    }
}
