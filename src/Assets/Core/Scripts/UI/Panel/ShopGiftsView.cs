/*
 * Builds and drives a shop panel that lists gift packages. GiftsDataMgr copies every package from
 * TPackageManager once, when it is constructed. ShopGiftsView.RefreshContent sorts that shared
 * list by its sort field and hands it to a UISelectTableGroup, which fills one ShopGiftsItem per
 * package and wires each item's callBack back to the view. Each item's Refresh lays out name,
 * price, reward icons and amounts from the package, and shows the buy controls only when
 * RechargeModel reports the package as buyable. ShopModel.GiftCanBuy gates every item click and is
 * set back to true by RefreshContent and RefreshChildItem.
 */
namespace Message
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    //礼物数据管理
    public class GiftsDataMgr : Singleton<GiftsDataMgr>
    {
        //商品列表
        private List<TPackage> tPackageList;

        //数据管理类
        public GiftsDataMgr()
        {
            // The list is filled only here, so packages that TPackageManager gains after this
            // singleton is created never appear in it.
            this.tPackageList = new List<TPackage>();
            TPackage[] allItem = TPackageManager.Instance.GetAllItem();
            for (int i = 0; i < allItem.Length; i++)
            {
                this.tPackageList.Add(allItem[i]);
            }
        }

        //获取商品列表
        public List<TPackage> GetAllPackage()
        {
            // Returns the live list, not a copy, so ShopGiftsView's in-place Sort also reorders
            // the list held here.
            return this.tPackageList;
        }
    }
}


namespace Message
{
    using System;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    //礼物子元素
    public class ShopGiftsItem : ASelectItemBase
    {
        private UISprite Sprite_bg;
        private UILabel Label_SkinName;
        private UILabel Label_SkinDes;
        private UITable Table_oneLine;
        private UITable Table_twoLine;
        private UILabel Label_oneLeft;
        private UILabel Label_oneRight;
        private UILabel Label_oneRight2;
        private UILabel Label_twoLeft;
        private UILabel Label_twoRight;
        private UISprite Sprite_oneLine;
        private UISprite Sprite_oneLine2;
        private UISprite Sprite_twoLine;
        private GameObject BottomBar;
        private UISprite sprite_icon;
        private GameObject btn_recharge;
        private GameObject Button_Details;
        private GameObject ShowInfo;
        private UILabel Label_recharge;
        private UILabel lb_showinfo;

        /// <summary>
        /// Shown only for packages whose valuables field equals 1.
        /// </summary>
        private GameObject bg;

        /// <summary>
        /// Parsed from the item GameObject's name on click and used by the view as the group's
        /// selection index.
        /// </summary>
        public int Itemidx;

        /// <summary>
        /// Package from the last Refresh; RefreshChildItem feeds it back into Refresh to redraw the
        /// item.
        /// </summary>
        public TPackage tp;

        /// <summary>
        /// Set while parsing skin rewards in Refresh and read by showHnadBook; Refresh never clears
        /// it, so a package with no skin entry keeps the previous value.
        /// </summary>
        private int skinID;
        /// <summary>
        /// Assigned by ShopGiftsView.RefreshContent to ItemOnClick; invoked when a buyable item
        /// body is clicked.
        /// </summary>
        public Action<ShopGiftsItem> callBack;

        /// <summary>
        /// Looks up child widgets by name; this must run before AddEventListener or Refresh,
        /// because both dereference these fields.
        /// </summary>
        public override void setObj(GameObject obj)
        {
            base.setObj(obj);
            this.Label_SkinName = UIUtility.GetComponent<UILabel>(this.Trans, "Label_Name");
            this.Label_SkinDes = UIUtility.GetComponent<UILabel>(this.Trans, "Label_Des");
            this.Label_recharge = UIUtility.GetComponent<UILabel>(this.Trans, "Label_Hint");
            this.sprite_icon = UIUtility.GetComponent<UISprite>(this.Trans, "sprite_icon");
            this.Table_oneLine = UIUtility.GetComponent<UITable>(this.Trans, "table_oneLine");
            this.Table_twoLine = UIUtility.GetComponent<UITable>(this.Trans, "table_twoLine");

            this.Label_oneLeft = UIUtility.GetComponent<UILabel>(this.Trans, "Label_oneLeft");
            this.Label_oneRight = UIUtility.GetComponent<UILabel>(this.Trans, "Label_oneRight");
            this.Label_oneRight2 = UIUtility.GetComponent<UILabel>(this.Trans, "Label_oneRight2");
            this.Label_twoLeft = UIUtility.GetComponent<UILabel>(this.Trans, "Label_twoLeft");
            this.Label_twoRight = UIUtility.GetComponent<UILabel>(this.Trans, "Label_twoRight");

            this.Sprite_oneLine = UIUtility.GetComponent<UISprite>(this.Trans, "Sprite_oneLine");
            this.Sprite_oneLine2 = UIUtility.GetComponent<UISprite>(this.Trans, "Sprite_oneLine2");
            this.Sprite_twoLine = UIUtility.GetComponent<UISprite>(this.Trans, "Sprite_twoLine");
            this.bg = UIUtility.Control("zuanshi_bg", this.m_gameobj);

            this.btn_recharge = UIUtility.Control("Sprite_BuyAndUse", this.m_gameobj);
            this.Button_Details = UIUtility.Control("sprite_handbook", this.m_gameobj);
            this.ShowInfo = UIUtility.Control("ShowInfo", this.m_gameobj);
            this.BottomBar = UIUtility.Control("BottomBar", this.m_gameobj);
            // Searched under ShowInfo, so the ShowInfo child must exist before this label can be
            // found.
            this.lb_showinfo = UIUtility.GetComponent<UILabel>(this.ShowInfo.transform, "Label");
        }
        public override void AddEventListener()
        {
            base.AddEventListener();
            // All three targets share one handler, which tells them apart by comparing the sender
            // object.
            UIUtility.BindClickEvent(this.m_gameobj, new UIEventListener.VoidDelegate(this.OnClick));
            UIUtility.BindClickEvent(this.btn_recharge, new UIEventListener.VoidDelegate(this.OnClick));
            UIUtility.BindClickEvent(this.Button_Details, new UIEventListener.VoidDelegate(this.OnClick));
        }
        public override void RemoveEventListener()
        {
            base.RemoveEventListener();
            UIUtility.RemoveClickEvent(this.m_gameobj);
            UIUtility.RemoveClickEvent(this.btn_recharge);
            UIUtility.RemoveClickEvent(this.Button_Details);
        }
        // 刷新界面
        public override void Refresh<T>(T data)
        {
            base.Refresh<T>(data);
            // Refresh expects a TPackage; any other type gives null here and the following member
            // reads fail.
            this.tp = data as TPackage;
            Label_SkinName.text = StrUtil.GetText(tp.name);
            Label_SkinDes.text = StrUtil.GetText(tp.des);
            // An empty icon gets a placeholder sprite name, and the next line hides the sprite in
            // that case anyway.
            if (string.IsNullOrEmpty(tp.icon))
            {
                this.sprite_icon.spriteName = "&^%#$$";
            }
            else
            {
                this.sprite_icon.spriteName = tp.icon;
            }
            this.sprite_icon.gameObject.SetActive(!string.IsNullOrEmpty(tp.icon));
            UIUtility.Snap_Sprite(sprite_icon, 1f);

            // Hidden up front; only the default buy branch shows it again.
            Sprite_twoLine.gameObject.SetActive(false);
            //购买方式！！！
            switch (tp.buyType)
            {
                // For buyType 4 the details button and price are hidden and the hint text points
                // to recharging.
                case 4:
                    Button_Details.SetActive(false);
                    UIUtility.Safe_NGUI(ref Label_twoLeft, (object)StrUtil.GetText("充值任意金额获得"));
                    UIUtility.Safe_NGUI(ref Label_recharge, (object)StrUtil.GetText("跳转到充值"));
                    Label_twoRight.gameObject.SetActive(false);
                    break;

                // Every other buyType shows the price tp.need next to the money icon.
                default:
                    Button_Details.SetActive(true);
                    UIUtility.Safe_NGUI(ref Label_twoLeft, (object)StrUtil.GetText("购买:"));
                    UIUtility.Safe_NGUI(ref Sprite_twoLine, (object)"common_money_icon");
                    UIUtility.Snap_Sprite(Sprite_twoLine,1f,false);
                    UIUtility.Safe_NGUI(ref Label_twoRight, (object)tp.need.ToString());
                    UIUtility.Safe_NGUI(ref Label_recharge, (object)StrUtil.GetText("确认购买"));
                    Sprite_twoLine.gameObject.SetActive(true);
                    Label_twoRight.gameObject.SetActive(true);
                    break;
            }
            //获取方式
            string[] items = tp.pacProp.Split('|');
            // pacProp holds reward entries separated by '|', each with '_' fields: type code, an
            // id (read for skins) and the amount text. For two entries whose third fields are 100
            // and 5, the labels read "100 +" and "5".
            string have1 = string.Empty;
            string have2 = string.Empty;

            for (int i = 0; i < items.Length; i++)
            {
                // Only the first two entries have icon slots; later entries are skipped.
                if (i >= 2)
                {
                    continue;
                }
                // Placeholder icon and zero scale remain when the type code matches no case below.
                string iconName = "@#$";
                float spriteScale = 0;
                string[] item = items[i].Split('_');
                // int.Parse throws FormatException if the first field is not numeric.
                switch ((GoodsType)int.Parse(item[0]))
                {
                    case GoodsType.GROWUPGOLD://成长系种族值
                        iconName = "common_gold_icon";
                        spriteScale = 0.6f;
                        break;
                    case GoodsType.SYSTEMGOLD://系统种族值
                        iconName = "common_protectGold_icon";
                        spriteScale = 0.6f;
                        break;
                    case GoodsType.BLUESPIRIT://蓝晶灵
                        iconName = "common_blueSpirit_icon";
                        spriteScale = 0.6f;
                        break;
                    case GoodsType.CUP://钻石杯子
                        iconName = "common_cup_icon";
                        spriteScale = 0.6f;
                        break;
                    case GoodsType.SKIN://皮肤
                        // A skin icon name combines the skin's actionType and id; actionType 3 and
                        // id 12 give "upgrade_3_12".
                        skinID = int.Parse(item[1]);
                        TSkin skin = TSkinManager.Instance.GetItem(skinID);
                        iconName = "upgrade_" + skin.actionType + "_" + skinID;
                        spriteScale = 0.8f;
                        break;
                    case GoodsType.DIAMOND://钻石
                        iconName = "common_diamond_icon";
                        spriteScale = 0.6f;
                        break;
                    case GoodsType.STONE://宝石
                        iconName = "common_stone_icon";
                        spriteScale = 0.6f;
                        break;
                    default:
                        // Code 8 reaches default, so it matches none of the listed cases, and is
                        // mapped to skin 805 with a fixed icon.
                        if (int.Parse(item[0]) == 8)
                        {
                            iconName = "upgrade_201_" + 805;
                            spriteScale = 0.8f;
                            this.skinID = 805;
                        }
                        break;
                }

                // Entry 0 fills the first icon and amount, and entry 1 fills the second; item[2]
                // must exist or indexing throws.
                if (i == 0)
                {
                    UIUtility.Safe_NGUI(ref Sprite_oneLine, (object)iconName);
                    UIUtility.Snap_Sprite(Sprite_oneLine, spriteScale);
                    have1 = item[2];
                }
                else if (i == 1)
                {
                    have2 = item[2];
                    UIUtility.Safe_NGUI(ref Sprite_oneLine2, (object)iconName);
                    UIUtility.Snap_Sprite(Sprite_oneLine2, spriteScale);
                }
                // Runs on each pass with the same value: the second icon and label appear only
                // when there are at least two entries.
                this.Sprite_oneLine2.gameObject.SetActive((items.Length >= 2));
                this.Label_oneRight2.gameObject.SetActive((items.Length >= 2));
            }
            // With two or more entries, the first amount gets a " +" suffix so the line reads as a
            // sum.
            if (items.Length >= 2)
            {
                UIUtility.Safe_NGUI(ref Label_oneLeft, (object)StrUtil.GetText("可获得:"));
                UIUtility.Safe_NGUI(ref Label_oneRight, (object)(have1 + " +"));
                UIUtility.Safe_NGUI(ref Label_oneRight2, (object)have2);
            }
            else
            {
                UIUtility.Safe_NGUI(ref Label_oneLeft, (object)StrUtil.GetText("可获得:"));
                UIUtility.Safe_NGUI(ref Label_oneRight, (object)have1);
            }

            // Buyable packages show the bottom bar and reward tables; others show the ShowInfo
            // "already owned" text instead.
            bool isCanBug = RechargeModel.Instance.isCanBuy(tp.ID);
            this.ShowInfo.SetActive(!isCanBug);
            this.BottomBar.SetActive(isCanBug);
            // The true argument also searches inactive children, so the first UISprite under
            // BottomBar is re-enabled even while it is hidden.
            this.BottomBar.GetComponentInChildren<UISprite>(true).enabled = true;
            Table_oneLine.gameObject.SetActive(isCanBug);
            Table_twoLine.gameObject.SetActive(isCanBug);
            sprite_icon.transform.localPosition = new Vector3(0, -12, 0);
            this.bg.SetActive(tp.valuables == 1);
            // Tables are re-laid out only when active, after their children have changed
            // visibility above.
            if (isCanBug)
            {
                Table_oneLine.Reposition();
                Table_twoLine.Reposition();
            }
            UIUtility.Safe_NGUI(ref lb_showinfo, (object)StrUtil.GetText("已拥有"));
        }

        /// <summary>
        /// Package ID 1 opens the recharge panel; every other ID starts a payment.
        /// </summary>
        private new void onBuyBtnClick(GameObject obj)
        {
            bool isRecharge = tp.ID == 1;
            if (isRecharge)
            {
                gotoRecharge();
            }
            else
            {
                GoToBuy();
            }
        }

        private void GoToBuy()
        {
            // Payment is skipped while the base CanClick check returns false.
            if (CanClick() == false)
            {
                return;
            }
            // Picks the platform pay code: iospay on iOS, googlepay otherwise.
            string payCode = GameManager.instance.IsIOS ? tp.iospay : tp.googlepay;
            LoginServerTest.Instance.Pay(2, tp.need.ToString(), tp.rechargeHints, tp.ID.ToString(), payCode);
        }

        /// <summary>
        /// Closes the gift view immediately, then opens the treasure view and refreshes its
        /// content.
        /// </summary>
        private void gotoRecharge()
        {
            ShopGiftsView.Instance.CloseUINow();
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ShopTreasureView, null, null, true);
            ShopTreasureView.Instance.RefreshContent(true);
        }

        /// <summary>
        /// Does nothing unless skinID is positive and resolves to a skin; skin 805 is passed on as
        /// the special case.
        /// </summary>
        private void showHnadBook()
        {
            if (skinID <= 0)
            {
                return;
            }
            TSkin skin = Singleton<TSkinManager>.Instance.GetItem(skinID);
            if (skin == null)
            {
                return;
            }
            bool isspecial = skinID == 805;
            TElement ele = TSelfElementMgr.Instance.GetGuardByActionType((int)skin.actionType, isspecial);
            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HandbookView, null, null, true);
            HandbookView.Instance.RefreshPanel(ele, skin, 1, isspecial);
            // Moves this view to z -1000 while the handbook view is shown.
            ShopGiftsView.Instance.ReSetPanelDepth(true);
        }

        /// <summary>
        /// A selected item shows its buy button and disables the details collider; NoSelect below
        /// reverses both.
        /// </summary>
        public override void InSelect()
        {
            base.InSelect();
            btn_recharge.SetActive(true);
            Button_Details.GetComponent<BoxCollider>().enabled = false;
        }

        public override void NoSelect()
        {
            base.NoSelect();
            btn_recharge.SetActive(false);
            Button_Details.GetComponent<BoxCollider>().enabled = true;
        }

        /// <summary>
        /// The base handler runs first; when GiftCanBuy is false, none of the three targets react.
        /// </summary>
        public override void OnClick(GameObject obj)
        {
            base.OnClick(obj);
            if (!ShopModel.Instance.GiftCanBuy)
            {
                return;
            }
            if (obj.Equals(m_gameobj))
            {
                // Only buyable items can be selected; the GameObject name must parse as an integer
                // or int.Parse throws.
                if (RechargeModel.Instance.isCanBuy(tp.ID))
                {
                    Itemidx = int.Parse(this.m_gameobj.name);
                    if (callBack != null)
                    {
                        callBack.Invoke(this);
                    }
                }
            }
            else if (obj.Equals(btn_recharge))
            {
                onBuyBtnClick(obj);
            }
            else if (obj.Equals(Button_Details))
            {
                showHnadBook();
            }
        }
    }
}



namespace Message
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using UnityEngine;

    //礼物显示
    public class ShopGiftsView : APanelBase
    {
        private GameObject Button_Close;
        /// <summary>
        /// Chooses between the first-time edge placement and a plain ResetPosition in
        /// OnResetPositon; RefreshContent sets it true before calling, so that path always takes
        /// ResetPosition.
        /// </summary>
        public bool isreset;
        private GameObject ShopSkinBigItem;
        /// <summary>
        /// Selection group holding one ShopGiftsItem per package row.
        /// </summary>
        private UISelectTableGroup<ShopGiftsItem> itemGroup;
        private UIScrollView scrollView;
        private UITable Table;
        private UILabel Label_TitleName;
        /// <summary>
        /// After RefreshContent this is the same list object GiftsDataMgr holds.
        /// </summary>
        private List<TPackage> itemDataList;
        /// <summary>
        /// The item prefab's width serves as the scroll step per item in MoveToIdx.
        /// </summary>
        private UIWidget widget;

        public ShopGiftsView()
        {
            base.isFilm = true;
        }

        /// <summary>
        /// The group's selection follows the clicked item's Itemidx.
        /// </summary>
        public void ItemOnClick(ShopGiftsItem item)
        {
            this.itemGroup.SelectItemIndex = item.Itemidx;
        }

        public override void AddEventListener()
        {
            base.AddEventListener();
            UIUtility.BindClickEvent(this.Button_Close, new UIEventListener.VoidDelegate(this.OnClick));
            this.itemGroup.AddEventListener();
        }

        /// <summary>
        /// Sets only the z coordinate: -3000 by default, -1000 when needDown is true.
        /// </summary>
        public void ReSetPanelDepth(bool needDown = false)
        {
            this.Trans.localPosition = new Vector3(this.Trans.localPosition.x, this.Trans.localPosition.y, needDown ? -1000 : -3000);
        }

        public override void Init()
        {
            base.Init();
            this.Button_Close = UIUtility.Control("Button_Close", this.m_gameobj);
            this.Label_TitleName = UIUtility.GetComponent<UILabel>(this.Trans, "Label_TitleName");
            this.scrollView = UIUtility.GetComponent<UIScrollView>(this.Trans, "GoodsPanel");
            this.Table = UIUtility.GetComponent<UITable>(this.Trans, "BigTable");
            // The prefab is loaded only once, so repeated Init calls reuse it.
            if (ShopSkinBigItem == null)
                this.ShopSkinBigItem = PreLoadMgr.Instance.GetPreLoadUIByName(Table.transform, "Skin_BigItem");
            this.widget = this.ShopSkinBigItem.transform.GetComponent<UIWidget>();
            this.itemGroup = new UISelectTableGroup<ShopGiftsItem>();
            // The group orders its child transforms by name through SortUtility.SortByNameUp.
            this.itemGroup.setObj(UIUtility.Control("BigTable", this.m_gameobj), new Comparison<Transform>(SortUtility.SortByNameUp));
            this.itemDataList = new List<TPackage>();
        }

        /// <summary>
        /// giftID is matched against each package's sort field, not its ID. Index 3 with a 300-wide
        /// widget shifts the scroll view by -900; a missing value gives index -1 and shifts it by
        /// +width.
        /// </summary>
        public new void MoveToIdx(int giftID)
        {
            this.scrollView.ResetPosition();
            float num = ((float)this.Trans.GetComponentInParent<UIRoot>().activeHeight) / ((float)Screen.height);
            int num2 = Mathf.CeilToInt((float)(((float)Screen.width) * num));
            int idx = this.itemDataList.FindIndex((TPackage t) => t.sort == giftID);
            float x = idx * this.widget.width;
            Vector3 offset = new Vector3(-x, 0f, 0f);
            this.scrollView.MoveRelative(offset);
        }

        public override void OnClick(GameObject obj)
        {
            base.OnClick(obj);
            if (obj.Equals(this.Button_Close))
            {
                CloseUI();
            }
            else if (obj.Equals(this.alb))
            {
                CloseUI();
            }
        }

        /// <summary>
        /// Clears the selection and closes the group whenever the panel is disabled.
        /// </summary>
        public override void OnDisable()
        {
            base.OnDisable();
            this.itemGroup.setSelectItem(null);
            this.itemGroup.CloseUI();
        }

        public void OnResetPositon()
        {
            if (!this.isreset)
            {
                // Converts screen width into UIRoot units; activeHeight 720 on a 1280x720 screen
                // gives ratio 1, width 1280, so x = -640 at y 270.
                float num = ((float)this.Trans.GetComponentInParent<UIRoot>().activeHeight) / ((float)Screen.height);
                int num2 = Mathf.CeilToInt((float)(((float)Screen.width) * num));
                this.scrollView.transform.localPosition = new Vector3(-((float)num2) / 2f, 270f, this.scrollView.transform.localPosition.z);
                this.isreset = true;
            }
            else
            {
                // Later calls only return the scroll view to its resting position.
                this.scrollView.ResetPosition();
            }
        }

        // 刷新界面
        public override void RefreshLabel()
        {
            base.RefreshLabel();
            UIUtility.Safe_NGUI(ref this.Label_TitleName, StrUtil.GetText("礼包"));
        }

        /// <summary>
        /// Ascending by sort; List.Sort is not stable, so packages with equal sort values may swap
        /// places.
        /// </summary>
        public int sortList(TPackage t1, TPackage t2)
        {
            if (t1.sort > t2.sort)
            {
                return 1;
            }
            if (t1.sort < t2.sort)
            {
                return -1;
            }
            return 0;
        }

        private void setItemSelect(int id)
        {
            
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        /// <summary>
        /// Redraws every current item from its own package, clears the selection and allows item
        /// clicks again.
        /// </summary>
        public void RefreshChildItem()
        {
            if ((this.itemGroup == null) || (this.itemGroup.CurList == null))
            {
                return;
            }
            foreach (ShopGiftsItem item in this.itemGroup.CurList)
            {
                item.Refresh<TPackage>(item.tp);
            }
            this.itemGroup.SelectItemIndex = -1;
            ShopModel.Instance.GiftCanBuy = true;
        }

        /// <summary>
        /// A non-zero id is a sort value to scroll to; id 0 resets the scroll position. Either way
        /// the selection is cleared, depth returns to -3000, clicks are re-enabled and the title is
        /// set.
        /// </summary>
        public void RefreshContent(int id = 0, bool needReposition = true)
        {
            this.itemDataList = GiftsDataMgr.Instance.GetAllPackage();
            this.itemDataList.Sort(new Comparison<TPackage>(this.sortList));
            // The delegate runs for each item and package pair and wires the item's click callback
            // to ItemOnClick.
            this.itemGroup.DefaultRefresh<TPackage>(this.itemDataList, delegate (ShopGiftsItem item, TPackage value)
            {
                item.callBack = new Action<ShopGiftsItem>(this.ItemOnClick);
            }, null);
            if (needReposition)
            {
                if (id == 0)
                {
                    this.isreset = true;
                    this.OnResetPositon();
                }
                else
                {
                    this.MoveToIdx(id);
                }
            }
            this.itemGroup.SelectItemIndex = -1;
            this.ReSetPanelDepth(false);
            ShopModel.Instance.GiftCanBuy = true;
            RefreshLabel();
        }

        public override void RemoveEventListener()
        {
            base.RemoveEventListener();
            UIUtility.RemoveClickEvent(this.Button_Close);
            this.itemGroup.RemoveEventListener();
        }

        /// <summary>
        /// Shared instance from Singleton; ShopGiftsItem uses it to close the view and change its
        /// depth.
        /// </summary>
        public static ShopGiftsView Instance
        {
            get
            {
                return Singleton<ShopGiftsView>.Instance;
            }
        }
    }
}
