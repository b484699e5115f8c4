/*
 * Drives the in-battle HUD panel. Init looks up the labels, buttons and star item once.
 * AddEventListener routes the restart, give-up and add-friend buttons into OnClick. ShowUI plays
 * music, may offer to resume an archived PVP battle, then localizes the button and hint texts.
 * Refresh and the private R both fill opponent details in PVP and then call RefreshBattleInfos,
 * which redraws HP, steps, stars and reward estimates from DataManager and the singleton models,
 * and can open the cat-death panel when life runs out.
 */
using UnityEngine;
using System.Linq;

public class NewAttackingView : APanelBase {
	private GameObject Button_GiveUp;
	private GameObject Button_Restart;
	private UILabel Label_OpponentName;
	private UILabel Label_OpponentId;
    private UILabel Label_DamagePerStep;
    public StarItem Item_Star;
    public UILabel Label_Steps;
	public UILabel Label_CurHp;
	public UILabel Label_OpponentCup;
	public UIProgressBar ProgressBar_Hp;
    private UILabel Label_CanGetCup;
    private UILabel Label_CanGetGold;
	private UILabel Label_CanGetGoldPVE;

    public System.Action OnGuideEvent;
    private UITexture head;

    private UILabel Label_giveup;
    private UILabel Label_restart;
    private UILabel Label_reward;
    private UILabel Label_step;

    public bool IsAgain;

    private GameObject EnemyBttomBar;

    private GameObject btn_add;
	/// <summary>
	/// The constructor only sets the base-class flags isCommon and IsFirstOrder; all widget lookups
	/// wait until Init.
	/// </summary>
	public NewAttackingView(){
        isCommon = true;
        IsFirstOrder = true;
	}
	public static NewAttackingView Instance { get {return Singleton<NewAttackingView>.Instance; }}
	public override void Init ()
	{
		base.Init ();
		// Item_Star is replaced here with a fresh StarItem bound to the Item_Star child, so any
		// StarItem assigned to the public field beforehand is discarded.
		Item_Star = new StarItem ();
        Item_Star.setObj(UIUtility.Control("Item_Star", m_gameobj));
        
        Label_OpponentName = UIUtility.GetComponent<UILabel>(Trans, "Label_OpponentName");
        Label_OpponentId = UIUtility.GetComponent<UILabel>(Trans, "Label_OpponentId");
        Label_DamagePerStep = UIUtility.GetComponent<UILabel>(Trans, "Label_DamagePerStep");
        Label_Steps = UIUtility.GetComponent<UILabel>(Trans, "Label_Steps");
        Label_CurHp = UIUtility.GetComponent<UILabel>(Trans, "Label_CurHp");        
        Label_CanGetCup = UIUtility.GetComponent<UILabel>(Trans,"Label_CanGetCup");
        Label_CanGetGold = UIUtility.GetComponent<UILabel>(Trans, "Label_CanGetGold");
        Label_CanGetGoldPVE = GetComponent<UILabel>("Label_CanGetGoldPVE");
        Label_OpponentCup = UIUtility.GetComponent<UILabel>(Trans, "Label_OpponentCup");
        ProgressBar_Hp = UIUtility.GetComponent<UIProgressBar>(Trans, "ProgressBar_Hp");
        head = UIUtility.GetComponent<UITexture>(Trans, "head");
        
        Button_Restart = Control("Button_Restart");
        Button_GiveUp = Control("Button_GiveUp");
        EnemyBttomBar = Control("EnemyBttomBar");
        btn_add = Control("Button_add");
        // Steps read 0 until RefreshBattleInfos writes DataManager's step count, and IsAgain is
        // reset to false on each Init.
        Label_Steps.text = "0";
        IsAgain = false;

        // These lookups search under Button_GiveUp, Button_Restart and Label_Steps, so they depend
        // on those objects having been found above.
        Label_giveup = UIUtility.GetComponent<UILabel>(Button_GiveUp.transform, "Label");
        Label_restart = UIUtility.GetComponent<UILabel>(Button_Restart.transform, "Label");
        Label_reward = UIUtility.GetComponent<UILabel>(Trans, "tip");
        Label_step = UIUtility.GetComponent<UILabel>(Label_Steps.transform, "label_Step");
    }

    public override void ShowUI(string uiName,bool isPlayTween = true)
    {
        // Every show pushes a sound notification, checks for an archived PVP battle to resume, and
        // re-localizes the labels.
        base.ShowUI(uiName);
        Notification.Push<string>(NotificationType.Sounds, 1, "scene music02");
        RefreshTest ();
        RefreshLabel();
    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Restart, OnClick);
        UIUtility.BindClickEvent(Button_GiveUp, OnClick);
        UIUtility.BindClickEvent(btn_add, OnClick);
    }

    public override void RemoveEventListener()
    {
    }

    public override void OnOpenOverEvent()
    {
        // Runs once opening finishes; OnGuideEvent fires only while the guide is showing and a
        // handler is attached.
        base.OnOpenOverEvent();
        //触发关猫引导
        if (Singleton<GuideModel>.Instance.showGuide)
        {
            if (OnGuideEvent != null)
            {
                OnGuideEvent();
            }
        }
   }

    public void RefreshTest()
    {
        // The resume check applies only when the player's attack type is Archives and the mode is
        // PVP. During the guide it sets neddShowCat instead of prompting. Otherwise an OK/Cancel
        // tip offers OnContinueBattle or BattleInterface.OnClickGiveUpBattle, and the text warns
        // that giving up costs cups.
        if (Singleton<PlayerModel>.Instance.Attack_Type == AttackType.Archives && AttackMode.attackType == AttackType1.PVP)
        {
            if (Singleton<GuideModel>.Instance.showGuide)
            {
                //非归墟地 并且是引导中
                Singleton<GuideModel>.Instance.neddShowCat = true; 
            }
            else
            {
                NewTipView.Instance.ShowTip(TipType.OkAndCancle, StrUtil.GetText("继续进攻"),
                    StrUtil.GetText("是否继续进攻上次的对手，如果放弃会损失一定的奖杯。"), OnContinueBattle, BattleInterface.OnClickGiveUpBattle);            
            }                             
        }
    }

	public override void Refresh()
	{
		// Opponent name, id, cup and head texture are filled only in PVP, and the bottom bar and
		// cup label are visible only in PVP. Damage per step is floored after dividing by 10, e.g.
		// 257 shows 25. The add-friend button is hidden on every refresh, so showAddfriendState
		// has to run afterwards to show it.
		base.Refresh();

        if (AttackMode.attackType == AttackType1.PVP)
        {
            UIUtility.Safe_NGUI(ref Label_OpponentName, Singleton<PlayerModel>.Instance.Name);
            UIUtility.Safe_NGUI(ref Label_OpponentId, Singleton<PlayerModel>.Instance.Id);
            UIUtility.Safe_NGUI(ref Label_DamagePerStep, Mathf.FloorToInt(Singleton<MapModel>.Instance.GetCurDamagePerStep() * 1f / 10));
            UIUtility.Safe_NGUI(ref Label_OpponentCup, Singleton<PlayerModel>.Instance.PlayerInfo.tmpcup);
            Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, Singleton<PlayerModel>.Instance.PlayerInfo.image, Singleton<PlayerModel>.Instance.PlayerInfo.uid);
        }
        EnemyBttomBar.SetActive(AttackMode.attackType == AttackType1.PVP);
        Label_CanGetCup.gameObject.SetActive(AttackMode.attackType == AttackType1.PVP);
        RefreshBattleInfos();
        btn_add.SetActive(false);
    }

    /// <summary>
    /// Performs the same PVP fill as Refresh followed by RefreshBattleInfos, but leaves the bottom
    /// bar, cup label and add-friend button visibility untouched; OnRestart uses it after a reload.
    /// </summary>
    private void R()
    {
        if (AttackMode.attackType == AttackType1.PVP)
        {
            UIUtility.Safe_NGUI(ref Label_OpponentName, Singleton<PlayerModel>.Instance.Name);
            UIUtility.Safe_NGUI(ref Label_OpponentId, Singleton<PlayerModel>.Instance.Id);
            UIUtility.Safe_NGUI(ref Label_DamagePerStep, Mathf.FloorToInt(Singleton<MapModel>.Instance.GetCurDamagePerStep() * 1f / 10));
            UIUtility.Safe_NGUI(ref Label_OpponentCup, Singleton<PlayerModel>.Instance.PlayerInfo.tmpcup);
            Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, Singleton<PlayerModel>.Instance.PlayerInfo.image, Singleton<PlayerModel>.Instance.PlayerInfo.uid);
        }
        RefreshBattleInfos();
    }
    
    public void RefreshBattleInfos()
	{
        // The HP bar value is current life over max life as a float, e.g. 30 of 120 gives 0.25.
        // The star count comes from PlayerModel.RefreshBattleInfos.
        int curLife = DataManager.instant.currentLife;
        float percent = curLife * 1.0f / DataManager.instant.maxLife;
        int starCount = Singleton<PlayerModel>.Instance.RefreshBattleInfos();

        UIUtility.Safe_NGUI(ref Label_CurHp, curLife);
        UIUtility.Safe_NGUI(ref Label_Steps, DataManager.instant.step);

        if (Item_Star != null)
        {
            if (AttackMode.attackType == AttackType1.PVP)
            {
                //pvp
                if (Singleton<PlayerModel>.Instance.CostStoneCount > 0 || Singleton<PlayerModel>.Instance.LocalCostStone)
                {
                    Item_Star.Refrush(Mathf.Min(1, starCount));
                }
                else
                {
                    Item_Star.Refrush(starCount);
                }
            }
            else
            {
                //pve
                if (Singleton<PlayerModel>.Instance.LocalCostStone)
                {
                    Item_Star.Refrush(Mathf.Min(1, starCount));
                }
                else
                {
                    Item_Star.Refrush(starCount);
                }
            }
        }

        ProgressBar_Hp.value = percent;
        if (AttackMode.attackType == AttackType1.PVP)
        {
            Label_CanGetGoldPVE.gameObject.SetActive(false);
            Label_CanGetGold.gameObject.SetActive(true);
            // Cup and gold rewards are looked up in rewardList at currentStarLevel. For
            // DirectMatch attacks both show 0, and the ternary never evaluates the lookup.
            UIUtility.Safe_NGUI(ref Label_CanGetCup, Singleton<PlayerModel>.Instance.Attack_Type == AttackType.DirectMatch?0:Singleton<PlayerModel>.Instance.PlayerInfo.rewardList[DataManager.instant.currentStarLevel].cup);
            UIUtility.Safe_NGUI(ref Label_CanGetGold, Singleton<PlayerModel>.Instance.Attack_Type == AttackType.DirectMatch?0:Singleton<PlayerModel>.Instance.PlayerInfo.rewardList[DataManager.instant.currentStarLevel].gold);
        }
		else
		{    
			Label_CanGetGoldPVE.gameObject.SetActive(true);
            Label_CanGetGold.gameObject.SetActive(false);
            // PVE gold: constant item 76 holds a '|'-separated list indexed by starCount. The
            // entry is read as a percentage of the first reward's itemNum and then truncated, e.g.
            // entry 50 with itemNum 300 shows 150.
            var arr = Singleton<TCommonConstantHorizManager>.Instance.GetItem(76, true).value.Split('|');
            var star = int.Parse(arr[starCount]);
            var count = PVEModel.Instance.Begin.reward[0].itemNum;
            Label_CanGetGoldPVE.text = ((int)(star / 100f * count)).ToString();
            // In PVE the damage label is written here on every battle refresh, since Refresh fills
            // it only in PVP.
            Label_DamagePerStep.text = Mathf.FloorToInt(Singleton<MapModel>.Instance.GetCurDamagePerStep() / 10).ToString();
        }

        // Opens the cat-death panel only when no guide runs, life is 0 or below, none of the
        // result, give-up or cat-death panels is open, the result mode is not ManualMatch, and the
        // attack has not already succeeded. The open-panel checks keep repeated refreshes from
        // reopening it.
        if (!Singleton<GuideModel>.Instance.showGuide && DataManager.instant.currentLife <= 0 && !NewResultView.Instance.IsOpen && !NewGiveUpView.Instance.IsOpen
       && NewResultView.reslutMode != ResultMode.ManualMatch && AttackMode.instant.targetState != AttackModeState.success && !NewCatDieView.Instance.IsOpen)
        {
            UnitsData catData = null;
            UnitsData chestData = null;

            //找出地图上喵和宝箱
            foreach (var unit in DataManager.instant.currentUnitsData)
            {
                // If several units share a type, the last one iterated wins. If either unit is
                // absent, the method returns without opening anything.
                if (unit.Value.type == 302)
                {
                    chestData = unit.Value;
                }
                if (unit.Value.type == 101)
                {
                    catData = unit.Value;
                }
            }

            //安全检查
            if (catData == null || chestData == null)
            {
                return;
            }


            //没有喵在宝箱里 
            if(catData.x!= chestData.x || catData.y!= chestData.y)
            {
                    //打开补血框    
                    Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewCatDieView);
            }
        }
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // base.OnClick runs before the CanClick guard. Control is then disabled for every accepted
        // click, and each branch restores it differently.
        if (!CanClick()) return;

        AttackMode.instant.canControl = false;
        if (obj.Equals(Button_Restart))
        {
            // Restart is queued on AttackMode's command list with the argument 10. In guide mode
            // it returns early and leaves canControl false. The penalty from GetRestartAndContinue
            // is displayed negated, e.g. 40 shows as -40, and OnRestart runs on confirm.
            AttackMode.instant.commad.AddCommand(() =>
            {
                if (Singleton<GuideModel>.Instance.showGuide) return;

                int reset = Singleton<MapModel>.Instance.GetRestartAndContinue();

                // CloseDone is registered before the tip is shown, so closing it restores control
                // unless the cat-death panel has opened in the meantime.
                NewTipView.Instance.CloseDone(() =>
                {
                    //点完对话框 就是可以控制
                    if (!NewCatDieView.Instance.IsOpen)
                        AttackMode.instant.canControl = true;
                });

                NewTipView.Instance.ShowRichTip(StrUtil.GetText("重来"),
                    StrUtil.GetText("确认重来?") + StrUtil.GetText("您将失去一些生命值") + "\n" + StrUtil.GetText("失去的生命值") + " = " + StrUtil.GetText("最高等级守卫的击杀伤害"), 2,
                     string.Format("{0}", -reset), OnRestart, null);
            }, 10);
         }
        else if (obj.Equals(Button_GiveUp))
        {
            // Give-up is queued the same way and does not restore canControl itself.
            AttackMode.instant.commad.AddCommand(() =>
            {
                if (Singleton<GuideModel>.Instance.showGuide) return;
                BattleInterface.OnClickGiveUpBattle();
            }, 10);
            
        }
        else if (obj.Equals(btn_add))
        {
            // The add-friend path acts immediately and re-enables control without waiting for the
            // network reply.
            AddFriend();
            AttackMode.instant.canControl = true;
        }
    }
    
    private void OnRestart()
    {
        // Reloads through AttackMode only if an instance exists, then redraws through R.
        if (AttackMode.instant != null)
        {
            AttackMode.instant.OnRestartBtnReload();
            R();
        }
    }
    public void OnContinueBattle()
    {
        // Resets DataManager's attack state, marks isEnter and appends 6 to allActionRecord before
        // saving the archive. The panel refresh and, outside the guide, the cat-out animation run
        // in the save callback. Control is re-enabled right after the save request is issued.
        DataManager.instant.AttackModeRestart();
        AttackMode.instant.isEnter = true;
        AttackMode.instant.allActionRecord.Add(6);
        Singleton<PlayerModel>.Instance.SaveArchives(() =>
        {
            Refresh();
            if (!Singleton<GuideModel>.Instance.showGuide)
            {
                DataManager.instant.PlayCatOutAnim();
            }
        }, 0);
        AttackMode.instant.canControl = true;
	}
    //请求加好友消息
    public void AddFriend()
    {
        // The friend check avoids a duplicate request. On success the button is hidden so it
        // cannot be pressed again.
        if (Singleton<FriendModel>.Instance.IsFriendByUid(Singleton<PlayerModel>.Instance.Id))
        {
            DebugManager.AlertMsg("对方已经是您的好友");
            return;
        }

        Singleton<NetMsgControl>.Instance.RequestFriendApply(Singleton<PlayerModel>.Instance.Id, () =>
        {
            DebugManager.AlertMsg("成功发送添加好友申请");

            btn_add.SetActive(false);

        }, null,true);
    }

    //设置可以添加的状态
    public void showAddfriendState()
    {
        // During the guide the method returns and the button keeps its current state.
        if (Singleton<GuideModel>.Instance.showGuide) return;

        //在请求好友列表之前 先要请求是否有新的好友添加你的
        if (Singleton<FriendModel>.Instance.GetFriendList().Count <= 0)//有舍有得啊 由于这样情况的出现几率不大 还是判断好友列表更优
        {
            // With an empty local friend list, the check list is fetched first and the button is
            // set in its callback; otherwise the cached list decides at once. Either way the
            // button shows only in PVP against someone who is not already a friend.
            Singleton<NetMsgControl>.Instance.RequestFriendCheckList(() =>
            {
                bool isfriend = AttackMode.attackType == AttackType1.PVP && !Singleton<FriendModel>.Instance.IsFriendByUid(Singleton<PlayerModel>.Instance.Id); //如果 不是PVP 就不是好友 && 如果不是好友是可以添加

                btn_add.SetActive(isfriend);

            }, null, true);
        }
        else
        {
            bool isfriend = AttackMode.attackType == AttackType1.PVP && !Singleton<FriendModel>.Instance.IsFriendByUid(Singleton<PlayerModel>.Instance.Id); //如果 不是PVP 就不是好友 && 如果不是好友是可以添加

            btn_add.SetActive(isfriend);

        }
    }

    //刷新语言
    public override void RefreshLabel()
    {
        // Re-reads localized texts for the four labels. ShowUI calls this, so a language change
        // applies on the next show.
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_giveup,StrUtil.GetText("放弃"));
        UIUtility.Safe_NGUI(ref Label_restart, StrUtil.GetText("重来"));
        UIUtility.Safe_NGUI(ref Label_reward, StrUtil.GetText("可获得奖励:"));
        UIUtility.Safe_NGUI(ref Label_step, StrUtil.GetText("步数"));
    }
}
