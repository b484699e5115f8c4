/*
 * Shows one activity entry in a list. setObj caches a label and a texture under the item's
 * transform, Refresh stores the activity type and draws a banner loaded from Resources, and a
 * click on the item's root object is routed by that type. Only Share opens a panel; the other two
 * handlers are empty.
 */
using System;
using UnityEngine;

public class TaskPageThreeItem : AItemBase
{
	private UILabel Label_leftTime;

	private UITexture sprite_icon;

	/// <summary>
	/// Shared by RefreshContent and OnClick. Refresh only updates it when data is an ActiveType.
	/// </summary>
	private ActiveType type;

	public TaskPageThreeItem()
	{
	}

	/// <summary>
	/// Must run before Refresh, because RefreshContent uses both cached components.
	/// </summary>
	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		this.Label_leftTime = UIUtility.GetComponent<UILabel>(this.Trans, "Label_leftTime");
		this.sprite_icon = UIUtility.GetComponent<UITexture>(this.Trans, "task_icon");
	}

	public override void AddEventListener()
	{
		base.AddEventListener();
		UIUtility.BindClickEvent(this.m_gameobj, new UIEventListener.VoidDelegate(this.OnClick), true);
	}

	public override void RemoveEventListener()
	{
		base.RemoveEventListener();
		UIUtility.RemoveClickEvent(this.m_gameobj);
	}

	public override void Refresh<T>(T data)
	{
		base.Refresh<T>(data);
		if (data == null)
		{
			Debugger.LogError("活动数据为空");
			return;
		}
		if (data is ActiveType)
		{
			this.type = (ActiveType)(object)data;
		}
		this.RefreshContent();
	}

	private void RefreshContent()
	{
		// For any other type the path stays just "Texture/".
		string str = "Texture/";
		if (this.type == ActiveType.EveryDay)
		{
			str += "active_30daySign_bar";
		}
		else if (this.type == ActiveType.SevenDay)
		{
			str += "active_7sign_bar";
		}
		else if (this.type == ActiveType.Share)
		{
			str += "active_share_bar";
		}
		Texture mainTexture = Resources.Load(str) as Texture;
		this.sprite_icon.mainTexture = mainTexture;
		// The remaining-time label is shown for every type except Share.
		if (this.type != ActiveType.Share)
		{
			this.Label_leftTime.gameObject.SetActive(true);
		}
		else
		{
			this.Label_leftTime.gameObject.SetActive(false);
		}
	}

	private void OpenSevenDay()
	{
	}

	private void OpenEveryDay()
	{
	}

	private void OpenShare()
	{
		Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ActiveShare, null, null, true, false);
	}

	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		if (!this.CanClick())
		{
			return;
		}
		// Clicks from any other object are ignored.
		if (obj.Equals(this.m_gameobj))
		{
			switch (this.type)
			{
			case ActiveType.SevenDay:
				this.OpenSevenDay();
				break;
			case ActiveType.EveryDay:
				this.OpenEveryDay();
				break;
			case ActiveType.Share:
				this.OpenShare();
				break;
			}
		}
	}
}
