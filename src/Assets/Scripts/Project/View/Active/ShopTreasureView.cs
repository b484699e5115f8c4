/*
 * Lists buyable treasure packs and sends a purchase through the platform pay call.
 * ShopTreasureView copies every TTreasure from TTreasureManager, sorts the copy by ID and hands it
 * to a table group that creates one ShopTreasureItem per entry. Each item fills its name,
 * description, icon, discount badge, reward count and price from its TTreasure. Clicking an item
 * body reports the item's index to the view, which makes it the group's selected item; only a
 * selected item shows its buy button, and that button starts the payment. Selection is reset to -1
 * after each content refresh and cleared when the panel is disabled or destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopTreasureItem : ASelectItemBase
{
	UISprite Sprite_bg;
	UILabel Label_SkinName;
	UILabel Label_SkinDes;
    UILabel Label_oneLeft;
    UILabel Label_oneRight;
    UILabel Label_twoLeft;
    UILabel Label_twoRight;
    UISprite Sprite_oneLine;
    UISprite Sprite_twoLine;
    UITable table_oneLine;
    UITable table_twoLine;
	UILabel Label_get;
	UISprite sprite_icon;
    UISprite sprite_icon1;
    UISprite Sprite_ds1;
    GameObject btn_recharge;
    UILabel Label_recharge;
    GameObject point;
	GameObject gardModel;
    Transform Model;
    Material material;
    UILabel Label_zk;
    int modelID;
    int DimNum;

    /// <summary>
    /// Parsed from the item's game object name on click; the view uses it as the group's selection
    /// index.
    /// </summary>
    public int Itemidx;
    public TTreasure tTreasure;
    /// <summary>
    /// Set by the view to ItemOnClick, so a click on the item body selects this item.
    /// </summary>
    public Action<ShopTreasureItem> callBack;
    GameObject sprite_handbook;
	public override void setObj (GameObject obj)
	{
		base.setObj (obj);
        Label_SkinName = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_SkinDes = UIUtility.GetComponent<UILabel>(Trans, "Label_Des");
        Label_recharge = UIUtility.GetComponent<UILabel>(Trans, "Label_Hint");
        Label_oneLeft = UIUtility.GetComponent<UILabel>(Trans, "Label_oneLeft");
        Label_oneRight = UIUtility.GetComponent<UILabel>(Trans, "Label_oneRight");
        Label_twoLeft = UIUtility.GetComponent<UILabel>(Trans, "Label_twoLeft");
        Label_twoRight = UIUtility.GetComponent<UILabel>(Trans, "Label_twoRight");
        table_oneLine = UIUtility.GetComponent<UITable>(Trans, "table_oneLine");
        table_twoLine = UIUtility.GetComponent<UITable>(Trans, "table_twoLine");
        Sprite_oneLine = UIUtility.GetComponent<UISprite>(Trans, "Sprite_oneLine");
        Sprite_twoLine = UIUtility.GetComponent<UISprite>(Trans, "Sprite_twoLine");
        sprite_icon = UIUtility.GetComponent<UISprite>(Trans, "sprite_icon");
        btn_recharge = UIUtility.Control("Sprite_BuyAndUse", m_gameobj);
        Sprite_ds1 = UIUtility.GetComponent<UISprite>(Trans, "Sprite_ds1");
        sprite_handbook = UIUtility.Control("sprite_handbook",m_gameobj);
        Label_zk = UIUtility.GetComponent<UILabel>(Sprite_ds1.transform, "Label_zk");
        // Hidden once here; Refresh never shows it again.
        sprite_handbook.SetActive(false);
	}

	public override void AddEventListener ()
	{
		base.AddEventListener ();
        UIUtility.BindClickEvent(m_gameobj, this.OnClick);
        UIUtility.BindClickEvent(btn_recharge, this.OnClick);
    }

	public override void RemoveEventListener ()
	{
		base.RemoveEventListener ();
        UIUtility.RemoveClickEvent(m_gameobj);
        UIUtility.RemoveClickEvent(btn_recharge);
    }

	public override void Refresh<T> (T data)
	{
		base.Refresh (data);
		// data must be a TTreasure; otherwise the as-cast yields null and the next line
		// dereferences it.
		tTreasure = data as TTreasure;
        bool isDouble = Singleton<RechargeModel>.Instance.isDoubleRecharge(tTreasure.ID);
        float mid = 0.65f, right = 0.65f;

        // The discount badge is shown only when isDoubleRecharge returns false for this ID.
        Sprite_ds1.gameObject.SetActive(!isDouble);
        Sprite_twoLine.gameObject.SetActive(true);
        Label_twoRight.gameObject.SetActive(true);
        UIUtility.Safe_NGUI<UILabel>(ref Label_SkinName, StrUtil.GetText(tTreasure.name));
        UIUtility.Safe_NGUI<UILabel>(ref Label_SkinDes, StrUtil.GetText(tTreasure.desc));
        // A discount of 0 or less shows the rose badge with the first-charge double text. A
        // positive value is divided by ten for the label, so 85 shows as 8.5.
        if (tTreasure.discount <= 0)
        {
            UIUtility.Safe_NGUI<UISprite>(ref Sprite_ds1, "common_roseType_bg");
            Label_zk.text = StrUtil.GetText("首充\n双倍");
            Label_zk.effectColor = NGUIMath.HexToColor(0xb43951ff);
        }
        else
        {
            UIUtility.Safe_NGUI<UISprite>(ref Sprite_ds1, "common_blueType_bg");
            Label_zk.text = StrUtil.GetText("{0}折", tTreasure.discount / 10f);
            Label_zk.effectColor = NGUIMath.HexToColor(0x01266aff);
        }
        // picturePreset may hold several names separated by '|'. With two or more, the second name
        // is used and the icon is moved 0.1 along x, so "a|b" shows sprite b.
        string[] pre = tTreasure.picturePreset.Split('|');

        if (pre.Length > 1)
        {
            sprite_icon.transform.Translate(0.1f, 0f, 0f);
            UIUtility.Safe_NGUI<UISprite>(ref sprite_icon, pre[1]);
            sprite_icon.MakePixelPerfect();
        }
        else
        {
            UIUtility.Safe_NGUI<UISprite>(ref sprite_icon, tTreasure.picturePreset);
            sprite_icon.MakePixelPerfect();
        }
        string Left = string.Empty;
        UIUtility.Safe_NGUI<UILabel>(ref Label_recharge, StrUtil.GetText("确认购买"));
        UIUtility.Safe_NGUI<UILabel>(ref Label_twoRight, Left);

        UIUtility.Safe_NGUI<UISprite>(ref Sprite_oneLine, "common_diamond_icon");
        Sprite_twoLine.gameObject.SetActive(false);
        Label_twoRight.gameObject.SetActive(false);
        // contain needs at least three '_'-separated parts, and only the third is read. For
        // "x_y_60" the label shows 60 when isDouble is true and 60+60 when it is false.
        string[] zbSaleType = tTreasure.contain.Split('_');
        UIUtility.Safe_NGUI<UILabel>(ref Label_oneLeft, StrUtil.GetText("获得:"));
        string getCount = isDouble ? zbSaleType[2] : zbSaleType[2] + "+" + zbSaleType[2];
        UIUtility.Safe_NGUI<UILabel>(ref Label_oneRight, getCount);
        // The first row icon's left anchor depends on the count's length: "1200" sets offset 45
        // and "60" sets 101. A three-character count like "300" keeps whatever anchor the sprite
        // already had, which may come from an earlier refresh.
        if (zbSaleType[2].Length > 3)
        {
            Sprite_oneLine.leftAnchor.Set(0, 45);
            Sprite_oneLine.UpdateAnchors();
        }
        else if (zbSaleType[2].Length < 3)
        {
            Sprite_oneLine.leftAnchor.Set(0, 101);
            Sprite_oneLine.UpdateAnchors();
        }
        // The second row was hidden above; here it is filled with the price from buyTypePar and
        // shown again, so it ends visible.
        UIUtility.Safe_NGUI<UILabel>(ref Label_twoLeft, StrUtil.GetText("购买:"));
        //显示价格
        UIUtility.Safe_NGUI<UISprite>(ref Sprite_twoLine, "common_money_icon");
        right = 1f;
        UIUtility.Safe_NGUI<UILabel>(ref Label_twoRight, tTreasure.buyTypePar.ToString());
        Sprite_twoLine.gameObject.SetActive(true);
        Label_twoRight.gameObject.SetActive(true);
        // mid stays 0.65 while right was raised to 1 before these snaps. The tables are
        // repositioned last, after every label and sprite has been set.
        UIUtility.Snap_Sprite(sprite_icon, 1, true);
        UIUtility.Snap_Sprite(Sprite_ds1, 1, false);
        UIUtility.Snap_Sprite(Sprite_oneLine, mid, false);
        UIUtility.Snap_Sprite(Sprite_twoLine, right, false);
        sprite_icon.gameObject.SetActive(true);
        table_oneLine.Reposition();
        table_twoLine.Reposition();
    }

    private void onBuyBtnClick(GameObject obj)
    {
        gotoRecharge();
    }

    /// <summary>
    /// Ignored while CanClick is false. It picks the product ID by platform (iospay on iOS,
    /// googlepay otherwise) and passes the price, hints, treasure ID and ShowDiamondEffect as the
    /// completion callback to Pay.
    /// </summary>
    private void gotoRecharge()
    {
        if (!CanClick())
        {
            return;
        }
        string moneyId = GameManager.instance.IsIOS ? tTreasure.iospay : tTreasure.googlepay;
        LoginServerTest.Instance.Pay(1,
            tTreasure.buyTypePar.ToString(),
            tTreasure.rechargeHints,
            tTreasure.ID.ToString(), moneyId, ShowDiamondEffect);
    }
    private void ShowDiamondEffect()
    {
        NewHomeView.Instance.ShowDiamondEffect();
    }
    

    /// <summary>
    /// The buy button is visible only while this item is selected, so a purchase takes a select
    /// click first.
    /// </summary>
    public override void InSelect()
	{
		base.InSelect ();
        btn_recharge.SetActive(true);
	}

	public override void NoSelect()
	{
		base.NoSelect ();
        btn_recharge.SetActive(false);
    }

	public override void OnClick(GameObject obj)
	{
		base.OnClick (obj);
		if (obj.Equals (m_gameobj))
		{	
            // The game object name must be a plain integer; otherwise int.Parse throws before the
            // callback runs.
            Itemidx = int.Parse(m_gameobj.name);
			if (callBack != null)
			{
				callBack (this);
			}
            
		}
        else if (obj.Equals(btn_recharge))
        {
            onBuyBtnClick(obj);
        }
    }
}
//---------------------------------------------------------------

public class ShopTreasureView : APanelBase
{
    GameObject Button_Close;
    public static ShopTreasureView Instance
    {
        get
        {
            return Singleton<ShopTreasureView>.Instance;
        }
    }

    public ShopTreasureView() : base()
    {
        this.isFilm = true;
    }

    public override void Init()
    {
        base.Init();
        
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Label_TitleName = UIUtility.GetComponent<UILabel>(Trans, "Label_TitleName");
        scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "GoodsPanel");
        Table = UIUtility.GetComponent<UITable>(Trans, "BigTable");
        // The preloaded item template is fetched under Table only once, even if Init runs again.
        if (childItem == null)
        {
            childItem = MonoSingleton<PreLoadMgr>.Instance.GetPreLoadUIByName(Table.transform, "Skin_BigItem");
        }
        itemGroup = new UISelectTableGroup<ShopTreasureItem>();
        itemGroup.setObj(UIUtility.Control("BigTable", m_gameobj), SortUtility.SortByNameUp);
    }
    List<TTreasure> itemDataList;
    public bool isreset = false;
    UISelectTableGroup<ShopTreasureItem> itemGroup;
    UIScrollView scrollView;
    UITable Table;
    UILabel Label_TitleName;
    GameObject childItem;

    long olnyID = 0;
    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_Close, this.OnClick);
        itemGroup.AddEventListener();
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_Close);

        itemGroup.RemoveEventListener();
    }

    /// <summary>
    /// Builds a new list from the manager's items, so sorting it does not reorder the manager's own
    /// collection. Passing false keeps the current scroll position.
    /// </summary>
    public void RefreshContent(bool needResetPos = true)
    {
        var allItems = Singleton<TTreasureManager>.Instance.GetAllItem();

        itemDataList = new List<TTreasure>(allItems);
        itemDataList.Sort(sortList);
        itemGroup.DefaultRefresh(itemDataList,
            (item, value) =>
                {
                    item.callBack = ItemOnClick;
                });
        if (needResetPos)
        {
            OnResetPositon();
        }

        // After the rebuild, -1 leaves no item selected.
        itemGroup.SelectItemIndex = -1;
        
        RefreshLabel();
    }

    /// <summary>
    /// Redraws the existing items from their stored TTreasure without rebuilding or resorting. It
    /// returns early if the group or its list does not exist yet.
    /// </summary>
    public void RefreshChildItem()
    {
        if (itemGroup == null || itemGroup.CurList == null)
        {
            return;
        }
        foreach (var item in this.itemGroup.CurList)
        {
            item.Refresh(item.tTreasure);
        }
        itemGroup.SelectItemIndex = -1;
    }

    /// <summary>
    /// Closes each of the five other shop views that is open, calling CloseUINow on it.
    /// </summary>
    public void closeOtherShopView()
    {
        if (ShopGiftsView.Instance.IsOpen)
        {
            ShopGiftsView.Instance.CloseUINow();
        }
        if (ShopSkinView.Instance.IsOpen)
        {
            ShopSkinView.Instance.CloseUINow();
        }
        if (ShopGuardView.Instance.IsOpen)
        {
            ShopGuardView.Instance.CloseUINow();
        }
        if (ShopMiaoElfView.Instance.IsOpen)
        {
            ShopMiaoElfView.Instance.CloseUINow();
        }
        if (ShopShieldView.Instance.IsOpen)
        {
            ShopShieldView.Instance.CloseUINow();
        }

    }

    /// <summary>
    /// Sorts by ID in ascending order, so IDs 3, 1, 2 come out as 1, 2, 3.
    /// </summary>
    int sortList(TTreasure t1, TTreasure t2)
    {
        if (t1.ID > t2.ID)
        {
            return 1;
        }
        if (t1.ID < t2.ID)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// The first call places the scroll view using the screen width in UIRoot units: rate =
    /// activeHeight / Screen.height, w = ceil(Screen.width * rate), x = -w/2, y = 270. With
    /// activeHeight 720 on a 1280x720 screen, rate is 1, w is 1280 and x is -640. Later calls only
    /// reset the scroll position until isreset is set back to false.
    /// </summary>
    public void OnResetPositon()
    {
        if (!isreset)
        {
            float rate = Trans.GetComponentInParent<UIRoot>().activeHeight /
                         (float)Screen.height;
            var w = Mathf.CeilToInt(Screen.width * rate);
            scrollView.transform.localPosition = new Vector3(-w / 2f, 270f, 0f);
            isreset = true;
        }
        else
        {
            scrollView.ResetPosition();
        }
    }

    public void ItemOnClick(ShopTreasureItem item)
    {
        // Itemidx is the number parsed from the clicked item's name, used directly as the group's
        // selection index.
        itemGroup.SelectItemIndex = item.Itemidx;
    }

    void setItemSelect(int id)
    {
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        // Both Button_Close and alb close the panel.
        if (obj.Equals(Button_Close) || obj.Equals(this.alb))
        {
            CloseUI();
        }
    }
    
    public override void CloseUI()
    {
        // The item group is closed after the panel itself.
        base.CloseUI();
        this.itemGroup.CloseUI();
    }

    public override void OnDisable()
    {
        base.OnDisable();
        // The null check covers a panel whose Init has not yet created the group; the same
        // clearing runs on Destroy.
        if (itemGroup != null)
        {
            itemGroup.setSelectItem(null);
        }
    }

    public override void Destroy()
    {
        base.Destroy();
        if (itemGroup != null)
        {
            itemGroup.setSelectItem(null);
        }
    }

    public override void RefreshLabel()
    {
        base.RefreshLabel();

        UIUtility.Safe_NGUI(ref Label_TitleName, StrUtil.GetText("宝藏"));
    }
}
