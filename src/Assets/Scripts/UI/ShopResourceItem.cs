/*
 * Renders one exchange card in the resource shop, where system gold, stone or grow-up gold is
 * bought with another currency, and runs the purchase. Refresh reads a TResources record and
 * fills, in order, the name, description and icon, a discount badge, the gain and cost lines, and
 * the button text. The amount gained depends on exchangeValue and the user's current holdings and
 * capacity. The cost follows from that amount, a production speed, a diamond rate and the
 * discount. ShowThisItem hides the card when the gain cannot fit, and IsCanBuy repeats the
 * capacity and currency checks, with alerts, before the purchase request is sent.
 */
using System;
using UnityEngine;
public class ShopResourceItem : ASelectItemBase {
	/// <summary>
	/// Codes read from TResources.buyType for the currency spent; getNeedGoodType maps them, with
	/// Gold mapping to None.
	/// </summary>
	private enum NeedType {
		Diamond = 2,
		Gold = 3,
		Stone = 4
	}

	private UISprite Sprite_bg;
	private UILabel Label_SkinName;
	private UILabel Label_SkinDes;
	private UILabel Label_oneLeft;
	private UILabel Label_oneRight;
	private UILabel Label_twoLeft;
	private UILabel Label_twoRight;
	private UISprite Sprite_oneLine;
	private UISprite Sprite_twoLine;

	private UITable table_oneLine;
	private UITable table_twoLine;
	private UILabel Label_get;

	private UISprite sprite_icon;
	private UISprite sprite_icon1;
	private UISprite Sprite_ds1;
	
	private GameObject btn_recharge;
	private UILabel Label_recharge;
	private GameObject point;
	private GameObject gardModel;
	private Transform Model;
	private Material material;
    private UILabel Label_zk;

	private UILabel lb_btn;

	private GameObject sprite_handbook;
	private int modelID;
	private int DimNum;

	public System.Action<ShopResourceItem> callBack;
	public int Itemidx;
	public TResources tResources;

	public override void setObj (GameObject obj)
	{
		base.setObj (obj);
		Label_SkinName = UIUtility.GetComponent<UILabel> (Trans, "Label_Name");
		Label_SkinDes = UIUtility.GetComponent<UILabel> (Trans, "Label_Des");
		Label_recharge = UIUtility.GetComponent<UILabel> (Trans, "Label_Hint");

		Label_oneLeft = UIUtility.GetComponent<UILabel>(Trans, "Label_oneLeft");
		Label_oneRight = UIUtility.GetComponent<UILabel>(Trans, "Label_oneRight");
		Label_twoLeft = UIUtility.GetComponent<UILabel>(Trans, "Label_twoLeft");
		Label_twoRight = UIUtility.GetComponent<UILabel>(Trans, "Label_twoRight");
		table_oneLine = UIUtility.GetComponent<UITable> (Trans, "table_oneLine");
		table_twoLine = UIUtility.GetComponent<UITable> (Trans, "table_twoLine");
		Sprite_oneLine = UIUtility.GetComponent<UISprite>(Trans, "Sprite_oneLine");
		Sprite_twoLine = UIUtility.GetComponent<UISprite>(Trans, "Sprite_twoLine");

		sprite_icon = UIUtility.GetComponent<UISprite> (Trans, "sprite_icon");
		Sprite_ds1 = UIUtility.GetComponent<UISprite>(Trans, "Sprite_ds1");

		btn_recharge = UIUtility.Control ("Sprite_BuyAndUse", m_gameobj);
		sprite_handbook = UIUtility.Control ("sprite_handbook", m_gameobj);
        // The discount label is looked up under the discount badge and lb_btn under the buy
        // button, relative to those objects rather than the card root.
        Label_zk = UIUtility.GetComponent<UILabel>(Sprite_ds1.transform, "Label_zk");
		lb_btn = UIUtility.GetComponent<UILabel> (btn_recharge.transform, "Label_Hint");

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
		tResources = data as TResources;

        RefreshInfo();
        RefreshRate();
        RefreshPrice();        
        RefreshLabel();
    }

    public void RefreshInfo() {
		UIUtility.Safe_NGUI (ref Label_SkinName, StrUtil.GetText (tResources.name));
		UIUtility.Safe_NGUI (ref Label_SkinDes, StrUtil.GetText (tResources.desc));
		
		UIUtility.Safe_NGUI (ref sprite_icon, tResources.picturePreset);
		UIUtility.Snap_Sprite (sprite_icon, 1f, false);

		sprite_icon.gameObject.SetActive(true);
	}

    public void RefreshRate() {
        // A discount of zero or less hides the badge. Otherwise the discount is shown divided by
        // ten, e.g. 80 shows as 8, with a fixed outline colour.
        if(tResources.discount <= 0) {
            Sprite_ds1.gameObject.SetActive(false);
            return;
        }

        UIUtility.Safe_NGUI(ref Sprite_ds1, "common_blueType_bg");
        Label_zk.text = StrUtil.GetText("{0}折", tResources.discount / 10f);
        Label_zk.effectColor = NGUIMath.HexToColor(0x01266AFFu);
        Sprite_ds1.gameObject.SetActive(true);
    }

    public void RefreshPrice() {
        GoodsType buyType = getBuyGoodType(tResources.type);

        UIUtility.Safe_NGUI(ref Label_oneLeft, StrUtil.GetText("获得:"));
        UIUtility.Safe_NGUI(ref Sprite_oneLine, GameConst.Currency.getIconNameByType(buyType));
        UIUtility.Snap_Sprite(Sprite_oneLine, 0.65f, false);
        int buyNum = getBuyNumber(buyType);
        UIUtility.Safe_NGUI(ref Label_oneRight, Utils.GetNumToStr(buyNum));

        // When ShowThisItem rejects the amount, the whole card is hidden and the cost line is
        // never filled.
        if (!ShowThisItem(buyType, buyNum)) {
            m_gameobj.SetActive(false);
            return;
        }

        GoodsType needGoodType = getNeedGoodType(tResources.buyType);
        UIUtility.Safe_NGUI(ref Label_twoLeft, StrUtil.GetText("消耗:"));
        UIUtility.Safe_NGUI(ref Sprite_twoLine, GameConst.Currency.getIconNameByType(needGoodType));
        UIUtility.Snap_Sprite(Sprite_twoLine, 0.65f, false);
        // The cost icon is hidden when buyType maps to None, which covers the Gold code and any
        // unknown code.
        Sprite_twoLine.gameObject.SetActive(!(needGoodType == GoodsType.None));

        int need = getNeedNumber(buyType, buyNum);
        UIUtility.Safe_NGUI(ref Label_twoRight, Utils.GetNumToStr(need));

        table_oneLine.Reposition();
        table_twoLine.Reposition();
    }

    /// <summary>
    /// Unknown resource types fall back to system gold.
    /// </summary>
    private GoodsType getBuyGoodType(int type) {
		switch (type) {
		case (int)PropType.SystemGold:
			return GoodsType.SYSTEMGOLD;
		case (int)PropType.Stone:
			return GoodsType.STONE;
		case (int)PropType.GrowUpGold:
			return GoodsType.GROWUPGOLD;
        default:
			return GoodsType.SYSTEMGOLD;
        }
    }

	private GoodsType getNeedGoodType(int type) {
		switch (type) {
		case (int)NeedType.Diamond:
			return GoodsType.DIAMOND;
		case (int)NeedType.Gold:
			return GoodsType.None;
		case (int)NeedType.Stone:
			return GoodsType.STONE;
		default:
			return GoodsType.None;
		}
	}

	/// <summary>
	/// exchangeValue is a percentage of capacity, with 0 treated as 100. Below 100, the amount is
	/// that share of the cap, e.g. cap 1000 at 50 gives 500. At 100 or above, it is whatever fills
	/// the cap, e.g. cap 1000 holding 300 gives 700, which is zero or less when already full.
	/// Grow-up gold uses exchangeValue itself as the amount.
	/// </summary>
	private int getBuyNumber(GoodsType type) {
		int num = 0;
		switch (type) {
		case GoodsType.SYSTEMGOLD:
			float valid = tResources.exchangeValue == 0 ? 1f : tResources.exchangeValue / 100f;

			if(valid < 1) {
				num = (int)(Singleton<ElementModel>.Instance.ProetectedGoldCap * valid);
			} else {
				num = Singleton<ElementModel>.Instance.ProetectedGoldCap - Singleton<UserModel>.Instance.UserInfo.systemgold;
			}
			break;
		case GoodsType.STONE:
			valid = tResources.exchangeValue == 0 ? 1f : tResources.exchangeValue / 100f;

			if(valid < 1) {
				num = (int)(Singleton<ElementModel>.Instance.StoneCapacity * valid);
			} else {
				num = Singleton<ElementModel>.Instance.StoneCapacity - Singleton<UserModel>.Instance.UserInfo.stone;
			}
			break;
		case GoodsType.GROWUPGOLD:
			num = tResources.exchangeValue;
			break;
		}
        return num;
	}



    //获得所需消耗的物品数量
    private int getNeedNumber(GoodsType buyType, int getNum) {
		int num = 0;
        // discount is read as a percentage here, with 0 meaning full price, e.g. 80 scales the
        // cost by 0.8.
        float valid = tResources.discount == 0 ? 1f : tResources.discount / 100f;
		switch (buyType) {
		case GoodsType.SYSTEMGOLD:
			float diamond = GameConst.Diamond.GetDiamondByType(GameConst.Diamond.diamondGold);
			// Example: gaining 600 at GoldSpeed 10 with a diamond rate of 2 gives ceil(600 * 60 /
			// 20) = 1800, then 1440 at discount 80. A result of 0 is raised to 1 for gold; stone
			// has no such floor.
			int need = Mathf.CeilToInt(getNum * 60f / (Singleton<ElementModel>.Instance.GoldSpeed * diamond));
            need = Mathf.CeilToInt(need * valid);
            num = need == 0 ? 1 : need;
			break;
		case GoodsType.STONE:
			diamond = GameConst.Diamond.GetDiamondByType(GameConst.Diamond.diamondSight);
			float t2 = getNum * 60f / (Singleton<ElementModel>.Instance.StoneSpeed * diamond);
			num = Mathf.CeilToInt(t2 * valid);
            break;
		// Grow-up gold costs the fixed consume value, which IsCanBuy compares with the user's
		// stone.
		case GoodsType.GROWUPGOLD:
			num = tResources.consume;
			break;
		}
		return num;
	}

    /// <summary>
    /// 根据消耗类型、数量判断改条是否显示
    /// </summary>
    /// <param name="buyType"></param>
    /// <param name="getNum"></param>
    /// <returns></returns>
    private bool ShowThisItem(GoodsType buyType, int getNum) {
		// For a share below 100 percent, the card shows only if the remaining room holds the whole
		// amount, e.g. cap 1000 holding 600 leaves 400, less than 500, so the card is hidden. For
		// a fill-to-cap amount, it shows while that amount is positive. Grow-up gold and other
		// types always show.
		float valid = tResources.exchangeValue == 0 ? 1f : (float)tResources.exchangeValue / 100;
		bool result = true;
        switch (buyType) {
		case GoodsType.SYSTEMGOLD:
			// 剩余容量必须大于0
			result = valid < 1 ? Singleton<ElementModel>.Instance.ProetectedGoldCap - Singleton<UserModel>.Instance.UserInfo.systemgold >= getNum :
				getNum > 0;
			break;
		case GoodsType.STONE:
			// 剩余容量必须大于0
			result = valid < 1 ? Singleton<ElementModel>.Instance.StoneCapacity - Singleton<UserModel>.Instance.UserInfo.stone >= getNum :
				getNum > 0;
			break;
		}
		return result;
	}

	//购买是否满足状态条件
	public bool IsCanBuy(GoodsType buyType){
		bool result = true;
        float valid = tResources.exchangeValue == 0 ? 1f : (float)tResources.exchangeValue / 100;
        switch (buyType) {
		case GoodsType.SYSTEMGOLD:
			result = valid < 1 ? Singleton<ElementModel>.Instance.ProetectedGoldCap * valid <= Singleton<ElementModel>.Instance.ProetectedGoldCap - Singleton<UserModel>.Instance.UserInfo.systemgold :
				Singleton<UserModel>.Instance.UserInfo.systemgold < Singleton<ElementModel>.Instance.ProetectedGoldCap;
			if(!result) {
				DebugManager.AlertMsg("物品已达容量上限", true);
			}

			int need = getNeedNumber(buyType, getBuyNumber(buyType));
			if (Singleton <UserModel>.Instance.UserInfo.diamond < need) {
				DebugManager.AlertMsg("兑换所需货币不足", true);
				result = false;
			}
			
            break;
		case GoodsType.STONE:
			result = valid < 1 ? Singleton<ElementModel>.Instance.StoneCapacity * valid <= Singleton<ElementModel>.Instance.StoneCapacity - Singleton<UserModel>.Instance.UserInfo.stone :
				Singleton<UserModel>.Instance.UserInfo.stone < Singleton<ElementModel>.Instance.StoneCapacity;
			if(!result) {
				DebugManager.AlertMsg("物品已达容量上限", true);
			}
			need = getNeedNumber(buyType, getBuyNumber(buyType));
			if (Singleton <UserModel>.Instance.UserInfo.diamond < need) {
				DebugManager.AlertMsg("兑换所需货币不足", true);
				result = false;
			}
            break;
		case GoodsType.GROWUPGOLD:
			if(Singleton<UserModel>.Instance.UserInfo.growupgold >= Singleton<ElementModel>.Instance.GoldCapacity){
				DebugManager.AlertMsg("物品已达容量上限", true);
				result = false;
			}
			if(Singleton <UserModel>.Instance.UserInfo.stone < tResources.consume){
				DebugManager.AlertMsg("兑换所需货币不足", true);
				result = false;
			}
			break;
		}
		return result;
	}

	private void onBuyBtnClick(GameObject obj){
        GoToBuy();
    }

	/// <summary>
	/// After IsCanBuy passes, it requests the amount getBuyNumber computes at click time rather
	/// than the one shown at Refresh. On success it alerts, closes ShopResourceView, returns to the
	/// previous view and plays a sound.
	/// </summary>
	private void GoToBuy(){
		GoodsType buyType = getBuyGoodType(tResources.type);
		if(!IsCanBuy(buyType)){
			return;
		}
			int num = getBuyNumber(buyType);
			Singleton <NetMsgControl>.Instance.RequestBuyResource (tResources.type, num, () => {
				DebugManager.AlertMsg("购买成功！", false);
				Singleton<UIMgr>.Instance.CloseUI(UIPanelName.ShopResourceView);

				//返回到上次界面
				ViewManager.instance.ShowLastView();
				playAudio();
			}, null, true);
	}

	private void playAudio(){
		Notification.Push(NotificationType.Sounds, 3, "change");
	}

	/// <summary>
	/// Selection only toggles the buy button; no purchase checks run until the button is pressed.
	/// </summary>
	public override void InSelect ()
	{
		base.InSelect ();
		btn_recharge.SetActive (true);
	}
	public override void NoSelect ()
	{
		base.NoSelect ();
		btn_recharge.SetActive (false);
	}
	/// <summary>
	/// A click on the card body parses the GameObject's name as the index, which must be an integer
	/// for int.Parse, and passes this card to callBack. A click on the button starts the purchase.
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

	/// <summary>
	/// Sets the buy button text; Refresh calls this as its last step.
	/// </summary>
	public override void RefreshLabel ()
	{
		base.RefreshLabel ();
		UIUtility.Safe_NGUI(ref lb_btn, StrUtil.GetText ("购买并使用"));
	}
}
