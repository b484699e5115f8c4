/*
 * Shows the dialog that appears when the cat's life reaches zero in a battle, and lets the player
 * pay stones to refill life or give up. Refresh blocks battle input and works out the stone cost,
 * which is stored in costStone and later read by OnClick and OnCostStoneRestart. Yes either
 * restarts at once or, when the player holds too few stones, opens a lack-of-resource tip that
 * calls the same restart on success. The restart sends a PVP or PVE request, and only its success
 * callback gives control back and closes the panel.
 */
using UnityEngine;
public class NewCatDieView : APanelBase {
	private UILabel Label_CostStone;
	private GameObject Button_Yes;
	private GameObject Button_No;
	int costStone;
    private UILabel lb_title;
    private UILabel lb_no;
    private UILabel lb_WordLabel;

    private const string tips = "喵喵生命值为0了，补交喵石才可继续挑战。\n生命值可以回满，但是最多只能一星通关。";
    public NewCatDieView() {
        isFilm = true;
    }
	public static NewCatDieView Instance { get {return Singleton<NewCatDieView>.Instance; }}
	public override void Init ()
	{
		base.Init ();
		Button_Yes = Control("Button_Yes");
		Button_No = Control("Button_No");
		Label_CostStone = UIUtility.GetComponent<UILabel>(Trans,"Label_CostStone");
        lb_title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
        lb_no = UIUtility.GetComponent<UILabel>(Button_No.transform, "Label");
        lb_WordLabel = UIUtility.GetComponent<UILabel>(Trans, "WordLabel");
    }

	public override void AddEventListener ()
	{
		base.AddEventListener ();
		UIUtility.BindClickEvent(Button_Yes,OnClick);
		UIUtility.BindClickEvent(Button_No,OnClick);
	}

	public override void RemoveEventListener ()
	{
		base.RemoveEventListener ();
		UIUtility.RemoveClickEvent(Button_Yes);
		UIUtility.RemoveClickEvent(Button_No);
	}

	public override void Refresh ()
	{
		base.Refresh ();

        // Input stays blocked until a restart callback sets canControl back to true.
        AttackMode.instant.canControl = false;
        if (AttackMode.attackType == AttackType1.PVP)
		{
			// In PVP the cost comes from a number setting keyed by the loaded door's level.
			costStone = CityInterface.GetNumberSettingValue (NumsettingType.HealCostAndDoorLevel, DataManager.instant.loadedDoor.level);
			UIUtility.Safe_NGUI (ref Label_CostStone,costStone);
		}
		else
		{
			var level  =Singleton<TPveManager>.Instance.GetItem(PVEModel.Instance.Level,true);
            // In PVE the cost is the third underscore-separated field of againNeed; for example
            // "a_b_30" gives 30. Fewer than three fields or a non-numeric field makes this throw.
            costStone = int.Parse(level.againNeed.Split('_')[2]);
			UIUtility.Safe_NGUI (ref Label_CostStone,costStone);
		}

        RefreshLabel();

    }

	public override void OnClick (GameObject obj)
	{
		base.OnClick (obj);
		if (!CanClick())
			return;
		if (obj.Equals (Button_Yes))
		{
            // The tip receives the shortfall, for example cost 30 with 12 stones held gives 18,
            // and gets OnCostStoneRestart as its confirm callback.
            if (costStone > Singleton<UserModel>.Instance.GrowStone)
            {
                NewTipView.Instance.ShowTip(TipType.LackRes,
                    StrUtil.GetText("喵石不足"),
                    StrUtil.GetText("购买所缺少的资源：\n炼金机（喵石生产机）等级越高，购买越便宜！")
                    , OnCostStoneRestart, null, 2, costStone - Singleton<UserModel>.Instance.GrowStone);
            }
            else
            {
                OnCostStoneRestart();
            }
		}
		else if (obj.Equals (Button_No))
		{
			// Giving up is handed to BattleInterface, and this panel does not close itself here.
			BattleInterface.OnClickGiveUpBattle();
		}
	}

    private void OnCostStoneRestart()
    {
        // If the current mode is not an AttackMode, nothing happens: life is not reset and the
        // panel stays open.
        AttackMode attackMode = ModeManager.instant.currentMode as AttackMode;
        if (attackMode != null)
        {
            //重置喵生命值
            DataManager.instant.currentLife = DataManager.instant.maxLife;

            {
                if (AttackMode.attackType == AttackType1.PVP)
                {
                    // In PVP the value 5 is appended to the battle's action record, and the
                    // archive save must finish before the again-begin request is sent.
                    attackMode.allActionRecord.Add(5);
                    Singleton<PlayerModel>.Instance.SaveArchives(() =>
                    {
                        Singleton<NetMsgControl>.Instance.RequestAgainBeginBattle(Singleton<PlayerModel>.Instance.Id, () =>
                        {
                            // The stones are charged through AgainBeginBattle only after the
                            // server accepts the request.
                            Singleton<PlayerModel>.Instance.AgainBeginBattle(costStone);
                            //点完对话框 就是可以控制
                            attackMode.canControl = true;
                            // Clearing this flag allows the death dialog to open again later in
                            // the same battle.
                            attackMode.isOpenedDieTipView = false;
                            Singleton<PlayerModel>.Instance.LocalCostStone = true;
                            NewAttackingView.Instance.RefreshBattleInfos();
                            CloseUI();  //关闭对话框 这个关闭也要放到回调中 不然当服务器响应会后才关闭 会发生还没重来回满血 对话框就有可能消失不见了。
                        }, null, true);

                    }, Singleton<PlayerModel>.Instance._srvMsg.eatBloodBag);
                }
                else
                {
                    Singleton<NetMsgControl>.Instance.RequestPVEAgain(PVEModel.Instance.Type, PVEModel.Instance.Level, () =>
                    {

                        //点完对话框 就是可以控制
                        attackMode.canControl = true;
                        attackMode.isOpenedDieTipView = false;
                        Singleton<PlayerModel>.Instance.LocalCostStone = true;

                        NewAttackingView.Instance.RefreshBattleInfos();


                        CloseUI(); //同上
                    }, true);
                }

            }
        }
    }
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI (ref lb_title, StrUtil.GetText("生命不足"));
        UIUtility.Safe_NGUI(ref lb_no, StrUtil.GetText("放弃"));
        UIUtility.Safe_NGUI(ref lb_WordLabel, StrUtil.GetText(tips));
    }
}
