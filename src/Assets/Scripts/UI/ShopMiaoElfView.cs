/*
 * Shop panel that lists the TMiaoElf records from MiaoElfDataMgr as ShopMiaoElfItem cards in a
 * selectable table group. Init finds the widgets and builds the group over BigTable.
 * RefreshContent fills the group and wires each card's callBack to ItemOnClick, which makes the
 * clicked card the selected one. OnDisable clears the selection and closes the group.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ShopMiaoElfView : APanelBase {
	private GameObject Button_Close;
	private GameObject childItem;
	private UILabel Label_TitleName;

	private UISelectTableGroup<ShopMiaoElfItem> itemGroup;
	private UIScrollView scrollView;
	private UITable Table;

	private List<TMiaoElf> itemDataList;
	private long olnyID;

	public bool isreset = false;// 标记列表是否重置

	public ShopMiaoElfView ()
	{
		isFilm = true;
	}

	public static ShopMiaoElfView Instance {
		get {
			return Singleton<ShopMiaoElfView>.Instance;
		}
	}
	public override void Init ()
	{
		base.Init ();

		Button_Close = UIUtility.Control ("Button_Close", m_gameobj);

		Label_TitleName = UIUtility.GetComponent<UILabel> (Trans, "Label_TitleName");

		scrollView = UIUtility.GetComponent<UIScrollView>(Trans, "GoodsPanel");
		Table = UIUtility.GetComponent<UITable>(Trans, "BigTable");

		if(childItem == null){
			// The card prototype is fetched from preloaded UI under the table only once; later
			// Init calls reuse it.
			childItem = MonoSingleton<PreLoadMgr>.Instance.GetPreLoadUIByName(Table.transform, "Skin_BigItem");
		}

		itemGroup = new UISelectTableGroup<ShopMiaoElfItem> ();
		itemGroup.setObj (UIUtility.Control ("BigTable", m_gameobj));
	}
	public override void AddEventListener ()
	{
		base.AddEventListener ();
		UIUtility.BindClickEvent (Button_Close, OnClick, true);

		itemGroup.AddEventListener ();
	}
	public override void RemoveEventListener ()
	{
		base.RemoveEventListener ();
		UIUtility.RemoveClickEvent (Button_Close);

		itemGroup.RemoveEventListener ();
	}
	public void RefreshContent(){
		itemDataList = Singleton<MiaoElfDataMgr>.Instance.getTMiaoElfList ();
		itemGroup.DefaultRefresh (itemDataList, delegate(ShopMiaoElfItem item, TMiaoElf value) {
			item.callBack = ItemOnClick;
		}, null, 0);

		OnResetPositon ();
		RefreshLabel();
	}
	public void OnResetPositon(){
		//调整位置
		if (!isreset) {
			// Converts the screen width into UIRoot units, e.g. 720 / 1080 * 1920 = 1280. The
			// scroll view is then placed half that width to the left (-640) and 270 up. This
			// happens on the first call only; later calls just reset the scroll position.
			float _height = (float)Trans.GetComponentInParent<UIRoot> ().activeHeight / (float)Screen.height * Screen.width;
			int _w = Mathf.CeilToInt (_height);
			scrollView.transform.localPosition = new Vector3 (-_w / 2f, 270f, 0);
			isreset = true;
		} else {
			scrollView.ResetPosition ();
		}
	}
	public void ItemOnClick (ShopMiaoElfItem item)
	{
		itemGroup.SelectItemIndex = item.Itemidx;
	}
	private void setItemSelect(int id){
	}
	public override void OnClick (GameObject obj)
	{
		base.OnClick (obj);

		// Both the close button and alb close the panel.
		if (obj.Equals (Button_Close) || obj.Equals (alb)) {
			CloseUI ();
		}
	}

	public override void CloseUI ()
	{
		base.CloseUI ();
	}
	public override void OnDisable ()
	{
		base.OnDisable ();
		itemGroup.setSelectItem(null);
		itemGroup.CloseUI();
	}

	public override void RefreshLabel ()
	{
		base.RefreshLabel ();
		UIUtility.Safe_NGUI (ref Label_TitleName, StrUtil.GetText ("道具"));
	}
}
