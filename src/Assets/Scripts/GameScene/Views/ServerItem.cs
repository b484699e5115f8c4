/*
 * Represents a selectable list cell for one BuildType. Refresh takes the type and shows BuildMgr's
 * name for it. A click on the "Bg" child, when CanClick allows it, passes the item to callback.
 */
using UnityEngine;
using System;

public class ServerItem : ASelectItemBase
{
	public Action<ServerItem> callback;
	private UILabel name;
	private GameObject itemBtn;

	public BuildType ItemType;
	public ServerItem()
	{
	}
	
	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		name = UIUtility.GetComponent<UILabel>(this.Trans,"name");
		itemBtn = UIUtility.BindClickEvent(this.Trans,"Bg",OnClick);
	}
	
	public override void Refresh<T>(T data)
	{
		base.Refresh<T>(data);
		ItemType = (BuildType)(object)data;
		UIUtility.Safe_NGUI<UILabel>(ref name,BuildMgr.Instance.GetNameByType(ItemType));
	}

	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		if(!CanClick()) return;
		if(obj.Equals(itemBtn) && callback != null)
		{
			callback(this);
		}
	}
}
