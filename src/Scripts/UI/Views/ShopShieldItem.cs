/*
 * Card for one shield in the shop. Refresh fills the name, description, icon, cooldown length and
 * diamond price from a TShield, and works out from the last purchase time whether the shield is
 * still cooling down. That cooldown flag grays the icon and hides the buy button while the card is
 * selected. It also makes buyShield show the time left instead of sending the purchase request.
 */
using System;
using UnityEngine;

public class ShopShieldItem : ASelectItemBase
{
	private UISprite Sprite_bg;

	private UILabel Label_SkinName;

	private UILabel Label_SkinDes;

	private UILabel Label_Hint;

	private UILabel ContitionLabel;

	private UITable Table_oneLine;

	private UITable Table_twoLine;

	private UILabel Label_oneLeft;

	private UILabel Label_oneRight;

	private UILabel Label_twoLeft;

	private UILabel Label_twoRight;

	private UISprite Sprite_oneLine;

	private UISprite Sprite_twoLine;

	private UIGraySprite sprite_icon;

	private GameObject btn_handbook;

	private GameObject Sprite_BuyAndUse;

	private AtlasControl atlas;

	public TShield tShield;

	public bool isOpen;

	/// <summary>
	/// True while the cooldown from the last purchase has not run out; InSelect, OnClick and
	/// buyShield read it.
	/// </summary>
	private bool isTimeCD;

	/// <summary>
	/// Time of the last purchase, or 0 when there is no buy record.
	/// </summary>
	private long lastTime;

	public Action<ShopShieldItem> callBack;

	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		Label_SkinName = UIUtility.GetComponent<UILabel>(this.Trans, "Label_Name");
		Label_SkinDes = UIUtility.GetComponent<UILabel>(this.Trans, "Label_Des");
		ContitionLabel = UIUtility.GetComponent<UILabel>(this.Trans, "ContitionLabel");
		Label_Hint = UIUtility.GetComponent<UILabel>(this.Trans, "Label_Hint");
		Table_oneLine = UIUtility.GetComponent<UITable>(this.Trans, "table_oneLine");
		Table_twoLine = UIUtility.GetComponent<UITable>(this.Trans, "table_twoLine");
		Label_oneLeft = UIUtility.GetComponent<UILabel>(this.Trans, "Label_oneLeft");
		Label_oneRight = UIUtility.GetComponent<UILabel>(this.Trans, "Label_oneRight");
		Label_twoLeft = UIUtility.GetComponent<UILabel>(this.Trans, "Label_twoLeft");
		Label_twoRight = UIUtility.GetComponent<UILabel>(this.Trans, "Label_twoRight");
		Sprite_oneLine = UIUtility.GetComponent<UISprite>(this.Trans, "Sprite_oneLine");
		Sprite_twoLine = UIUtility.GetComponent<UISprite>(this.Trans, "Sprite_twoLine");
		sprite_icon = UIUtility.GetComponent<UIGraySprite>(this.Trans, "sprite_icon");
		atlas = UIUtility.GetComponent<AtlasControl>(this.Trans, "atlas");
		btn_handbook = UIUtility.Control("sprite_handbook", this.m_gameobj);
		Sprite_BuyAndUse = UIUtility.Control("Sprite_BuyAndUse", this.m_gameobj);
		// The handbook button is hidden and never bound to a click for shields.
		btn_handbook.gameObject.SetActive(false);
	}

	public override void AddEventListener()
	{
		base.AddEventListener();
		UIUtility.BindClickEvent(this.m_gameobj, OnClick);
		UIUtility.BindClickEvent(Sprite_BuyAndUse, OnClick);
	}

	public override void RemoveEventListener()
	{
		base.RemoveEventListener();
		UIUtility.RemoveClickEvent(this.m_gameobj);
		UIUtility.RemoveClickEvent(Sprite_BuyAndUse);
	}

	public override void Refresh<T>(T data)
	{
		base.Refresh(data);
		tShield = (data as TShield);
		UIUtility.Safe_NGUI(ref Label_SkinName, StrUtil.GetText(tShield.name));
		UIUtility.Safe_NGUI(ref Label_SkinDes, StrUtil.GetText(tShield.desc));
		UIUtility.Safe_NGUI(ref sprite_icon, tShield.picturePreset);
		sprite_icon.gameObject.SetActive(true);
		UIUtility.Safe_NGUI(ref Label_oneLeft, StrUtil.GetText("冷却时间:"));
		UIUtility.Safe_NGUI(ref Sprite_oneLine, "common_time_icon");
		BuyItemInfo buyItemInfo = Singleton<UserModel>.Instance.GetBuyItemInfo(tShield.ID);
		lastTime = ((buyItemInfo != null) ? buyItemInfo.lastBuyTime : 0);
		// Converts lastTime to whole seconds, and the cooldown holds while CDTime exceeds the
		// negated value. Example: CDTime 3600 and num -600 give 3600 > 600, so isTimeCD is true.
		int num = (int)(TimeUtility.SrvTimeLastToLong(lastTime) / 1000);
		isTimeCD = tShield.CDTime > -num;
		// The icon is grayed only when a buy record exists; without one it stays normal even if
		// isTimeCD came out true.
		if (isTimeCD && buyItemInfo != null)
		{
			sprite_icon.SetGray();
		}
		else
		{
			sprite_icon.SetNormal();
		}
		// Row one shows the full cooldown length, not the time left.
		string str = DataManager.instant.SecondIntToDateStr(tShield.CDTime);
		UIUtility.Safe_NGUI(ref Label_oneRight, str);
		UIUtility.Safe_NGUI(ref Label_twoLeft, StrUtil.GetText("价格:"));
		UIUtility.Safe_NGUI(ref Sprite_twoLine, "common_diamond_icon");
		UIUtility.Safe_NGUI(ref Label_twoRight, tShield.buyprice);
		UIUtility.Snap_Sprite(sprite_icon, 1f, true);
		UIUtility.Snap_Sprite(Sprite_oneLine, 0.8f, true);
		UIUtility.Snap_Sprite(Sprite_twoLine, 0.65f, true);
		Table_oneLine.Reposition();
		Table_twoLine.Reposition();
		RefreshLabel();
	}

	private void buyShield()
	{
		// Diamonds are checked before the cooldown, so a player short of both sees only the
		// diamond warning, which goes to the log rather than to an alert.
		if (tShield.buyprice > Singleton<UserModel>.Instance.UserInfo.diamond)
		{
			DebugManager.Log("钻石不足！", DebugManager.DEBUG_TYPE.WARNING);
		}
		else if (isTimeCD)
		{
			int num = (int)(TimeUtility.SrvTimeLastToLong(lastTime) / 1000);
			// Time left is CDTime plus num: with CDTime 3600 and num -600, the alert shows 3000
			// seconds formatted.
			string arg = DataManager.instant.SecondIntToDateStr(tShield.CDTime - -num, false);
			DebugManager.AlertMsg($"护盾冷却中,剩余时间：{arg}", true);
		}
		else
		{
			// The request is keyed by tShield.type, not tShield.ID; on success both shop panels
			// close.
			Singleton<NetMsgControl>.Instance.RequestBuyShield(tShield.type, delegate
			{
				Singleton<UIMgr>.Instance.CloseUI(UIPanelName.ShopShieldView);
				Singleton<UIMgr>.Instance.CloseUI(UIPanelName.NewShopView);
			}, null, true);
		}
	}

	public override void NoSelect()
	{
		base.NoSelect();
		Sprite_BuyAndUse.SetActive(false);
	}

	public override void InSelect()
	{
		base.InSelect();
		Sprite_BuyAndUse.SetActive(!isTimeCD);
	}

	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		if (obj.Equals(this.m_gameobj))
		{
			// The cooldown alert does not stop selection; callBack still runs afterwards.
			if (isTimeCD)
			{
				DebugManager.AlertMsg("护盾购买冷却中", true);
			}
			if (callBack != null)
			{
				callBack(this);
			}
		}
		else if (obj.Equals(Sprite_BuyAndUse))
		{
			buyShield();
		}
	}

	public override void CloseUI()
	{
		base.CloseUI();
	}

	public override void RefreshLabel()
	{
		base.RefreshLabel();
		// Refresh calls this last, so the hint text is set after all other fields.
		UIUtility.Safe_NGUI(ref Label_Hint, StrUtil.GetText("确定购买"));
	}
}
