/*
 * Shows the end-of-battle result panel for both PVP and PVE attacks: the gold and cup rewards, the
 * star rating, and buttons to go home, double the gold, watch a solution, leave a message, or move
 * on to the next opponent or level. Init looks up every child control once by name. ShowUI resets
 * the panel to a hidden starting state. Refresh fills in the rewards and tips and plays a sound
 * for the star count. Show picks the action buttons and starts the star animation. OnClick routes
 * each button; the doubling path waits for a server reply and then calls OnDoubleFinished, which
 * re-animates the gold label using the shared gold and usedDoubleCard fields.
 */
using UnityEngine;

using System;

using System.Collections.Generic;

using System.Collections;



public class NewResultView : APanelBase

{

	/// <summary>
	/// Counts presses of the message button; it is static, so the count persists across openings of
	/// the panel.
	/// </summary>
	private static int remindCount = 0;

	/// <summary>
	/// Read by Show and Refresh: in PVP, the double, solution and next-opponent buttons appear only
	/// when this equals ResultMode.Search.
	/// </summary>
	public static ResultMode reslutMode;



	public static NewResultView Instance

	{

		get { return Singleton<NewResultView>.Instance; }

	}



	/// <summary>
	/// Holds the three star-explosion objects in order; PlayStarEffect reveals entries from index 0
	/// up to the star count.
	/// </summary>
	private List<GameObject> stars = new List<GameObject>(3);



	public delegate void OnAttackSuccessEvent();

	/// <summary>
	/// One-shot callback: OnOpenOverEvent invokes it while the guide is showing and then clears it,
	/// so it fires at most once per assignment.
	/// </summary>
	public OnAttackSuccessEvent OnAttackSuccess;



	private GameObject Button_Return;

	private GameObject Button_Solution;

	private UILabel Label_GetGold;

	private UILabel Label_PVEGetGold;

	private UILabel Label_GetCup;

	private UILabel Label_Remark;

	private GameObject Item_CatTip;

	private GameObject Item_GoldMaxTip;

	private GameObject Item_GoldMaxTipPVE;

	private GameObject Item_CupMaxTip;

	private GameObject Effect_Fireworks;

	private GameObject Button_Double;

	private GameObject Button_PVEDouble;

	private UIActiveObj ActObj_IsDouble;

	private UIActiveObj ActObj_PVEIsDouble;

	private StarItem Item_Star;

	private TweenNum growTween;

	private TweenNum growTweenPVE;

	GameObject star1, star2, star3;

	UILabel jibei, jibeiPVE;

	TweenScale remarkTween;

	GameObject w;

	GameObject effect, effectPve;

	private GameObject Remind;

	/// <summary>
	/// Gold reward worked out by Refresh for the current mode; OnDoubleFinished animates from this
	/// value to this value times the multiplier.
	/// </summary>
	private int gold;

	/// <summary>
	/// Reset by ShowUI and set once doubling completes; while it is true, further clicks on either
	/// double button do nothing.
	/// </summary>
	private bool usedDoubleCard;

	private GameObject Next_Button_PVE;

	private GameObject Next_Button_PVP;

	private UILabel NextCost;

	UILabel label_return, label_message, label_watch, label_tips,

			lb_double, lb_doublePVE, lb_GoldMaxTip, lb_GoldMaxTipPVE, lb_nextbtn,lb_nextpvp,

			lb_CupMaxTip;



	public NewResultView()

	{

		isFilm = true;

		isCommon = true;

	}



	/// <summary>
	/// Each lookup searches by name under the panel's transform. The button-label lookups at the
	/// end use buttons found earlier, so they must stay after them. The two next buttons get their
	/// click handlers here, not in AddEventListener.
	/// </summary>
	public override void Init()

	{

		base.Init();

		Button_Return = Control("Button_Return");

		Button_Solution = Control("Button_Solution");

		Button_Double = Control("Button_Double");

		Button_PVEDouble = Control("Button_PVEDouble");

		Remind = Control("Button_Remind");



		Next_Button_PVP = UIUtility.BindClickEvent(Trans, "Button_Next", OnClick);

		Next_Button_PVE = UIUtility.BindClickEvent(Trans, "Button_NextCheckpoint", OnClick);



		Label_GetGold = UIUtility.GetComponent<UILabel>(Trans, "Label_GetGold");

		Label_PVEGetGold = UIUtility.GetComponent<UILabel>(Trans, "Label_PVEGetGold");



		Label_GetCup = UIUtility.GetComponent<UILabel>(Trans, "Label_GetCup");

		Label_Remark = UIUtility.GetComponent<UILabel>(Trans, "Label_Remark");

		growTween = Label_GetGold.GetComponent<TweenNum>();

		growTweenPVE = Label_PVEGetGold.GetComponent<TweenNum>();

		remarkTween = Label_Remark.GetComponent<TweenScale>();

		Item_CatTip = UIUtility.Control("Item_CatTip", m_gameobj);

		Item_GoldMaxTip = UIUtility.Control("Item_GoldMaxTip", m_gameobj);

		Item_GoldMaxTipPVE = Control("Item_GoldMaxTipPVE");

		Item_CupMaxTip = UIUtility.Control("Item_CupMaxTip", m_gameobj);

		Effect_Fireworks = UIUtility.Control("Effect_Fireworks", m_gameobj);

		Item_Star = new StarItem();

		Item_Star.setObj(UIUtility.Control("Item_Star", m_gameobj));



		ActObj_IsDouble = UIUtility.GetComponent<UIActiveObj>(Trans, "Button_Double");

		ActObj_PVEIsDouble = UIUtility.GetComponent<UIActiveObj>(Trans, "Button_PVEDouble");



		NextCost = UIUtility.GetComponent<UILabel>(Trans, "NextCost");

		effect = UIUtility.Control("DoubleEffect", m_gameobj);

		effectPve = Control("DoubleEffectPVE");

		star1 = UIUtility.Control("StarExpolde1", m_gameobj);

		star2 = UIUtility.Control("StarExpolde2", m_gameobj);

		star3 = UIUtility.Control("StarExpolde3", m_gameobj);

		jibei = GetComponent<UILabel>("jibei");

		jibeiPVE = GetComponent<UILabel>("jibeiPVE");

		// Clearing first keeps the list at exactly three entries if Init runs again.
		stars.Clear();

		stars.Add(star1);

		stars.Add(star2);

		stars.Add(star3);



		label_return = UIUtility.GetComponent<UILabel>(Button_Return.transform, "Label");

		label_message = UIUtility.GetComponent<UILabel>(Remind.transform, "Label");

		label_watch = UIUtility.GetComponent<UILabel>(Button_Solution.transform, "Label");

		label_tips = Item_CatTip.GetComponent<UILabel>();

		lb_double = UIUtility.GetComponent<UILabel>(Button_Double.transform, "Label");

		lb_doublePVE = UIUtility.GetComponent<UILabel>(Button_PVEDouble.transform, "Label");

		lb_GoldMaxTip = Item_GoldMaxTip.GetComponent<UILabel>();

		lb_GoldMaxTipPVE = Item_GoldMaxTipPVE.GetComponent<UILabel>();

		lb_CupMaxTip = Item_CupMaxTip.GetComponent<UILabel>();

		lb_nextbtn = UIUtility.GetComponent<UILabel>(Next_Button_PVE.transform, "Label");
		lb_nextpvp = UIUtility.GetComponent<UILabel>(Next_Button_PVP.transform, "Label");

	}



	public override void AddEventListener()

	{

		base.AddEventListener();

		UIUtility.BindClickEvent(Button_Return, OnClick);

		UIUtility.BindClickEvent(Button_Solution, OnClick);

		UIUtility.BindClickEvent(Button_Double, OnClick);

		UIUtility.BindClickEvent(Button_PVEDouble, OnClick);

		UIUtility.BindClickEvent(Remind, OnClick);

	}



	public override void RemoveEventListener()

	{

		base.RemoveEventListener();

		UIUtility.RemoveClickEvent(Button_Return);

		UIUtility.RemoveClickEvent(Button_Solution);

		UIUtility.RemoveClickEvent(Button_Double);

	}



	/// <summary>
	/// Sets the remark text and which action buttons are visible from the star count, then
	/// schedules PlayStarEffect with that count. The remark is hidden first so the coroutine can
	/// pop it in after the stars. Example: PVP, 2 stars, gold not full, Search mode → double shown,
	/// solution hidden.
	/// </summary>
	public void Show()

	{

		Label_Remark.gameObject.SetActive(false);

		if (AttackMode.attackType == AttackType1.PVP)

		{
			// rewardList is indexed by the star count, so it needs an entry for every count the
			// battle can produce.
			int cup = Singleton<PlayerModel>.Instance.PlayerInfo.rewardList[Singleton<PlayerModel>.Instance.Stars].cup;

			UIUtility.Safe_NGUI(ref Label_Remark, CityInterface.GetStarRemark(Singleton<PlayerModel>.Instance.Stars));

			Button_PVEDouble.SetActive(false);

			Button_Double.SetActive(Singleton<PlayerModel>.Instance.Stars >= 1 && !Singleton<UserModel>.Instance.IsGoldFull && reslutMode == ResultMode.Search);

			Button_Solution.SetActive(Singleton<PlayerModel>.Instance.Stars == 0 && reslutMode == ResultMode.Search);

			DataManager.instant.DelayFuncHandle(PlayStarEffect, Singleton<PlayerModel>.Instance.Stars);
		}

		else

		{

			UIUtility.Safe_NGUI(ref Label_Remark, CityInterface.GetStarRemark(PVEModel.Instance.win.star));

			Button_Double.SetActive(false);

			Button_PVEDouble.SetActive(PVEModel.Instance.win.star >= 1 && !Singleton<UserModel>.Instance.IsGoldFull);

			DataManager.instant.DelayFuncHandle(PlayStarEffect, PVEModel.Instance.win.star);

			Button_Solution.SetActive(PVEModel.Instance.win.star == 0);

		}

	}



	/// <summary>
	/// Runs on each opening. It hides the double buttons, stars, remark and effects so the
	/// animation starts from nothing, and clears both double toggles and usedDoubleCard so doubling
	/// is available again. It also turns off AttackMode control.
	/// </summary>
	public override void ShowUI(string uiName, bool isPlayTween = true)

	{

		base.ShowUI(uiName, isPlayTween);

		Button_Double.SetActive(false);

		Button_PVEDouble.SetActive(false);

		foreach (GameObject star in stars)

		{

			star.gameObject.SetActive(false);

		}

		Label_Remark.gameObject.SetActive(false);

		effect.SetActive(false);

		effectPve.SetActive(false);

		Effect_Fireworks.SetActive(false);

		AttackMode.instant.canControl = false;

		Singleton<PlayerModel>.Instance.IsEat = false;



		ActObj_IsDouble.value = false;

		ActObj_PVEIsDouble.value = false;

		usedDoubleCard = false;

		RefreshLabel();

	}



	/// <summary>
	/// Fills in the reward numbers for the current mode, chooses which tips and next buttons
	/// appear, counts the gold label up from zero, and stops the music before playing a sound for
	/// the star count.
	/// </summary>
	public override void Refresh()

	{

		base.Refresh();

		Button_Solution.SetActive(false);





		if (AttackMode.attackType == AttackType1.PVP)

		{

			Remind.SetActive(true);

			NextCost.text = CityInterface.GetNumberSettingValue(NumsettingType.MapCostAndLevel,Singleton<UserModel>.Instance.MapLevel).ToString();

			// int.Parse throws if constant 122 is not numeric; the button needs that value to be
			// at most the player's map level, and Search mode.
			Next_Button_PVP.SetActive(int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(122, true).value) <= Singleton<UserModel>.Instance.MapLevel && reslutMode == ResultMode.Search);

			Next_Button_PVE.SetActive(false);



			int cup = Singleton<PlayerModel>.Instance.PlayerInfo.rewardList[Singleton<PlayerModel>.Instance.Stars].cup;

			gold = Singleton<PlayerModel>.Instance.PlayerInfo.rewardList[Singleton<PlayerModel>.Instance.Stars].gold;





			// After the reverse, the loop takes the first type-20 entry whose consume threshold is
			// reached by the cup total after this battle, and uses its count as maxLevel. Example:
			// thresholds 600, 500, 400 and a total of 510 → the 500 entry wins. If nothing
			// matches, maxLevel stays 0 and the cup tip stays hidden.
			List<TSelfNumberSetting> list = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(20);

			list.Reverse();



			int maxLevel = 0;

			for (int i = 0; i < list.Count; i++)

			{

				if (Singleton<UserModel>.Instance.Cup + cup >= int.Parse(list[i].consume))

				{

					maxLevel = list[i].count;

					break;

				}

			}



			Label_GetGold.gameObject.SetActive(true);

			Label_GetCup.gameObject.SetActive(true);

			Label_GetCup.text = cup + string.Empty;

			// The promotion tip shows only when the reached level is above the current map level.
			Item_CupMaxTip.SetActive(maxLevel > Singleton<UserModel>.Instance.MapLevel);

			UIUtility.Safe_NGUI(ref Label_Remark, CityInterface.GetStarRemark(Singleton<PlayerModel>.Instance.Stars));

			Item_CatTip.SetActive((Singleton<PlayerModel>.Instance.Stars < 3));



			Label_GetGold.text = gold + string.Empty;

			Label_PVEGetGold.gameObject.SetActive(false);





			// Resetting and setting from = 0 makes the number count up from zero on every opening.
			growTween.ResetToBeginning();

			growTween.from = 0;

			growTween.to = gold;

			growTween.PlayForward();

		}

		else

		{

			Remind.SetActive(false);

			Next_Button_PVP.SetActive(false);

			// Shown only after a win of at least one star and when constant 123 exceeds Level + 1.
			// Example: with 10, Level 8 gives 10 > 9, so it is shown; Level 9 gives 10 > 10, so it
			// is hidden.
			Next_Button_PVE.SetActive(PVEModel.Instance.win.star > 0 && int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(123, true).value) > PVEModel.Instance.Level + 1);



			Label_GetCup.gameObject.SetActive(false);



			// Only the first reward's itemNum counts as gold; an empty reward list gives 0.
			if (PVEModel.Instance.win.reward.Count > 0)

			{

				gold = PVEModel.Instance.win.reward[0].itemNum;

			}

			else

			{

				gold = 0;

			}

			Item_CupMaxTip.SetActive(false);



			Label_PVEGetGold.gameObject.SetActive(true);

			UIUtility.Safe_NGUI(ref Label_Remark, CityInterface.GetStarRemark(PVEModel.Instance.win.star));

			Item_CatTip.SetActive((PVEModel.Instance.win.star < 3));

			Label_GetGold.gameObject.SetActive(false);

			Label_PVEGetGold.text = gold + string.Empty;



			growTweenPVE.ResetToBeginning();

			growTweenPVE.from = 0;

			growTweenPVE.to = gold;

			growTweenPVE.PlayForward();



		}

		// One gold-limit tip exists per mode, and the mode check shows only the matching one.
		// Example: GrowGold 900 + gold 150 = 1050 ≥ capacity 1000 → shown.
		Item_GoldMaxTip.SetActive(Singleton<UserModel>.Instance.GrowGold + gold >= Singleton<ElementModel>.Instance.GoldCapacity &&

			AttackMode.attackType == AttackType1.PVP);

		Item_GoldMaxTipPVE.SetActive(Singleton<UserModel>.Instance.GrowGold + gold >= Singleton<ElementModel>.Instance.GoldCapacity && AttackMode.attackType == AttackType1.PVE);



		ActObj_IsDouble.value = false;

		ActObj_PVEIsDouble.value = false;



		Notification.Push(NotificationType.Sounds, SoundsEvent.StopMusic);



		int starNum = 0;

		if (AttackMode.attackType == AttackType1.PVP)

		{

			starNum = Singleton<PlayerModel>.Instance.Stars;

		}

		else

		{

			starNum = PVEModel.Instance.win.star;

		}



		// Star counts outside 0 to 3 play no sound.
		switch (starNum)

		{

			case 0:

				Notification.Push(NotificationType.Sounds, 3, "fail");

				break;

			case 1:

				Notification.Push(NotificationType.Sounds, 3, "winstar_1_star");

				break;

			case 2:

				Notification.Push(NotificationType.Sounds, 3, "winstar_2_star");

				break;

			case 3:

				Notification.Push(NotificationType.Sounds, 3, "winstar_3_star");

				break;



		}

	}



	/// <summary>
	/// Hides the message button; nothing in this class calls it.
	/// </summary>
	public void ResetRemind()

	{

		Remind.SetActive(false);

	}



	/// <summary>
	/// Coroutine scheduled by Show. Each present star appears, followed by a 0.35 s wait; null
	/// entries are skipped without waiting. Then the remark tween plays, and after another 0.35 s
	/// the fireworks show only for one or more stars. Example, 3 stars: stars at 0, 0.35 and 0.7 s,
	/// remark at 1.05 s, fireworks at 1.4 s. A count above 3 would index past the list.
	/// </summary>
	private IEnumerator PlayStarEffect(int starNum)

	{

		for (int i = 0; i < starNum; i++)

		{

			if (stars[i] != null)

			{

				stars[i].SetActive(true);

				yield return new WaitForSeconds(0.35f);

			}

		}

		Label_Remark.gameObject.SetActive(true);

		remarkTween.ResetToBeginning();

		remarkTween.PlayForward();

		yield return new WaitForSeconds(0.35f);

		Effect_Fireworks.SetActive(starNum >= 1);

		if (starNum >= 1)

		{

			Notification.Push(NotificationType.Sounds, 3, "winFire");

		}

	}



	/// <summary>
	/// The base handler runs first, then CanClick can veto; the clicked object is matched against
	/// each stored button in turn.
	/// </summary>
	public override void OnClick(GameObject obj)

	{

		base.OnClick(obj);



		if (!CanClick())

		{

			return;

		}



		if (obj.Equals(Button_Return))

		{

			CloseUI();

			// Switches to home mode after closing and clears LocalCostStone.
			DataManager.instant.TransformMode(TransformModeType.ToHomeMode);

			Singleton<PlayerModel>.Instance.LocalCostStone = false;

		}

		else if(obj.Equals(Remind))

		{

			remindCount ++;

			Singleton<UIMgr>.Instance.ShowUI(UIPanelName.RemindView, null);

		}

		else if (obj.Equals(Button_Double)

			|| obj.Equals(Button_PVEDouble))

		{

			if (usedDoubleCard)

			{

				return;

			}



			// With no double card, a purchase tip is shown; confirming sends the same
			// mode-specific request as the card path below, and both end in OnDoubleFinished with
			// NetMsgControl.mul.
			if (Singleton<UserModel>.Instance.UserInfo.doubleCard < 1)

			{

				NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("购买暴击卡"), StrUtil.GetText("购买一张暴击卡?"),

					() =>

					{

						if (AttackMode.attackType == AttackType1.PVP)

						{

							Singleton<NetMsgControl>.Instance.RequestDoubleGold(() =>

							{

								OnDoubleFinished(NetMsgControl.mul);

							});

						}

						else

						{

							Singleton<NetMsgControl>.Instance.RequestPVEDouble(PVEModel.Instance.Type, PVEModel.Instance.Level,

							PVEModel.Instance.win.star, () => OnDoubleFinished(NetMsgControl.mul));



						}

					}, null,

					4,

					Singleton<TMiaoElfManager>.Instance.GetItem(3, true).need);

			}

			else

			{

				if (AttackMode.attackType == AttackType1.PVP)
				{
					Singleton<NetMsgControl>.Instance.RequestDoubleGold(() =>
					{
						OnDoubleFinished(NetMsgControl.mul);
					});
				}
				else
				{
					Singleton<NetMsgControl>.Instance.RequestPVEDouble(PVEModel.Instance.Type, PVEModel.Instance.Level,
					PVEModel.Instance.win.star, () => OnDoubleFinished(NetMsgControl.mul));


				}
			}

		}

		else if (obj.Equals(Button_Solution))

		{

			// Scans all common settings for a type-21 entry whose count equals the player's
			// MapLevel; the last match wins and the cost stays 0 if none match. The cost is passed
			// to the confirmation tip.
			int cost = 0;

			foreach (TCommonNumberSetting item in Singleton<TCommonNumberSettingManager>.Instance.GetAllItem())

			{

				if (item.type == 21 && Singleton<PlayerModel>.Instance.MapLevel == item.count)

				{

					cost = Convert.ToInt32(item.consume);

				}

			}



			NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("观看解法"), StrUtil.GetText("确定观看解法，对手会获得一些钻石!"),

				() =>

				{

					if (AttackMode.attackType == AttackType1.PVP)

					{

						// After the server replies, either mode's request closes the panel.
						Singleton<NetMsgControl>.Instance.RequestSeeSolution

						(

							Singleton<PlayerModel>.Instance.AtttackRecordID,

							() => CloseUI()

						);

					}

					else

					{

						Singleton<NetMsgControl>.Instance.RequestPVESeeSolution

						(

							PVEModel.Instance.Type,

							PVEModel.Instance.Level,

							() => CloseUI()

						);

					}

				}, null, 3, cost);





		}

		else if (obj.Equals(Next_Button_PVP))

		{

			// Waits 0.3 s before searching for a new opponent.
			DataManager.instant.DelayFuncHandle

			(

					0.3f,

					new Action(() =>

					{

						BattleInterface.NormalSearchOpponet();

					})

			);

		}

		else if (obj.Equals(Next_Button_PVE))

		{

			DataManager.instant.DelayFuncHandle

			(

					0.3f,

					new Action(() =>

					{

						// Level is raised before the request so the begin request asks for the
						// following level; on reply the mode is set to PVE and the game switches
						// to attack mode.
						PVEModel.Instance.Level++;

						Singleton<NetMsgControl>.Instance.RequestPVEBegin(

							PVEModel.Instance.Info.type, PVEModel.Instance.Level,

							() =>

							{

								AttackMode.attackType = AttackType1.PVE;

								DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode);

							});

					})

			);

		}



	}





	/// <summary>
	/// Called with the server's multiplier. It shows the multiplier text, animates the mode's gold
	/// label from gold to gold × mul (e.g. 200 × 2 animates 200 → 400), turns on the double effect
	/// and toggle, and sets usedDoubleCard so the buttons stop responding.
	/// </summary>
	private void OnDoubleFinished(int mul)

	{

		int extraMax = Singleton<ElementModel>.Instance.GoldCapacity - Singleton<UserModel>.Instance.GrowGold;

		int target = DataManager.instant.getGold + Mathf.Min(extraMax, (int)DataManager.instant.getGold);

		if (AttackMode.attackType == AttackType1.PVP)

		{

			jibei.text = StrUtil.GetText("已加{0}倍", mul);



			growTween.from = gold;

			growTween.to = gold * mul;

			growTween.ResetToBeginning();

			growTween.PlayForward();



			effect.SetActive(true);

			ActObj_IsDouble.value = true;

		}

		else

		{

			jibeiPVE.text = StrUtil.GetText("已加{0}倍", mul);

			growTweenPVE.from = gold;

			growTweenPVE.to = gold * mul;

			growTweenPVE.ResetToBeginning();

			growTweenPVE.PlayForward();

			ActObj_PVEIsDouble.value = true;

			effectPve.SetActive(true);

		}

		// After doubling, this tip depends only on GrowGold reaching GoldCapacity.
		Item_GoldMaxTip.SetActive(Singleton<UserModel>.Instance.GrowGold >= Singleton<ElementModel>.Instance.GoldCapacity);

		usedDoubleCard = true;

	}



	public override void CloseUI()

	{

		base.CloseUI();

	}



	/// <summary>
	/// Once the opening animation ends, the guide callback runs if it is set and the guide is
	/// showing.
	/// </summary>
	public override void OnOpenOverEvent()

	{

		base.OnOpenOverEvent();

		if (Singleton<GuideModel>.Instance.showGuide && OnAttackSuccess != null)

		{

			OnAttackSuccess();

			OnAttackSuccess = null;

		}

	}



	/// <summary>
	/// Fills every button and tip label with localized text from StrUtil.GetText; ShowUI calls this
	/// on each opening.
	/// </summary>
	public override void RefreshLabel()

	{

		base.RefreshLabel();



		UIUtility.Safe_NGUI(ref label_return, StrUtil.GetText("返回"));

		UIUtility.Safe_NGUI(ref label_message, StrUtil.GetText("留言"));

		UIUtility.Safe_NGUI(ref label_watch, StrUtil.GetText("观看解法"));

		UIUtility.Safe_NGUI(ref label_tips, StrUtil.GetText("升级喵喵更容易拿到3星"));

		UIUtility.Safe_NGUI(ref lb_double, StrUtil.GetText("加倍?"));

		UIUtility.Safe_NGUI(ref lb_doublePVE, StrUtil.GetText("加倍?"));

		UIUtility.Safe_NGUI(ref lb_nextbtn, StrUtil.GetText("下一关"));

		UIUtility.Safe_NGUI(ref lb_nextpvp, StrUtil.GetText("下一个"));

		UIUtility.Safe_NGUI(ref lb_GoldMaxTip, StrUtil.GetText("金币达上限，请升级宝箱"));

		UIUtility.Safe_NGUI(ref lb_GoldMaxTipPVE, StrUtil.GetText("金币达上限，请升级宝箱"));

		UIUtility.Safe_NGUI(ref lb_CupMaxTip, StrUtil.GetText("奖杯达到条件，可以晋级啦"));





	}

}
