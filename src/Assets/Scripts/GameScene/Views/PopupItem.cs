/*
 * Represents one button in a popup list. Refresh takes an int index and labels the button with
 * PopupMgr's name for it, and each click allowed by CanClick passes the item to callBack so the
 * owner can read Index.
 */
using UnityEngine;
using System;

public class PopupItem : AItemBase
{
	public Action<PopupItem> callBack;
	private UILabel btn_name;
	
	/// <summary>
	/// Stays -1 until the first Refresh.
	/// </summary>
	public int Index = -1;
	
	public PopupItem()
	{
	}

	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		btn_name = UIUtility.GetComponent<UILabel>(Trans, "Label_btn");
		UIUtility.BindClickEvent(m_gameobj, OnClick);
	}
	
	public override void Refresh<T>(T data)
	{
		base.Refresh<T>(data);
		Index = (int)(object)data;
		UIUtility.Safe_NGUI<UILabel> (ref btn_name,GetBtnNameByIdx(Index));
	}

	private string GetBtnNameByIdx(int idx)
	{
		return PopupMgr.Instance.GetPopupNameById(idx);
	}
	
	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		if(!CanClick()) return;
		
		if(obj.Equals(m_gameobj) && callBack != null)
		{
			callBack(this);
		}
	}
}
