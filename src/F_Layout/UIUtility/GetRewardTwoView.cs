using System;
using System.Collections.Generic;
using UnityEngine;

public class GetRewardTwoView : APanelBase
{
	public static GetRewardTwoView Instance => Singleton<GetRewardTwoView>.Instance;
	private GameObject Button_sure, Button_Close, Mask;
	UITexture TitltIcon;
	private UILabel Label_Title;
	private GameObject hint;
	private GameObject OutEffect;
	private UILabel Label_sure;
	private UILabel lb_hint;
	public Action CloseEvent;

	public GetRewardTwoView()
	{
		isFilm = true;
	}

	public override void Init()
	{
		base.Init();
		TitltIcon = UIUtility.GetComponent<UITexture>(Trans, "TitltIcon");
		Label_Title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
		Label_sure = UIUtility.GetComponent<UILabel>(Trans, "Label_sure");
		hint = UIUtility.Control("hint", m_gameobj);
		lb_hint = UIUtility.GetComponent<UILabel>(hint.transform, "Label_hint");
		itemGroup = new UIActionGridGroup<GetRewardItem>();
		itemGroup.setObj(UIUtility.Control("grid", m_gameobj));
		scrollview = UIUtility.GetComponent<UIScrollView>(Trans, "GoodsPanel");
		Button_sure = Control("Button_sure");
		Button_Close = Control("Button_Close");
		Mask = Control("Mask");
		OutEffect = Control("OutEffect");
		// The list index is the integer value of RewardFrom (see RefreshView), so this order must
		// match the enum's declaration order; a source value of 6 or more would throw when looked
		// up.
		titles = new List<string>
		{
			"active_getSuccess_word.png",
			"active_purchaseSuccess_word.png",
			"active_firstBuySuccess_word.png",
			"active_repeatConversion_word.png",
			"active_rewardList_word.png",
			"active_rewardPreview_word.png",
		};
		// Starts hidden; RefreshView turns it on only for RewardFrom.Show, in place of the title
		// texture.
		Label_Title.gameObject.SetActive(false);
	}

	public override void AddEventListener()
	{
		base.AddEventListener();
		// The confirm button, close button and mask all route to the same OnClick, so any of them
		// dismisses the panel.
		UIUtility.BindClickEvent(Button_sure, OnClick, true);
		UIUtility.BindClickEvent(Button_Close, OnClick, true);
		UIUtility.BindClickEvent(Mask, OnClick, true);
		itemGroup.AddEventListener();
	}

	public override void RemoveEventListener()
	{
		base.RemoveEventListener();
		UIUtility.RemoveClickEvent(Button_sure);
		UIUtility.RemoveClickEvent(Button_Close);
		UIUtility.RemoveClickEvent(Mask);
		itemGroup.RemoveEventListener();
	}
	private UIScrollView scrollview;
	private List<string> titles;
	private RewardFrom rewardFrom;

	/// <summary>
	/// 刷新界面
	/// </summary>
	public void RefreshContent(RewardFrom from, List<ShowItemInfo> list, float z = 0f, Action CloseCall = null)
	{
		// RefreshView must run first because it stores rewardFrom, which OnOpenOverEvent reads
		// later to decide whether to play OutEffect.
		RefreshView(from, z, CloseCall);
		itemGroup.DefaultRefresh(list);

		// Preview mode never shows the capacity warning; every other source checks the rewards
		// against the player's limits.
		if (from == RewardFrom.Show)
		{
			hint.SetActive(false);
		}
		else
		{
			showRewardHint(list);
		}
		RefreshLabel();
	}
	private UIActionGridGroup<GetRewardItem> itemGroup;

	public void RefreshContent(RewardFrom from, List<RewardData> list, float z = 0f, Action CloseCall = null)
	{
		RefreshView(from, z, CloseCall);
		itemGroup.DefaultRefresh(list);

		if (from == RewardFrom.Show)
		{
			hint.SetActive(false);
		}
		else
		{
			showRewardHint(list);
		}
		RefreshLabel();
	}

	private void RefreshView(RewardFrom from, float z = 0f, Action CloseCall = null)
	{
		rewardFrom = from;
		CloseEvent = CloseCall;

		// The texture arrives through a callback, so the icon may update after this method
		// returns; it is still requested for Show even though the icon is then hidden.
		TextrueLoadMgr.GetInstance().GetTextureByName(titles[(int) from], (tex) =>
		{
			TitltIcon.mainTexture = tex;
			TitltIcon.MakePixelPerfect();
		});
		TitltIcon.gameObject.SetActive(from != RewardFrom.Show);
		Label_Title.gameObject.SetActive(from == RewardFrom.Show);
		// A z of 0 means "keep the current depth", so this path can never move the panel back to
		// exactly z = 0.
		if (z != 0)
		{
			this.Trans.localPosition = new Vector3(this.Trans.localPosition.x, this.Trans.localPosition.y, z);
		}
		// Only purchase and recharge rewards play the reward sound.
		if (from == RewardFrom.Buy || from == RewardFrom.Recharge)
		{
            //充值时播放领取奖励的音效
            Notification.Push(NotificationType.Sounds, 3, "getReward");
		}
	}

	public void showRewardHint(List<ShowItemInfo> list)
	{
		// Each entry is tested on its own against the current balance, not summed: with 900 of
		// 1000 diamonds, two entries of 60 each give 960 and show no hint, while one entry of 100
		// gives 1000 >= 1000 and shows it.
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].itemType == 4) // 钻石
			{
				AccountType type = AccountType.Stone;
				if (list[i].itemNum + Convert.ToInt32(Singleton<UserModel>.Instance.GetAccountTypeNum(type)) >=
				    Singleton<UserModel>.Instance.GetAccountTypeCapcity(type))
				{
					hint.SetActive(true);
					return;
				}
			}
			else if (list[i].itemType == 2) // 金币
			{
				AccountType type = AccountType.SystemGold;
				if (list[i].itemNum + Convert.ToInt32(Singleton<UserModel>.Instance.GetAccountTypeNum(type)) >=
				    Singleton<UserModel>.Instance.GetAccountTypeCapcity(type))
				{
					hint.SetActive(true);
					return;
				}
			}
		}

		hint.SetActive(false);
	}

	/// <summary>
	/// Same rule as the ShowItemInfo overload: type 4 is checked against Stone, type 2 against
	/// SystemGold, and other types are ignored.
	/// </summary>
	public void showRewardHint(List<RewardData> list)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].itemType == 4) // 钻石
			{
				AccountType type = AccountType.Stone;
				if (list[i].itemNum + Convert.ToInt32(Singleton<UserModel>.Instance.GetAccountTypeNum(type)) >=
				    Singleton<UserModel>.Instance.GetAccountTypeCapcity(type))
				{
					hint.SetActive(true);
					return;
				}
			}
			else if (list[i].itemType == 2) // 金币
			{
				AccountType type = AccountType.SystemGold;
				if (list[i].itemNum + Convert.ToInt32(Singleton<UserModel>.Instance.GetAccountTypeNum(type)) >=
				    Singleton<UserModel>.Instance.GetAccountTypeCapcity(type))
				{
					hint.SetActive(true);
					return;
				}
			}
		}

		hint.SetActive(false);
	}

	public override void OnOpenOverEvent()
	{
		base.OnOpenOverEvent();

		// The outgoing effect plays only for sources other than plain Get and Show.
		if (rewardFrom != RewardFrom.Get && rewardFrom != RewardFrom.Show)
		{
			OutEffect.SetActive(true);
		}
	}

	public override void CloseUI()
	{
		base.CloseUI();
		OutEffect.SetActive(false);
		// Resetting to Get means that a reopen without a new RefreshContent call plays no
		// OutEffect.
		rewardFrom = RewardFrom.Get;
		// The callback is cleared after it runs, so it fires once per RefreshContent even if
		// CloseUI is called again.
		if (CloseEvent != null)
		{
			CloseEvent();
			CloseEvent = null;
		}
	}

	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		if (!CanClick()) return;
		CloseUI();
		// These two activity panels are closed as well, whichever screen opened this one.
		Singleton<UIMgr>.Instance.CloseUI(UIPanelName.ActiveEveryDayView);
		Singleton<UIMgr>.Instance.CloseUI(UIPanelName.ActiveSevenDayView);
		
	}

	public override void RefreshLabel()
	{
		base.RefreshLabel();

		// The title, button text and warning text are set from localized lookups on every refresh,
		// so they follow the current language.
		UIUtility.Safe_NGUI(ref Label_Title, StrUtil.GetText("奖励预览"));
		UIUtility.Safe_NGUI(ref Label_sure, StrUtil.GetText("确定"));

		UIUtility.Safe_NGUI(ref lb_hint, StrUtil.GetText("达到上限的资源被浪费啦！"));
	}

}
