/*
 * Shows props in a popup. Refresh expects a List<List<int>> and fills the prop grid with PropItem
 * cells. Any other data type is ignored and leaves the grid as it was. The grid's own listeners
 * are added and removed together with the panel's buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsGoodView : APanelBase
{
	private GameObject Button_Close;
	private GameObject Button_Common;
	
	private UIGridGroup<PropItem> 	Grid_Prop;
	
	public TipsGoodView()
	{
		isFilm = true;
	}
	
	public static TipsGoodView Instance
	{
		get
		{
			return Singleton<TipsGoodView>.Instance;
		}
	}
	
	public override void Init()
	{
		base.Init();
		
		Button_Close 	= UIUtility.Control("Button_Close", m_gameobj);
		Button_Common 	= UIUtility.Control("Button_Common", m_gameobj);
		Grid_Prop 		= new UIGridGroup<PropItem>();
		Grid_Prop.setObj(UIUtility.Control("Grid_Prop", m_gameobj));
	}
	
	public override void AddEventListener()
	{
		base.AddEventListener();

		UIUtility.BindClickEvent(Button_Close, OnClick);
		UIUtility.BindClickEvent(Button_Common, OnClick);
		Grid_Prop.AddEventListener();
	}
	
	public override void RemoveEventListener()
	{
		base.RemoveEventListener();

		UIUtility.RemoveClickEvent(Button_Close);
		UIUtility.RemoveClickEvent(Button_Common);
		Grid_Prop.RemoveEventListener();

	}
	
	public override void Refresh<T>(T data) 
	{
		base.Refresh<T>(data);

		List<List<int>> mData = data as List<List<int>>;
		if(Grid_Prop != null && mData != null)
		{
			Grid_Prop.DefaultRefresh(mData);
		}
	}
	
	/// <summary>
	/// Every click that reaches this handler closes the panel, whichever object it came from.
	/// </summary>
	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		CloseUI();
	}
}
