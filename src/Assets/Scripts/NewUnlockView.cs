/*
 * Runs the door-unlock step before a battle: it shows the stone cost, a shield tip in PVP and an
 * unlock button. Pressing unlock compares the player's stone with costStone and then either offers
 * to buy the shortfall or sends the begin-battle request. On server success the door animation
 * plays and _isNeedPlayClose is cleared, so a later hide skips the reverse tweens.
 * OnUnlockFinished rewinds the door, closes the panel and opens the attacking view, which starts
 * the battle unless the guide is showing. Refresh derives costStone from the door level in PVP or
 * from the PVE item otherwise.
 */
using UnityEngine;

public class NewUnlockView : APanelBase
{
    GameObject Button_Close;
    GameObject Button_Unlock;
    GameObject Button_ShieldTips;
    UILabel Label_CostStone;
    public GameObject Effect_Unlock;
    Animation Anim_OpenDoor;
    UILabel Label_close;
    UILabel Label_shieldTips;
    UILabel Label_open;
    UITable table;
    GameObject Stone;

    /// <summary>
    /// Called from the attacking view's guide event only while isGuideOpen is true, after which
    /// isGuideOpen is cleared.
    /// </summary>
    public System.Action GuideUnLockCall;
    /// <summary>
    /// Set on PVP begin-battle success or through GuideDoUnlock.
    /// </summary>
    public bool isGuideOpen;

    public NewUnlockView()
    {
        isFilm = true;
        isCommon = true;
    }

    public static NewUnlockView Instance { get { return Singleton<NewUnlockView>.Instance; } }

    public override void Init()
    {
        base.Init();
        Button_ShieldTips = Control("HasShieldLabel");
        Button_Unlock = Control("KeyHoleBtn");
        Button_Close = Control("Button_Close");
        Label_CostStone = UIUtility.GetComponent<UILabel>(Trans, "Label_CostStone");
        Effect_Unlock = UIUtility.Control("Effect_Unlock", m_gameobj);
        Anim_OpenDoor = m_gameobj.GetComponent<Animation>();
        Stone = UIUtility.Control("Stone", m_gameobj);
        Label_close = UIUtility.GetComponent<UILabel>(Button_Close.transform,"Label");
        Label_shieldTips = UIUtility.GetComponent<UILabel>(Button_ShieldTips.transform, "HasShieldLabel");
        Label_open = UIUtility.GetComponent<UILabel>(Trans,"Label_open");
        table = UIUtility.GetComponent<UITable>(Trans,"TipLabels");
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_ShieldTips, OnClick);
        UIUtility.BindClickEvent(Button_Unlock, OnClick);
        UIUtility.BindClickEvent(Button_Close, OnClick);

    }
    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_ShieldTips);
        UIUtility.RemoveClickEvent(Button_Unlock);
        UIUtility.RemoveClickEvent(Button_Close);
    }
    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        base.ShowUI(uiName, isPlayTween);
        Stone.SetActive(false);
        // Reset on each showing so the first begin-battle attempt afterwards creates the blood
        // bag.
        isCreateHp = false;
        Button_ShieldTips.SetActive(AttackMode.attackType == AttackType1.PVP);
        // The close callback rewinds the door clip to time 0 and samples it, so the door looks
        // closed again.
        OnCloseDoneCallBack = (x) =>
        {
            Anim_OpenDoor["UnlockView-OpenDoor"].time = 0;
            Anim_OpenDoor.Sample();
        };
        RefreshLabel();
    }
    /// <summary>
    /// Set by Refresh and compared with the player's stone in OnClick.
    /// </summary>
    int costStone;
    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Clicks are logged and dropped while the panel cannot be controlled.
        if (!CanClick())
        {
            Debugger.LogError("you has't control func!");
            return;
        }
        Debugger.LogWarnning("!!!!!!!!!!!!!!!!!");
        if (obj.Equals(Button_ShieldTips))
        {
                NewTipView.Instance.ShowTip(TipType.OnlyOk, StrUtil.GetText("护盾时进攻"),
                  StrUtil.GetText("护盾期间发动进攻，将扣除2小时的护盾。无护盾时发动进攻，会在一定时间内降低护盾生成的概率。"), null, null, StrUtil.GetText("确定"));
        }
        else if (obj.Equals(Button_Unlock))
        {
            // Short of stone: if capacity is below the cost, buying cannot help, so only an
            // upgrade alert shows; otherwise the purchase tip covers the gap, e.g. cost 500 and
            // stone 300 gives 200, and retries the request on confirm.
            if (Singleton<UserModel>.Instance.GrowStone < costStone)
            {
                if (Singleton<ElementModel>.Instance.StoneCapacity < costStone)
                {
                    DebugManager.AlertMsg("请先升级喵石存储器，提升喵石最大容量。",true);
                }
                else
                {
                    NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("进攻"), StrUtil.GetText("购买所缺少的资源:") + "\n"
                        + StrUtil.GetText("金矿(喵石生产机)等级越高，购买越便宜!"), OnRequestBeginBattle, null, LackResType.Stone, costStone - Singleton<UserModel>.Instance.GrowStone);
                }
            }
            else
            {
                OnRequestBeginBattle();
            }
            
        }
        else if (obj.Equals(Button_Close))
        {
            CloseUI();
            // Closing goes back to the attack view.
            UIMgr.Instance.ShowUI(UIPanelName.NewAttackView, null, null, true, true);
        }
    }

    void OnRequestBeginBattle()
    {
        if (AttackMode.instant == null) return;
        // This position is used for the blood bag and, in PVP, sent as "x,y", e.g. (3,5) gives
        // "3,5".
        var pos = DataManager.instant.GetItemFPos();

        // The blood bag is created at most once per showing, even if the request is retried after
        // a purchase.
        if (!isCreateHp)
        {
            PlayerModel.Instance.LocalBloodBag = pos;
            AttackMode.instant.CreateBloodBag(pos);

            isCreateHp = true;
        }
       
        if (AttackMode.attackType == AttackType1.PVP)
        {
            NetMsgControl.Instance.RequestBeginBattle(PlayerModel.Instance.Id, string.Format("{0},{1}",pos.x,pos.y), () =>
            {
                Debugger.LogWarnning(" ----------------> " + Anim_OpenDoor["UnlockView-OpenDoor"].time);
                isGuideOpen = true;
                Anim_OpenDoor.Play("UnlockView-OpenDoor");
                // With this cleared, PlayHideAnim disables the tweens instead of playing them in
                // reverse.
                _isNeedPlayClose = false;
               
                if (NewAttackView.Instance.IsOpen)
                {
                    NewAttackView.Instance.CloseConfirmTip();
                }
            }, null, true);
        }
        else
        {
            // PVE requests a plan by type and level; isGuideOpen is not set on this path.
            NetMsgControl.Instance.RequestPVEPlan(PVEModel.Instance.Type, PVEModel.Instance.Level, () =>
            {
                Anim_OpenDoor.Play("UnlockView-OpenDoor");
                _isNeedPlayClose = false;
            }, true);
        }
    }

    public void OnUnlockFinished()
    {
        Anim_OpenDoor["UnlockView-OpenDoor"].time = 0;
        Anim_OpenDoor.Sample();
        Effect_Unlock.SetActive(false);
        // Without an attack mode instance, the panel only rewinds and stays open.
        if (AttackMode.instant != null)
        {
            CloseUI();
            // The guide event is set before the attacking view is shown, so the view can call it
            // later.
            NewAttackingView.Instance.OnGuideEvent = () =>
            {
                if (isGuideOpen && GuideUnLockCall != null)
                {
                    GuideUnLockCall();
                    isGuideOpen = false;
                }
            };
            UIMgr.Instance.ShowUI(UIPanelName.NewAttackingView, (panel) =>
            {
                // Control and battle start right away only without the guide; otherwise they are
                // left to the guide.
                if (!GuideModel.Instance.showGuide)
                {
                    AttackMode.instant.canControl = true;
                    AttackMode.instant.BeginBattle();
                }
            }, null, true, false);

           
        }
    }

    protected override void PlayShowAnim()
    {
        if (alb != null)
        {
            alb.SetActive(true);
        }
        if (TweenPos == null)
        {
            return;
        }
        foreach (var item in TweenPos)
        {
            // _isPlayTween is true only after an earlier open finished and no hide has reset it,
            // so the tweens are rewound before playing again.
            if (_isPlayTween)
            {
                item.ResetToBeginning();
            }
            item.PlayForward();
            // Every tween's finish turns control back on.
            item.SetOnFinished(() =>
            {
                canControl = true;
                _isPlayTween = true;
            });
        }
        // The open event fires once and is then cleared.
        if (OnOpenEvent != null)
        {
            OnOpenEvent(this);
            OnOpenEvent = null;
        }

        // Marks that the next hide should play the tweens in reverse, until a begin-battle success
        // clears it.
        _isNeedPlayClose = true;
    }

    public override void Refresh()
    {
        base.Refresh();
        if (AttackMode.attackType == AttackType1.PVP)
        {
            // PVP cost comes from the numeric setting keyed by the loaded door's level.
            costStone = CityInterface.GetNumberSettingValue(NumsettingType.DoorCostAndLevel, DataManager.instant.loadedDoor.level);
            UIUtility.Safe_NGUI(ref Label_CostStone, StrUtil.GetText("消耗{0}个", costStone));
        }
        else 
        {
            var ti = TPveManager.Instance.GetItem(PVEModel.Instance.Level, true);
            // PVE cost is the third '_'-separated field of the item's need string, e.g. "a_b_300"
            // gives 300.
            costStone = int.Parse(ti.need.Split('_')[2]);
            UIUtility.Safe_NGUI(ref Label_CostStone, StrUtil.GetText("消耗{0}个", costStone));
           
        }
        
       // Repositioning waits 0.01 s so the table lays out after the label text changes.
       DataManager.instant.DelayFuncHandle(0.01f, ()=>
        {
            table.Reposition();
        });
    }

    public void GuideDoUnlock(bool isOpen)
    {
        // Guide entry: records whether the guide opened the door and then runs the same request as
        // a paid unlock.
        isGuideOpen = isOpen;

        GuideToAttack();
    }

    public void GuideToAttack()
    {
        OnRequestBeginBattle();
    }


    bool _isNeedPlayClose = false;
    bool _isPlayTween;
    protected override void PlayHideAnim()
    {
        bool isFirst = false;
        foreach (var item in TweenPos)
        {
            // Reverse tweens play only when the show marked them; otherwise each tween is just
            // disabled.
            if (_isNeedPlayClose)
            {
                item.enabled = true;
                item.PlayReverse();
                if (!isFirst)
                {
                    item.SetOnFinished(() =>
                        {
                            _isNeedPlayClose = false;
                            _isPlayTween = false;
                            if (OnCloseDoneCallBack != null)
                            {
                                OnCloseDoneCallBack(this);
                                OnCloseDoneCallBack = null;
                            }

                            OnDisable();
                        });
                }
            }
            else
            {
                item.enabled = false;
            }
        }

        // OnCloseTweenDone fires right away and does not wait for the reverse tweens.
        if (OnCloseTweenDone != null)
        {
            OnCloseTweenDone();
            OnCloseTweenDone = null;
        }

        // With no reverse tween, the close callback and OnDisable run at once instead of on tween
        // finish.
        if (!_isNeedPlayClose)
        {
            if (OnCloseDoneCallBack != null)
            {
                OnCloseDoneCallBack(this);
                OnCloseDoneCallBack = null;
            }

            OnDisable();
        }

    }

    public override void CloseUI()
    {
        base.CloseUI();
    }

    /// <summary>
    /// Whether this showing has already created its blood bag.
    /// </summary>
    bool isCreateHp = false;

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_close, StrUtil.GetText("返回"));
        UIUtility.Safe_NGUI(ref Label_open, StrUtil.GetText("打开"));
        UIUtility.Safe_NGUI(ref Label_shieldTips, StrUtil.GetText("进攻扣除2小时护盾"));
    }

}
