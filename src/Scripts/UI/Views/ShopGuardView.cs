/*
 * Panel listing the guards not yet bought for one GuardType, backed by a UISelectTableGroup of
 * ShopGuardItem cards. RefreshContent records the page type, which each card reads during its own
 * Refresh, then rebuilds the list from ShopModel and wires each card's click to select it.
 * Selection is cleared on every refresh and when the panel finishes closing, and tutorial code can
 * set or query it by index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopGuardView : APanelBase
{
	private GameObject Button_Close;

	private GameObject ShopSkinBigItem;

	private UILabel Label_TitleName;

	private UISelectTableGroup<ShopGuardItem> itemGroup;

	private UIScrollView scrollView;

	private UITable Table;

	private List<TElement> itemDataList;

	private SpringPanel spring;

	private UIWidget widget;

	private Vector2 scenSize;

	private long olnyID;

	private int _idx;

	public GuardType CurPageType;

	public static ShopGuardView Instance
	{
		get
		{
			return Singleton<ShopGuardView>.Instance;
		}
	}

	public ShopGuardView()
	{
		isFilm = true;
	}

	public override void Init()
	{
		base.Init();
		Button_Close = UIUtility.Control("Button_Close", this.m_gameobj);
		Label_TitleName = UIUtility.GetComponent<UILabel>(this.Trans, "Label_TitleName");
		scrollView = UIUtility.GetComponent<UIScrollView>(this.Trans, "GoodsPanel");
		Table = UIUtility.GetComponent<UITable>(this.Trans, "BigTable");
		if (ShopSkinBigItem == null)
		{
			// The card prefab is loaded under the table only once, even if Init runs again.
			ShopSkinBigItem = MonoSingleton<PreLoadMgr>.Instance.GetPreLoadUIByName(Table.transform, "Skin_BigItem");
		}
		itemGroup = new UISelectTableGroup<ShopGuardItem>();
		itemGroup.setObj(UIUtility.Control("BigTable", this.m_gameobj), SortUtility.SortByNameUp);
		widget = ShopSkinBigItem.transform.GetComponent<UIWidget>();
		base.OnCloseDoneCallBack = OnCloseCallBack;
	}

	public override void AddEventListener()
	{
		base.AddEventListener();
		UIUtility.BindClickEvent(Button_Close, OnClick);
		itemGroup.AddEventListener();
	}

	public override void RemoveEventListener()
	{
		base.RemoveEventListener();
		UIUtility.RemoveClickEvent(Button_Close);
		itemGroup.RemoveEventListener();
	}

	public void RefreshContent(GuardType guardType, bool ResetPosition = true)
	{
		// Set before the list refresh because every card reads CurPageType inside its Refresh.
		CurPageType = guardType;
		// Any type other than BasisGuard gets the advance title.
		UIUtility.Safe_NGUI(ref Label_TitleName, (guardType != GuardType.BasisGuard) ? StrUtil.GetText("高级守卫") : StrUtil.GetText("基础守卫"));
		setPanelPos();
		itemDataList = Singleton<ShopModel>.Instance.GetNotBuyGuardList(guardType);
		itemGroup.DefaultRefresh(itemDataList, delegate(ShopGuardItem item, TElement value)
		{
			item.callBack = ItemOnClick;
		});
		if (ResetPosition)
		{
			OnResetPositon();
		}
		itemGroup.setSelectItem(null);
		// The list cannot be scrolled while the tutorial is shown.
		scrollView.enabled = !Singleton<GuideModel>.Instance.showGuide;
		Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Shop);
	}

	public void OnResetPositon()
	{
		if (!isreset)
		{
			// The first call converts the screen width to UI units: activeHeight 720 on a
			// 2560x1440 screen gives a factor of 0.5 and a width of 1280, so the scroll view moves
			// to x -640, y 270. Later calls only reset the scroll position.
			float num = (float)Trans.GetComponentInParent<UIRoot>().activeHeight / (float)Screen.height;
			scenSize = new Vector2((float)Mathf.CeilToInt((float)Screen.width * num), (float)Mathf.CeilToInt((float)Screen.height * num));
			scrollView.transform.localPosition = new Vector3(0f - scenSize.x / 2f, 270f, 0f);
			isreset = true;
		}
		else
		{
			scrollView.ResetPosition();
		}
	}

	public bool isreset;

	public void ItemOnClick(ShopGuardItem item)
	{
		itemGroup.setSelectItem(item);
	}

	private void setItemSelect(int id)
	{
		int num = itemDataList.FindIndex((TElement t) => t.ID == id);
		if (_idx != num)
		{
			itemGroup.setSelectItem(null);
		}
	}

	public void selectItemByGuide(int idx)
	{
		// itemGroup is null until Init runs, so tutorial calls made before then are ignored.
		if (itemGroup != null)
		{
			itemGroup.SelectItemIndex = idx;
		}
	}

	public bool isSelectItem(int idx)
	{
		if (itemGroup != null && itemGroup.getSelectIdx == idx)
		{
			return true;
		}
		return false;
	}

	public void setPanelPos(bool isLow = false)
	{
		// The scroll view's panel always stays one depth above this panel; the low setting also
		// pushes the panel back to z -1000 instead of -1500.
		Trans.GetComponent<UIPanel>().depth = (isLow ? 15 : 20);
		scrollView.GetComponent<UIPanel>().depth = (isLow ? 16 : 21);
		Trans.localPosition = new Vector3(0f, 0f, isLow ? (-1000) : (-1500));
	}

	private void OnCloseCallBack(APanelBase panel)
	{
		itemGroup.setSelectItem(null);
	}

	public override void OnClick(GameObject obj)
	{
		// When the tutorial forbids UI input, clicks are dropped entirely, base handler included.
		if (!Singleton<GuideModel>.Instance.CanClickUI)
		{
			return;
		}
		base.OnClick(obj);
		if (obj.Equals(Button_Close))
		{
			CloseUI();
		}
	}
}
