/*
 * Builds the treasure shop list. Refresh destroys the table's children, reads the gold and stone
 * capacities into maxGold and maxStone, then creates one BuyTreasureBtn prefab per TTreasure and
 * lets each one fill itself. The buttons read those capacities through Shop_TreasureView.instance,
 * so the capacities must be set first. Each button prices gold and stone packs in diamonds and
 * shows gift packs with a cash price. It deactivates itself when its pack would be empty or over
 * the cap. Clicking a button shows its confirm button. Confirming a diamond purchase parses the
 * price and amount back from the labels and sends a resource request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class BuyTreasureBtn : MonoBehaviour 
{
	//UI控件
	public UILabel TreasureNameLabel;
	public UILabel ExplainLabel;
	public UISprite SpriteIcon;
	public GameObject Sprite_ds;
	public UILabel Label_zk;
	public UISprite Sprite_ss;
	public UILabel TreasureExplainLabel;
	public GameObject ConfirmBuyBtn;
	public GameObject CostDiamondLabel2;
	public GameObject CostDiamondLabel;
	public GameObject Sprite_ds1;
	/// <summary>
	/// Holds the data last passed to Refresh; OnClickBuyBtn reads its buyType and ID.
	/// </summary>
	public TTreasure _info;
	/// <summary>
	/// Set by Refresh for gold and stone packs. Gift packs leave it unchanged, which is true on a
	/// fresh instance.
	/// </summary>
	public bool isActive = true;
	public void Refresh(TTreasure data) 
	{
		// A null entry leaves the button unchanged and active.
		if(data==null)
		{
			return;
		}
		_info = data;
		TreasureNameLabel.text = data.name;
		ExplainLabel.text = data.desc;
		if(data.discount<=0)
		{
			Sprite_ds.SetActive(false);
		}
		else
		{
			Sprite_ds.SetActive(true);
			// A discount of 85 shows "8.5折". Zero or a negative value hides the badge.
			Label_zk.text = data.discount/10.0f+"折";
		}
		// Two names separated by '|' produce a cloned icon moved 0.1 left that takes the first
		// name. The original moves 0.1 right, takes the second name and is drawn at depth 5.
		string[] iconName = data.picturePreset.Split('|');
		if (iconName.Length>1)
		{
			UISprite tempSprite =  (GameObject.Instantiate(SpriteIcon.gameObject)).GetComponent<UISprite>();
			tempSprite.transform.parent = SpriteIcon.transform.parent;
			tempSprite.transform.localPosition = SpriteIcon.transform.localPosition;
			tempSprite.transform.Translate(-0.1f,0,0);
			SpriteIcon.transform.Translate(0.1f,0,0);
			tempSprite.spriteName = iconName[0];
			SpriteIcon.spriteName = iconName[1];
			tempSprite.MakePixelPerfect();
			SpriteIcon.depth = 5;
			SpriteIcon.MakePixelPerfect();
		}
		else
		{
			SpriteIcon.spriteName = data.picturePreset;
			SpriteIcon.MakePixelPerfect();
		}
		//金币包
		if(data.type ==1)
		{
			//金袋子

			int goldValue = 0;
			// ID 8 offers 10% of capacity, ID 9 offers 50%, and ID 10 tops up to capacity from the
			// local gold. Any other ID offers 0 and is treated as full.
			switch(data.ID)
			{
			case 8:
				goldValue = (int)(Shop_TreasureView.instance.maxGold * 0.1f);
				break;
			case 9:
				goldValue = (int)(Shop_TreasureView.instance.maxGold * 0.5f);
				break;
			case 10:
				goldValue = Shop_TreasureView.instance.maxGold - (int)DataManager.instant.homeLocalData.gold;
				break;
			default:
				break;
			}
			Sprite_ss.spriteName = "common_coin_icon";
			TreasureExplainLabel.text = goldValue+"金币";
			// An amount of zero or less counts as full. An amount that would push GrowGold past
			// maxGold is marked as over the limit. In both cases the button is hidden at the end.
			if(goldValue<=0)
			{
				CostDiamondLabel.GetComponent<UILabel>().text = "金币已满";
				isActive = false;
			}
			else if(goldValue+Singleton<UserModel>.Instance.GrowGold>Shop_TreasureView.instance.maxGold)
			{
				
				CostDiamondLabel.GetComponent<UILabel>().text ="超过上限";
				isActive = false;
			}
			else
			{
				// The gold amount is divided by the rate, rounding up. Then 80% is taken and
				// truncated, with a floor of 1. For example, 1050 gold at 100 per diamond gives 10
				// + 1 = 11, then 0.8 × 11 = 8.8, so the price is 8.
				int value = (int)(0.8*(goldValue/GlobalDefine.KGetGoldPerDiamond+((goldValue%GlobalDefine.KGetGoldPerDiamond==0)?0:1)));
				value = value==0?1:value;
				CostDiamondLabel.GetComponent<UILabel>().text =value.ToString();
				isActive = true;
			}
		}
		//钥匙包
		else if(data.type ==2)
		{
			int stoneValue = 0;
			// IDs 11, 12 and 13 follow the gold cases: 10%, 50%, and a top-up to capacity from the
			// local stone.
			switch(data.ID)
			{
			case 11:
				stoneValue = (int)(Shop_TreasureView.instance.maxStone * 0.1f);
				break;
			case 12:
				stoneValue = (int)(Shop_TreasureView.instance.maxStone * 0.5f);
				break;
			case 13:
				stoneValue = Shop_TreasureView.instance.maxStone - (int)DataManager.instant.homeLocalData.stone;
				break;
			default:
				break;
			}
			Sprite_ss.spriteName = "common_key_icon";
			TreasureExplainLabel.text = stoneValue+"喵石";
			// Unlike gold, the stone cap check adds the local stone amount rather than a growth
			// value.
			if(stoneValue<=0)
			{
				CostDiamondLabel.GetComponent<UILabel>().text = "喵石已满";
				isActive = false;
			}
			else  if(stoneValue + (int)DataManager.instant.homeLocalData.stone > Shop_TreasureView.instance.maxStone)
			{
				CostDiamondLabel.GetComponent<UILabel>().text ="超过上限";
				isActive = false;
			}
			else
			{ 
				// The price is 80% of the stone-per-diamond quotient, rounded up.
				int value = (int)Math.Ceiling(0.8*((stoneValue/GlobalDefine.KGetStonePerDiamond)));
				CostDiamondLabel.GetComponent<UILabel>().text  = value.ToString();
				isActive = true;
			}
		}
		//礼包
		else if(data.type ==3)
		{
			Sprite_ss.spriteName = "common_diamond_icon";
			// The third '_'-separated field of contain is shown as the diamond amount, so contain
			// needs at least three fields.
			string[] values = data.contain.Split('_');
			TreasureExplainLabel.text = (values[2])+"钻石";
			CostDiamondLabel2.GetComponent<UILabel>().text ="购买: ¥"+data.buyTypePar.ToString("#0.00");;
		}

		// Cash purchases (buyType 3) show the price label and its sprite. Diamond purchases
		// (buyType 2) show the diamond cost label. Other values leave both as they were.
		switch(data.buyType)
		{
			case 3:
				CostDiamondLabel2.SetActive(true);
				CostDiamondLabel.SetActive(false);
				Sprite_ds1.SetActive(true);
				break;
			case 2:
				CostDiamondLabel2.SetActive(false);
				CostDiamondLabel.SetActive(true);
				Sprite_ds1.SetActive(false);
				break;
		}


		// Unavailable packs are hidden rather than disabled, so the table lays out only offers
		// that can be bought.
		if(isActive)
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}

	}

}

public class Shop_TreasureView : ViewBase
{
	/// <summary>
	/// Capacities read in Refresh and used by every BuyTreasureBtn.Refresh.
	/// </summary>
	public int maxGold;
	public int maxStone;
	public GameObject CloseBtn;
	public string BuyTreasurePath = "Prefabs/UI/Shop_TreasureView/BuyTreasureBtn";
	public UITable BuyTreasureBtnTable;
	public UIPanel GoodsPanel;

	public Animation MainAnimation;
	
	private static Shop_TreasureView m_instance;
	public override ViewType viewType
	{
		get { return ViewType.Shop_TreasureView; }
	} 
	public static Shop_TreasureView instance
	{
		get { return m_instance; }
	}

	protected override void Awake()
	{
		base.Awake();
		m_instance = this;
	}
	
	protected override void Start()
	{
		base.Start();
	}
	
	public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true)
	{
		base.BeginShowViewAsChildView(parentView, isAddDepth);
		GetAllUiData();
		Notification.Push(NotificationType.Sounds, 1, "scene music01");

		float ratio = (GameManager.RootHeight * 1.0f  * Screen.width / Screen.height);
		GoodsPanel.baseClipRegion = new Vector4((ratio - 2560f) / 2, 0, ratio, 1200f);
	}
	
	/// <summary>
	/// 绑定UI组件的各种事件侦听
	/// </summary>
	/// <returns></returns>
	public override bool BindUIEventListeners()
	{
		if (!base.BindUIEventListeners())
		{
			return false;
		}
		UIEventListener.Get(CloseBtn).onClick = OnClickCloseBtn;
		// Binds only the buttons present in the table at this moment.
		for(int i=0;i<BuyTreasureBtnTable.transform.childCount;i++)
		{
			BuyTreasureBtn tempBtnScript = BuyTreasureBtnTable.transform.GetChild(i).GetComponent<BuyTreasureBtn>();
			UIEventListener.Get(tempBtnScript.gameObject).onClick = OnClickGoodsBtn;
			UIEventListener.Get(tempBtnScript.ConfirmBuyBtn).onClick = OnClickBuyBtn;
		}

		return true;
	}
	 
	/// <summary>
	/// 解绑UI组件的各种事件侦听
	/// </summary>
	public override void UnbindUIEventListeners()
	{
		base.UnbindUIEventListeners();
		UIEventListener.Get(CloseBtn).onClick = null;
		for(int i=0;i<BuyTreasureBtnTable.transform.childCount;i++)
		{
			BuyTreasureBtn tempBtnScript = BuyTreasureBtnTable.transform.GetChild(i).GetComponent<BuyTreasureBtn>();
			UIEventListener.Get(tempBtnScript.gameObject).onClick = null;
			UIEventListener.Get(tempBtnScript.ConfirmBuyBtn).onClick = null;
		}
	}


	public void OnClickGoodsBtn(GameObject go)
	{
		for(int i=0;i<BuyTreasureBtnTable.transform.childCount;i++)
		{
			BuyTreasureBtnTable.transform.GetChild(i).GetComponent<BuyTreasureBtn>().ConfirmBuyBtn.SetActive(false);
		}
		// Leaves exactly the clicked pack's confirm button visible.
		go.transform.GetComponent<BuyTreasureBtn>().ConfirmBuyBtn.SetActive(true);
	}
	public void OnClickBuyBtn(GameObject go)
	{
		
		// The confirm button sits two levels below its BuyTreasureBtn, so the grandparent holds
		// the pack data.
		BuyTreasureBtn btnScript = go.transform.parent.parent.GetComponent<BuyTreasureBtn>();
		switch(btnScript._info.buyType)
		{
			case 3:
				// No cash payment is made; only a message with the price is shown.
				DebugManager.AlertMsg("需要支付:" + btnScript._info.buyTypePar + "元(功能暂未开放)", true);
			break;
			case 2:
			int type = 0;
			// Price and amount are parsed back from label text, which holds plain numbers only
			// when Refresh priced the pack.
			int cost = int.Parse(btnScript.CostDiamondLabel.GetComponent<UILabel>().text);
				if (cost > Singleton<UserModel>.Instance.UserInfo.diamond)
				{
					DebugManager.Log("钻石不足！", DebugManager.DEBUG_TYPE.WARNING);
					return;
				}
			int goldCount = 0;
			int stoneCount = 0;
			string content = btnScript.TreasureExplainLabel.text;
			// Strips the two-character unit from a label such as "500金币", leaving 500.
			int count = int.Parse(content.Substring(0, content.Length-2));
			// IDs 8–10 buy gold (type 1) and IDs 11–13 buy stone (type 2). Any other ID sends type
			// 0 with a count of 0.
			if (btnScript._info.ID == 8 || btnScript._info.ID == 9 || btnScript._info.ID == 10)
			{
				goldCount = count;
				type = 1;
			}		
			else if (btnScript._info.ID == 11 || btnScript._info.ID == 12 || btnScript._info.ID == 13)
			{
				stoneCount = count;
				type = 2;
			}
			int cnt = type == 1 ? goldCount : stoneCount;
			Singleton<NetMsgControl>.Instance.RequestBuyResource(type, cnt, () =>{
				ViewManager.instance.ShowView(ViewType.HomeView);
			});
			break;
		}
	}
	private void OnClickCloseBtn(GameObject go)
	{
		PlayBtnClickSound();
		ViewManager.instance.ShowLastView();
	}
		
	#region 数据UI处理
	/// <summary>
	/// 刷新这个界面的所有数据
	/// </summary>
	public override void GetAllUiData()
	{
		Refresh();
	}


	//刷新界面
	public void Refresh()
	{

		//销毁以前的
		NGUITools.DestroyChildren(BuyTreasureBtnTable.transform);

		// These must be set before the buttons are created, because each button's Refresh reads
		// them.
		maxGold = Singleton<ElementModel>.Instance.GoldCapacity;
		maxStone = Singleton<ElementModel>.Instance.StoneCapacity;

		//渲染宝物list
		List<TTreasure> treasureInfo = Singleton<ShopModel>.Instance.GetAllTreasure();
		
		for(int i = 0 ; i < treasureInfo.Count; i ++)
		{
			//实例化
			BuyTreasureBtn tempShopIcon =  (GameObject.Instantiate(Resources.Load(BuyTreasurePath), BuyTreasureBtnTable.transform) as GameObject).GetComponent<BuyTreasureBtn>();
			//赋值
			tempShopIcon.Refresh(treasureInfo[i]);


		}
		//可见区域归0
		BuyTreasureBtnTable.Reposition ();
		// Resets the scroll so the rebuilt list opens at its start.
		GoodsPanel.gameObject.GetComponent<UIScrollView> ().ResetPosition ();


	}
	#endregion
}
