/*
 * Drives one card in the guard shop list. Refresh reads a TElement and works out three things:
 * whether the card is locked by arena level, whether it sits on the advance-guard page, and
 * whether that guard was already obtained. It then fills two info rows, spawns the model and grays
 * it when locked. Selection state from ASelectItemBase decides whether the buy button and the
 * handbook collider are live. A click on the card goes up through callBack. The buy button either
 * runs the gold or diamond purchase checks and the server request, or, on the advance page, routes
 * the player to the activity lottery page.
 */
using System;
using UnityEngine;

public class ShopGuardItem : ASelectItemBase
{
	private UILabel Label_SkinName;

	private UILabel Label_SkinDes;

	private UITable Table_oneLine;

	private UITable Table_twoLine;

	private UILabel Label_oneLeft;

	private UILabel Label_oneRight;

	private UILabel Label_twoLeft;

	private UILabel Label_twoRight;

	private UISprite Sprite_oneLine;

	private UISprite Sprite_twoLine;

	private GameObject btn_handbook;

	private GameObject obtainWay;

	private GameObject ShowInfo;

	private BoxCollider col_handbook;

	private GameObject btn_BuyGuard;

	private GameObject BottomBar;

	private UILabel Label_BuyGuard;

	private UILabel ContitionLabel;

	private UIPlayTween playTween;

	private GameObject ModelPos;

	/// <summary>
	/// Root of the spawned model; null means ShowItemModel must instantiate again. DestroyModel
	/// clears it, but Model keeps its old reference.
	/// </summary>
	private GameObject gardModel;

	private GameObject Model;

	private UITable smallTable;

	private Shader shader;

	private Shader shader_gray;

	/// <summary>
	/// Material of the first skinned mesh under Model, kept so Refresh and DestroyModel can swap
	/// its shader between normal and gray.
	/// </summary>
	private Material modelMaterial;

	/// <summary>
	/// Skin ID of the model currently shown; it starts at 0, so the first Refresh with another ID
	/// goes through DestroyModel, which does nothing while gardModel is null.
	/// </summary>
	private int modelID;

	public TSkin tSkin;

	public TElement tEle;

	public bool isOpen;

	public Action<ShopGuardItem> callBack;

	private bool isLock;

	private bool isVision;

	/// <summary>
	/// Copied from ShopGuardView.Instance.CurPageType on each Refresh, so the view must set the
	/// page type before refreshing its items.
	/// </summary>
	private bool isAdvanceGuard;

	/// <summary>
	/// Only recomputed on the advance page for an unlocked card; a locked card keeps the value from
	/// the previous Refresh.
	/// </summary>
	private bool isGetAdvanceGuard;

	/// <summary>
	/// Upgrade in progress, captured by BuyGuard when every worker is busy; OnBuildNow acts on it
	/// later from the tip's confirm button.
	/// </summary>
	private ElementDataInfo curChooseData;

	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		Label_SkinName = UIUtility.GetComponent<UILabel>(this.Trans, "Label_Name");
		Label_SkinDes = UIUtility.GetComponent<UILabel>(this.Trans, "Label_Des");
		Label_BuyGuard = UIUtility.GetComponent<UILabel>(this.Trans, "Label_Hint");
		ContitionLabel = UIUtility.GetComponent<UILabel>(this.Trans, "ContitionLabel");
		Table_oneLine = UIUtility.GetComponent<UITable>(this.Trans, "table_oneLine");
		Table_twoLine = UIUtility.GetComponent<UITable>(this.Trans, "table_twoLine");
		Label_oneLeft = UIUtility.GetComponent<UILabel>(this.Trans, "Label_oneLeft");
		Label_oneRight = UIUtility.GetComponent<UILabel>(this.Trans, "Label_oneRight");
		Label_twoLeft = UIUtility.GetComponent<UILabel>(this.Trans, "Label_twoLeft");
		Label_twoRight = UIUtility.GetComponent<UILabel>(this.Trans, "Label_twoRight");
		Sprite_oneLine = UIUtility.GetComponent<UISprite>(this.Trans, "Sprite_oneLine");
		Sprite_twoLine = UIUtility.GetComponent<UISprite>(this.Trans, "Sprite_twoLine");
		ModelPos = UIUtility.Control("ModelPos", this.m_gameobj);
		btn_handbook = UIUtility.Control("sprite_handbook", this.m_gameobj);
		btn_BuyGuard = UIUtility.Control("Sprite_BuyAndUse", this.m_gameobj);
		col_handbook = btn_handbook.GetComponent<BoxCollider>();
		obtainWay = UIUtility.Control("obtainWay", this.m_gameobj);
		ShowInfo = UIUtility.Control("ShowInfo", this.m_gameobj);
		BottomBar = UIUtility.Control("BottomBar", this.m_gameobj);
		shader = Shader.Find("Unlit/Texture");
		shader_gray = Shader.Find("Unlit/Texture_Gray");
	}

	public override void AddEventListener()
	{
		base.AddEventListener();
		UIUtility.BindClickEvent(this.m_gameobj, OnClick);
		UIUtility.BindClickEvent(btn_handbook, OnClick);
		UIUtility.BindClickEvent(btn_BuyGuard, OnClick);
	}

	public override void RemoveEventListener()
	{
		base.RemoveEventListener();
		UIUtility.RemoveClickEvent(this.m_gameobj);
		UIUtility.RemoveClickEvent(btn_handbook);
		UIUtility.RemoveClickEvent(btn_BuyGuard);
	}

	public override void Refresh<T>(T data)
	{
		base.Refresh(data);
		setItemName();
		tEle = (data as TElement);
		// ID 99 takes the name from tEle.elementName instead of the skin and leaves the model's
		// shader untouched.
		isVision = (tEle.ID == 99);
		isAdvanceGuard = (ShopGuardView.Instance.CurPageType == GuardType.AdvanceGuard);
		tSkin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(tEle.actionType);
		// Example: MapLevel 3 with openArenaLv 5 gives isLock true, so refreshHint runs instead of
		// refreshItemValue.
		isLock = (Singleton<UserModel>.Instance.MapLevel < tEle.openArenaLv);
		UIUtility.Safe_NGUI(ref Label_BuyGuard, (!isAdvanceGuard) ? StrUtil.GetText("确认购买") : StrUtil.GetText("前往获得"));
		UIUtility.Safe_NGUI(ref Label_SkinName, isVision ? StrUtil.GetText(tEle.elementName) : StrUtil.GetText(tSkin.elementName));
		UIUtility.Safe_NGUI(ref Label_SkinDes, StrUtil.GetText(tSkin.desc));
		if (isLock)
		{
			refreshHint();
		}
		else
		{
			refreshItemValue();
		}
		// Must run before the shader swap below, because modelMaterial is only assigned when a
		// model is instantiated.
		ShowItemModel();
		if (!isVision)
		{
			modelMaterial.shader = ((!isLock) ? shader : shader_gray);
		}
		// Locking also disables the buy button's collider, so it cannot be clicked even if it is
		// shown.
		btn_BuyGuard.GetComponent<BoxCollider>().enabled = (!isLock);
	}

	private void ShowItemModel()
	{
		// A new skin ID drops the old model so the next check instantiates the matching one; the
		// same ID reuses the existing object and only reactivates it.
		if (modelID != tSkin.ID)
		{
			modelID = tSkin.ID;
			DestroyModel();
		}
		if (gardModel == null)
		{
			GameConst.Element.InstantElement(tSkin, ModelPos.transform, isVision, out gardModel, out Model);
			// Expects the instantiated model to contain a SkinnedMeshRenderer; the first one found
			// supplies the material.
			modelMaterial = Model.transform.GetComponentInChildren<SkinnedMeshRenderer>().material;
		}
		if (Model != null)
		{
			Model.SetActive(true);
		}
	}

	private void refreshHint()
	{
		// Only the basic page replaces the info rows with the arena-level condition; on the
		// advance page this method changes nothing.
		if (!isAdvanceGuard)
		{
			Table_oneLine.gameObject.SetActive(false);
			Table_twoLine.gameObject.SetActive(false);
			ContitionLabel.gameObject.SetActive(true);
			obtainWay.SetActive(false);
			UIUtility.Safe_NGUI(ref ContitionLabel, StrUtil.GetText("{0}阶竞技场解锁", tEle.openArenaLv));
		}
	}

	private void refreshItemValue()
	{
		// Basic page: row one shows the build time from creationTime, row two the price, with a
		// gold icon when purchaseType is 3 and a diamond icon otherwise.
		if (!isAdvanceGuard)
		{
			bool flag = tEle.purchaseType == 3;
			string text = DataManager.instant.SecondIntToDateStr(tEle.creationTime);
			if (string.IsNullOrEmpty(text))
			{
				text = "0";
			}
			string numToStr = tEle.price.ToString();
			UIUtility.Safe_NGUI(ref Label_oneLeft, StrUtil.GetText("建造:"));
			UIUtility.Safe_NGUI(ref Label_oneRight, text);
			UIUtility.Safe_NGUI(ref Sprite_oneLine, "common_time_icon");
			UIUtility.Safe_NGUI(ref Label_twoLeft, StrUtil.GetText("消耗:"));
			UIUtility.Safe_NGUI(ref Label_twoRight, Utils.GetNumToStr(numToStr));
			UIUtility.Safe_NGUI(ref Sprite_twoLine, (!flag) ? "common_diamond_icon" : "common_gold_icon");
			UIUtility.Snap_Sprite(Sprite_oneLine, 0.8f, true);
			UIUtility.Snap_Sprite(Sprite_twoLine, 0.65f, true);
			Label_oneRight.gameObject.SetActive(true);
			Table_oneLine.gameObject.SetActive(true);
			Table_twoLine.gameObject.SetActive(true);
			ContitionLabel.gameObject.SetActive(false);
			obtainWay.SetActive(false);
			isGetAdvanceGuard = false;
			ShowInfo.SetActive(false);
			BottomBar.SetActive(true);
		}
		else
		{
			// Advance page: an owned guard shows ShowInfo and hides the bottom bar and both rows.
			// Otherwise the rows show the lottery source, and purchaseType 1 reads as a draw while
			// any other value reads as an event.
			isGetAdvanceGuard = Singleton<ElementModel>.Instance.isGetAdvanceGuard(tEle.ID);
			obtainWay.SetActive(false);
			ShowInfo.SetActive(isGetAdvanceGuard);
			BottomBar.SetActive(!isGetAdvanceGuard);
			Table_oneLine.gameObject.SetActive(!isGetAdvanceGuard);
			Table_twoLine.gameObject.SetActive(!isGetAdvanceGuard);
			ContitionLabel.gameObject.SetActive(false);
			if (!isGetAdvanceGuard)
			{
				UIUtility.Safe_NGUI(ref Label_oneLeft, StrUtil.GetText("幸运喵获得"));
				if (isVision)
				{
					UIUtility.Safe_NGUI(ref Sprite_oneLine, GameConst.Currency.getIconNameByType(GoodsType.VISIONSPRIT));
				}
				else
				{
					UIUtility.Safe_NGUI(ref Sprite_oneLine, GameConst.Currency.getIconNameByType(15, tEle.ID));
				}
				UIUtility.Safe_NGUI(ref Label_twoLeft, StrUtil.GetText("方式:"));
				UIUtility.Safe_NGUI(ref Label_twoRight, (tEle.purchaseType != 1) ? StrUtil.GetText("活动") : StrUtil.GetText("抽取"));
				UIUtility.Safe_NGUI(ref Sprite_twoLine, GameConst.Currency.getIconNameByType(GoodsType.LOTTERY));
				UIUtility.Snap_Sprite(Sprite_oneLine, 0.8f, true);
				UIUtility.Snap_Sprite(Sprite_twoLine, 0.65f, true);
				// Row one on the advance page has only a caption and an icon, so its right label
				// is hidden.
				Label_oneRight.gameObject.SetActive(false);
			}
		}
		// Re-lay out both tables after their text and sprites change so spacing fits the new
		// widths.
		Table_oneLine.Reposition();
		Table_twoLine.Reposition();
	}

	/// <summary>
	/// Checks run in order and the first failing one stops the purchase: tutorial active, no free
	/// rest position, all workers busy, gold storage below price, then funds via checkMoney.
	/// </summary>
	public void BuyGuard()
	{
		if (Singleton<GuideModel>.Instance.showGuide)
		{
			return;
		}
		int num;
		if (!DataManager.instant.IsEmptyRestPos(out num))
		{
			DebugManager.Log("建造数量已经达到最大数量", DebugManager.DEBUG_TYPE.WARNING);
			return;
		}
		// Needs useThread to be positive and at least WorkerNums; with zero workers in use this
		// branch is skipped.
		if (Singleton<UserModel>.Instance.UserInfo.useThread > 0 && Singleton<UserModel>.Instance.UserInfo.useThread >= Singleton<UserModel>.Instance.WorkerNums)
		{
			curChooseData = Singleton<ElementModel>.Instance.getUpgradeData();
			int num2 = (int)curChooseData.UpgradeLeftTime / 1000;
			// Rounds the remaining seconds up to 300-second blocks: 650000 ms gives 650 s, and 650
			// / 300 = 2 with remainder 50, so arg is 3.
			int arg = num2 / 300 + ((num2 % 300 == 0) ? 0 : 1);
			NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("正在建造"), StrUtil.GetText("蓝色喵精灵全部都在忙。是否立刻完成当前建造？"), OnBuildNow, null, 3, arg);
		}
		else if (Singleton<ElementModel>.Instance.GoldCapacity < tEle.price)
		{
			// This storage check compares GoldCapacity with price for every purchase type, before
			// checkMoney looks at the currency.
			DebugManager.Log("请先升级宝箱，提升金币最大储量", DebugManager.DEBUG_TYPE.WARNING);
			HomeMode.instant.CreatArrowTag(302);
		}
		else if (checkMoney())
		{
			OnBuyNewGuard();
		}
	}

	/// <summary>
	/// Returns true when the player can pay; purchaseType 3 pays with GrowGold plus SystemGold,
	/// other types with diamonds. Example: price 1000, GrowGold 300 and SystemGold 200 show a tip
	/// with a shortfall of 500, and its confirm button calls OnBuyNewGuard directly.
	/// </summary>
	private bool checkMoney()
	{
		bool flag = tEle.purchaseType == 3;
		if (flag)
		{
			if (Singleton<UserModel>.Instance.GrowGold + Singleton<UserModel>.Instance.SystemGold < tEle.price)
			{
				NewTipView.Instance.ShowTip(TipType.LackRes, StrUtil.GetText("建造"), StrUtil.GetText("购买所缺少的资源:") + "\n" + StrUtil.GetText("金矿(喵石生产机)等级越高，购买越便宜!"), OnBuyNewGuard, null, 1, tEle.price - Singleton<UserModel>.Instance.GrowGold - Singleton<UserModel>.Instance.SystemGold);
				return false;
			}
		}
		else if (Singleton<UserModel>.Instance.UserInfo.diamond < tEle.price)
		{
			DebugManager.AlertMsg("钻石不足", true);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Checks the rest position again because checkMoney's tip can call this without going through
	/// BuyGuard. On a successful request it refreshes the home view and closes both shop panels.
	/// </summary>
	public void OnBuyNewGuard()
	{
		int num;
		if (!DataManager.instant.IsEmptyRestPos(out num))
		{
			DebugManager.AlertMsg("无空的待机位置，无法建造", true);
		}
		else
		{
			Singleton<NetMsgControl>.Instance.RequestBuyGuard(tEle.ID, delegate
			{
				NewHomeView.Instance.Refresh();
				Singleton<UIMgr>.Instance.CloseUI(UIPanelName.NewShopView);
				Singleton<UIMgr>.Instance.CloseUI(UIPanelName.ShopGuardView);
			}, null, true);
		}
	}

	/// <summary>
	/// Called from the busy-workers tip. It does nothing when curChooseData is null, refuses when
	/// diamonds are short, and skips the request while the id is already in the upgrade list. Level
	/// 0 sends 1 as the second argument and other levels send 2; the failure callback removes the
	/// id from the upgrade list.
	/// </summary>
	public void OnBuildNow()
	{
		Debug.Log("************立即完成建造****************");
		if (curChooseData != null)
		{
			if (Singleton<UserModel>.Instance.UserInfo.diamond < curChooseData.FinishUpgradeCostDiamond)
			{
				DebugManager.AlertMsg("钻石数量不足", true);
			}
			else if (!Singleton<ElementModel>.Instance.IsInUpgradeList(curChooseData.OnlyId))
			{
				Singleton<NetMsgControl>.Instance.RequestAccelerateUpgradeElement(curChooseData.OnlyId, (curChooseData.Level != 0) ? 2 : 1, 2, delegate
				{
					Singleton<UIMgr>.Instance.CloseUI(UIPanelName.NewShopView);
					Singleton<UIMgr>.Instance.CloseUI(UIPanelName.ShopGuardView);
					Entity entity = HomeMode.instant.GetEntity(curChooseData.OnlyId);
					if (entity != null)
					{
						entity.OnUpgradeFinished();
					}
				}, delegate
				{
					Singleton<ElementModel>.Instance.RemoveUpgradeList(curChooseData.OnlyId);
				}, true);
			}
		}
	}

	private void GoToGetAdvanceGuard()
	{
		if (tEle.purchaseType == 1)
		{
			// Set before both panels close so that, once NewShopView finishes closing, the
			// activity data is requested and the lottery page opens only if the game is still in
			// HomeMode.
			NewShopView.Instance.OnCloseTweenDone = delegate
			{
				Singleton<NetMsgControl>.Instance.RequestAllActive(delegate
				{
					if (ModeManager.instant.currentMode != null && ModeManager.instant.currentMode is HomeMode)
					{
						Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveCenterView, delegate(APanelBase panel)
						{
							ActiveCenterView.Instance.RefreshContent(ActivePageType.LotteryPage, true);
						}, null, true, false);
					}
				}, null, true);
			};
			ShopGuardView.Instance.CloseUI();
			NewShopView.Instance.CloseUI();
		}
		else
		{
			DebugManager.AlertMsg("活动暂未开启", true);
		}
	}

	public override void NoSelect()
	{
		base.NoSelect();
		btn_BuyGuard.SetActive(false);
		col_handbook.enabled = true;
	}

	/// <summary>
	/// A selected card shows the buy button only when the card can act (not owned on the advance
	/// page, not locked on the basic page). The handbook collider is enabled in exactly the
	/// opposite case, and NoSelect enables it.
	/// </summary>
	public override void InSelect()
	{
		base.InSelect();
		if (isAdvanceGuard)
		{
			btn_BuyGuard.SetActive(!isGetAdvanceGuard);
			col_handbook.enabled = isGetAdvanceGuard;
		}
		else
		{
			btn_BuyGuard.SetActive(!isLock);
			col_handbook.enabled = isLock;
		}
	}

	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		// base.OnClick runs before this tutorial check, so it still sees clicks that are blocked
		// here.
		if (Singleton<GuideModel>.Instance.showGuide)
		{
			return;
		}
		if (obj.Equals(this.m_gameobj))
		{
			// The view sets callBack to select this card in its group.
			if (callBack != null)
			{
				callBack(this);
			}
		}
		else if (obj.Equals(btn_handbook))
		{
			showHandBook();
		}
		else if (obj.Equals(btn_BuyGuard))
		{
			if (isAdvanceGuard)
			{
				GoToGetAdvanceGuard();
			}
			else
			{
				BuyGuard();
			}
		}
	}

	private void showHandBook()
	{
		Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HandbookView, null, null, true, false);
		HandbookView.Instance.RefreshPanel(tEle, tSkin, 1, false);
		HandbookView.Instance.OpenFromUI(true);
	}

	/// <summary>
	/// Resets the cached material to the normal shader and clears gardModel so ShowItemModel builds
	/// a new model; Model and modelMaterial keep their old references.
	/// </summary>
	public void DestroyModel()
	{
		if (gardModel != null)
		{
			UnityEngine.Object.Destroy(gardModel);
			modelMaterial.shader = shader;
			gardModel = null;
		}
	}

	public override void CloseUI()
	{
		base.CloseUI();
	}

	private string name = string.Empty;

	/// <summary>
	/// Prefixes the GameObject name with "Guard" once per card because the original name is cached:
	/// "Item3" becomes "GuardItem3", and later refreshes leave it unchanged.
	/// </summary>
	public void setItemName()
	{
		if (string.IsNullOrEmpty(name))
		{
			name = this.m_gameobj.name;
			this.m_gameobj.name = "Guard" + name;
		}
	}
}
