/*
 * Renders one purchasable item card in the item shop list and carries out its purchase. Refresh
 * reads a TMiaoElf record and fills in the name, icon and description, a reward line, and either a
 * diamond price line or a first-recharge line. It also caches whether the record is a blue elf and
 * whether another blue elf may still be added. A click on the card reaches the owning list through
 * callBack, using the card's numeric GameObject name as its index. Pressing the buy button either
 * requests a one-unit purchase, after checking diamonds and the blue elf limit, or switches to the
 * recharge shop.
 */
using System;
using UnityEngine;
public class ShopMiaoElfItem : ASelectItemBase {
	private UISprite Sprite_bg;
	private UILabel Label_SkinName;
	private UILabel Label_SkinDes;
	private UILabel ContitionLabel;

	private UITable Table_oneLine;
	private UITable Table_twoLine;
	private UILabel Label_oneLeft;
	private UILabel Label_oneRight;
	private UILabel Label_twoLeft;
	private UILabel Label_twoRight;
	private UISprite Sprite_oneLine;
	private UISprite Sprite_twoLine;

	private UISprite sprite_icon;
	private GameObject btn_recharge;
	private GameObject sprite_handbook;

	private UILabel Label_recharge;
	private GameObject gardModel;
	private Transform Model;
	private Material material;
	private int modelID;

	public int Itemidx;
	public TMiaoElf tMiaoElf;
	public System.Action<ShopMiaoElfItem> callBack;

	//是否可以购买
	private bool isCanBuy;

	/// <summary>
	/// Set in Refresh and read by InSelect and GoToBuy, so Refresh must run before either of them.
	/// </summary>
	private bool isBlueElf;

	public override void setObj (GameObject obj)
	{
		base.setObj (obj);
		Label_SkinName = UIUtility.GetComponent<UILabel> (Trans, "Label_Name");
		Label_SkinDes = UIUtility.GetComponent<UILabel> (Trans, "Label_Des");
		Label_recharge = UIUtility.GetComponent<UILabel> (Trans, "Label_Hint");
		Table_oneLine = UIUtility.GetComponent<UITable> (Trans, "table_oneLine");

		Table_twoLine = UIUtility.GetComponent<UITable> (Trans, "table_twoLine");
		Label_oneLeft = UIUtility.GetComponent<UILabel> (Trans, "Label_oneLeft");
		Label_oneRight = UIUtility.GetComponent<UILabel> (Trans, "Label_oneRight");
		Label_twoLeft = UIUtility.GetComponent<UILabel> (Trans, "Label_twoLeft");
		Label_twoRight = UIUtility.GetComponent<UILabel> (Trans, "Label_twoRight");
		Sprite_oneLine = UIUtility.GetComponent<UISprite> (Trans, "Sprite_oneLine");
		Sprite_twoLine = UIUtility.GetComponent<UISprite> (Trans, "Sprite_twoLine");

		sprite_icon = UIUtility.GetComponent<UISprite> (Trans, "sprite_icon");

		// The buy button shares the card's OnClick handler, which tells the two apart by the
		// object passed in.
		btn_recharge = UIUtility.Control ("Sprite_BuyAndUse", m_gameobj);
		sprite_handbook = UIUtility.Control ("sprite_handbook", m_gameobj);
		sprite_handbook.SetActive (false);
	}
	public override void AddEventListener ()
	{
		base.AddEventListener ();
		UIUtility.BindClickEvent (m_gameobj, OnClick, true);
		UIUtility.BindClickEvent (btn_recharge, OnClick, true);
	}
	public override void RemoveEventListener ()
	{
		base.RemoveEventListener ();
		UIUtility.RemoveClickEvent (m_gameobj);
		UIUtility.RemoveClickEvent (btn_recharge);
	}
	public override void Refresh<T> (T data)
	{
		base.Refresh (data);
		tMiaoElf = data as TMiaoElf;

		isBlueElf = tMiaoElf.type == (int)PropType.BlueElfUnit;
		// Snapshot taken only here: a purchase is allowed while the worker count is below the blue
		// elf maximum, e.g. 4 of 5 allows it and 5 of 5 does not. InSelect and GoToBuy reuse this
		// value without recomputing it.
		isCanBuy = Singleton <UserModel>.Instance.WorkerNums < Singleton<MiaoElfDataMgr>.Instance.MaxBlueElf;
		
		UIUtility.Safe_NGUI (ref Label_SkinName, StrUtil.GetText (tMiaoElf.name));

		UIUtility.Safe_NGUI (ref sprite_icon, tMiaoElf.icon);

		UIUtility.Safe_NGUI (ref Label_SkinDes, StrUtil.GetText (tMiaoElf.des));

		// getResultByType runs before the reward sprite is shown or hidden below, because for some
		// types it also sets and sizes Sprite_oneLine.
		string oneRight = getResultByType (tMiaoElf.type);		
		UIUtility.Safe_NGUI (ref Label_oneLeft, StrUtil.GetText (tMiaoElf.result));
		UIUtility.Safe_NGUI (ref Label_oneRight, oneRight);
		
		string content = string.Empty;
		// Items whose getType is Buy show a diamond price taken from need. Any other getType shows
		// a first-recharge label, hides the price icon and amount, and makes the button lead to
		// the recharge shop.
		bool isDiamond = tMiaoElf.getType == (int)TGetType.Buy;
		int diamond = tMiaoElf.need;
		if(isDiamond){
			UIUtility.Safe_NGUI (ref Label_twoLeft, StrUtil.GetText ("购买:"));
			UIUtility.Safe_NGUI (ref Sprite_twoLine, "common_diamond_icon");
			UIUtility.Safe_NGUI (ref Label_twoRight, diamond);
			content = StrUtil.GetText ("确认购买");;
		} else {
			UIUtility.Safe_NGUI (ref Label_twoLeft, StrUtil.GetText ("首充礼包获得"));
			content = StrUtil.GetText ("跳转到充值");
		}
		UIUtility.Safe_NGUI (ref Label_recharge, content);

		UIUtility.Snap_Sprite (sprite_icon, 1f, true);
		UIUtility.Snap_Sprite (Sprite_twoLine, 0.65f, true);
		Sprite_twoLine.gameObject.SetActive(isDiamond);
		Label_twoRight.gameObject.SetActive(isDiamond);

		sprite_icon.gameObject.SetActive(true);

		
		// Only blue elves are greyed out, and only when the worker limit has been reached; every
		// other item keeps a white icon.
		if(isBlueElf){
			sprite_icon.color = isCanBuy ? Color.white : Color.gray;
		} else {
			sprite_icon.color = Color.white;
		}
		
		// The reward icon is visible for exactly the types whose case in getResultByType assigns
		// Sprite_oneLine; every other type shows text only.
		int showOneLine = (int)PropType.DoubleCard;
		Sprite_oneLine.gameObject.SetActive(
			tMiaoElf.type == showOneLine || 
			tMiaoElf.type == (int)PropType.WorkerBuffThirty ||
			tMiaoElf.type == (int)PropType.RollBytsStone ||
			tMiaoElf.type == (int)PropType.RollBytsDiamond ||
			tMiaoElf.type == (int)PropType.RollBytsBoth);

		ResetPosition ();
	}

	/// <summary>
	/// Re-lays out both line tables so that the label and icon sizes set during Refresh take
	/// effect.
	/// </summary>
	public void ResetPosition(){
		Table_oneLine.Reposition ();
		Table_twoLine.Reposition ();
	}

	/// <summary>
	/// Parses a constant-table value looked up with a type-specific id. WorkerBuffThirty returns
	/// need directly, and unlisted types or a null row give 0.
	/// </summary>
	private int getMoney(int type){
		TCommonConstantHoriz item = null;

		switch (type) {
		case (int)PropType.NewAdvanceWorkerUnit:
		case (int)PropType.AdvanceWhiteElfUnit:
			int id = type == (int)PropType.NewAdvanceWorkerUnit ? 21 : 22;
			item = Singleton<TCommonConstantHorizManager>.Instance.GetItem(id, true);
			break;
		case (int)PropType.DoubleCard:
			item = Singleton<TCommonConstantHorizManager>.Instance.GetItem(13, true);
			break;
		case (int)PropType.WorkerBuffThirty:
			return tMiaoElf.need;
		case (int)PropType.BlueElfUnit:
			item = Singleton<TCommonConstantHorizManager>.Instance.GetItem(26, true);
			break;
		default:
			break;
		}

		if(item != null){
			return int.Parse(item.value);
		}
		return 0;		
	}

	/// <summary>
	/// Builds the reward text. Single units give "+1". The two advance types give "+" and a
	/// duration formatted by TimeToDHMS from a constant row. The buff and two of the roll types
	/// give "+" and a constant's raw value. Unlisted types give an empty string.
	/// </summary>
	private string getResultByType(int type){
		string content = string.Empty;
		switch (type) {
		case (int)PropType.NewWorkerUnit:
		case (int)PropType.BlueElfUnit:
			content = "+1";
			break;
		case (int)PropType.NewAdvanceWorkerUnit:
		case (int)PropType.AdvanceWhiteElfUnit:
			TCommonConstantHoriz item;
			int id = type == (int)PropType.NewAdvanceWorkerUnit ? 23 : 24;
			item = Singleton<TCommonConstantHorizManager>.Instance.GetItem(id, true);
			// A non-numeric value in the constant row makes Int64.Parse throw FormatException.
			long time = Int64.Parse(item.value);
			content = "+" + TimeUtility.TimeToDHMS(time, true);
			break;
		case (int)PropType.DoubleCard:
			UIUtility.Safe_NGUI (ref Sprite_oneLine, "common_double_icon");

			UIUtility.Snap_Sprite (Sprite_oneLine, 0.7f, true);
			content = "+1";
			break;
		case (int)PropType.WorkerBuffThirty:
			UIUtility.Safe_NGUI (ref Sprite_oneLine, "common_double_icon");
			item = Singleton<TCommonConstantHorizManager>.Instance.GetItem(55, true);

			UIUtility.Snap_Sprite (Sprite_oneLine, 0.7f, true);
			content = "+" + item.value;
			break;
		case (int)PropType.RollBytsStone:
			UIUtility.Safe_NGUI (ref Sprite_oneLine, "active_luckDrawRoll_icon");
			UIUtility.Snap_Sprite (Sprite_oneLine, 0.7f, true);
			content = "+1";
			break;
		case (int)PropType.RollBytsDiamond:
			UIUtility.Safe_NGUI (ref Sprite_oneLine, "active_luckDrawRoll_icon");
			UIUtility.Snap_Sprite (Sprite_oneLine, 0.7f, true);
			item = Singleton<TCommonConstantHorizManager>.Instance.GetItem(67, true);
			content = "+" + item.value;
			break;
		case (int)PropType.RollBytsBoth:
			UIUtility.Safe_NGUI (ref Sprite_oneLine, "active_luckDrawRoll_icon");
			UIUtility.Snap_Sprite (Sprite_oneLine, 0.7f, true);
			item = Singleton<TCommonConstantHorizManager>.Instance.GetItem(68, true);
			content = "+" + item.value;
			break;
		}
		return content;
	}

	/// <summary>
	/// Uses the same getType test as Refresh, so the action taken matches the button text chosen
	/// there.
	/// </summary>
	private void onBuyBtnClick(GameObject obj){
		bool isDiamond = tMiaoElf.getType == (int)TGetType.Buy;
		if(isDiamond){
			GoToBuy ();
		} else {
			gotoRecharge();
		}
	}

	private void GoToBuy(){
        UnityEngine.Debug.Log("*********购买**********");

		// Diamonds are checked before the blue elf limit, so a user short on both sees only the
		// diamond alert.
		if(Singleton <UserModel>.Instance.UserInfo.diamond < tMiaoElf.need){
			DebugManager.AlertMsg("钻石数量不足", true);
			return;
		}

		if(isBlueElf && !isCanBuy){
			DebugManager.AlertMsg("蓝色喵精灵已达上限", true);
			return;
		}

		// Always buys a single unit; the callback below runs after the request reports success.
		int num = 1;
		// On success it refreshes the home view and re-enables control of it, marks a blue elf
		// purchase on the user model, and plays the matching effect. It then registers a callback
		// for when this shop finishes closing, updates the cultivate chooser if its items are
		// showing, and plays a sound.
		Singleton <NetMsgControl>.Instance.RequestBuyResource (tMiaoElf.type, num, () => {
			NewHomeView.Instance.Refresh();
			HomeMode.instant.canControl = true;
            if (tMiaoElf.type == (int)PropType.BlueElfUnit) {
				Singleton <UserModel>.Instance.IsBuyBlueElves = true;
			}

			showEffect();
			ShopMiaoElfView.Instance.OnCloseDoneCallBack = (APanelBase panel) =>{
				showSkinEvent();

			};
			if(CultivateChooseView.Instance.ItemIsShow){
				CultivateChooseView.Instance.UpdateChildItem();

			}

			playAudio(tMiaoElf.type);
		}, null, true);
	}

	/// <summary>
	/// Blue elves get their own effect, DoubleCard and WorkerBuffThirty share the double-card
	/// effect, and every other type shows none.
	/// </summary>
	private void showEffect(){
		if(tMiaoElf.type == (int)PropType.BlueElfUnit){
			NewHomeView.Instance.ShowBuleElfEffect();
		} else if(tMiaoElf.type == (int)PropType.DoubleCard || 
			tMiaoElf.type == (int)PropType.WorkerBuffThirty){
			NewHomeView.Instance.ShowDoubleCardEffect();
		}
	}

	private void playAudio(int type){
		Notification.Push(NotificationType.Sounds, 3, "change");
	}

	private void showSkinEvent(){
		Debug.Log ("显示特效");
	}

	/// <summary>
	/// Closes this shop with CloseUINow, then opens ShopTreasureView through UIMgr and refreshes
	/// its content.
	/// </summary>
	private void gotoRecharge(){
			ShopMiaoElfView.Instance.CloseUINow ();
			Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopTreasureView, null, null, true, false);
			ShopTreasureView.Instance.RefreshContent(true);
	}

	/// <summary>
	/// Shows the buy button when the card is selected. For a blue elf at the limit, the button
	/// stays hidden and a limit alert appears instead.
	/// </summary>
	public override void InSelect ()
	{
		base.InSelect ();
		if(isBlueElf){
			btn_recharge.SetActive(isCanBuy);
		} else {
			btn_recharge.SetActive(true);
		}
		if(isBlueElf && !isCanBuy){
			DebugManager.AlertMsg("蓝色喵精灵已达上限", true);
			return;
		}
	}
	public override void NoSelect ()
	{
		base.NoSelect ();
		btn_recharge.SetActive (false);
	}
	/// <summary>
	/// A click on the card body parses the GameObject's name as the item index, so card objects
	/// must have integer names or int.Parse throws. The card is then passed to callBack. A click on
	/// the buy button goes to onBuyBtnClick.
	/// </summary>
	public override void OnClick (GameObject obj)
	{
		base.OnClick (obj);
		if (obj.Equals (m_gameobj)) {
			Itemidx = int.Parse (m_gameobj.name);
			if (callBack != null) {
				callBack (this);
			}
		}else if (obj.Equals(btn_recharge)) {
			onBuyBtnClick(obj);
		}
	}
}
