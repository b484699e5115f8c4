/*
 * Shows a reward preview panel that lists reward ranges for one task entry. RefreshContent reads
 * the consume string of the TSelfNumberSetting chosen by TaskModel's BoxLadder. It picks the entry
 * whose leading type equals the requested number, turns that entry into TypeAndValue items and
 * passes them to a grid. Each grid cell is a NewTaskRewardItem that shows a min–max range and a
 * currency icon. Every Refresh also gives the panel and its item panel fixed depths.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NewTaskRewardItem : AItemBase
{		
	private UILabel Label_num;
	private UISprite item1_icon;

	TypeAndValue tv = null;
	public NewTaskRewardItem()
	{
	}
		
	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		Label_num = UIUtility.GetComponent<UILabel>(this.Trans, "Label_num");
		item1_icon = UIUtility.GetComponent<UISprite>(this.Trans, "item1_icon");
	}
	
	/// <summary>
	/// Expects a TypeAndValue. The label shows the range as "min - max", so minValue 10 and
	/// maxValue 20 become "10 - 20", and the icon is snapped at a scale of 0.8.
	/// </summary>
	public override void Refresh<T>(T data)
	{
		base.Refresh<T>(data);
		tv = data as TypeAndValue;
		string txt = string.Format("{0} - {1}", tv.minValue, tv.maxValue);
		UIUtility.Safe_NGUI(ref Label_num, txt);

		string icon = GameConst.Currency.getIconNameByType(tv.type);
		UIUtility.Safe_NGUI(ref item1_icon, icon);
		UIUtility.Snap_Sprite(item1_icon, 0.8f);
	}
}

public class NewTaskRewardView : APanelBase
{
	UIPanel panel;
	UIPanel itemPanel;
	private GameObject Button_Close;
	private UILabel Label_Title;
	private UIGridGroup<NewTaskRewardItem> itemGroup;
	
	List<TypeAndValue> itemDataList = null;
	public NewTaskRewardView()
	{
		isFilm = true;
	}
	
	public static NewTaskRewardView Instance
	{
		get{
			return Singleton<NewTaskRewardView>.Instance;
		}
	}
		
	public override void Init()
	{
		base.Init();
		panel = Trans.GetComponent<UIPanel>();
		itemPanel = UIUtility.GetComponent<UIPanel>(Trans, "GoodsPanel");
		Label_Title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
		
		Button_Close = UIUtility.Control("Button_Close", m_gameobj);
		
		itemGroup 		= new UIGridGroup<NewTaskRewardItem>();
		itemGroup.setObj(UIUtility.Control("grid", this.m_gameobj));						
	}
	
	public override void AddEventListener()
	{
		base.AddEventListener();
		
		UIUtility.BindClickEvent(Button_Close, OnClick);
		UIUtility.BindClickEvent(alb, OnClick);
	}
	
	public override void RemoveEventListener()
	{
		base.RemoveEventListener();
		
		UIUtility.RemoveClickEvent(Button_Close);
		UIUtility.RemoveClickEvent(alb);
	}
	
	public override void Refresh() 
	{
		base.Refresh();
		setPanelDepth();
		
		UIUtility.Safe_NGUI(ref Label_Title, StrUtil.GetText("奖励预览"));
	}
	
	/// <summary>
	/// Entries are separated by ':' and each is split on '#' into a type and a payload, so
	/// "1#A:2#B" with num 2 passes "B" on. If several entries match, the last one wins. Entries
	/// without '#' are skipped, but their type part is still parsed as an int.
	/// </summary>
	public void RefreshContent(int num)
	{
		TSelfNumberSetting tsn = TSelfNumberSettingMgr.Instance.GetItem(2, TaskModel.Instance.BoxLadder);
		string[] arr = tsn.consume.Split(':');
		for(int i = 0; i < arr.Length; i++)
		{
			string[] someArr = arr[i].Split('#');
			int type = int.Parse(someArr[0]);
			if (someArr.Length > 1 && type == num)
			{
				itemDataList = GameConst.getTypeAndMaxValueByData(someArr[1]);
			}
		}
		itemGroup.DefaultRefresh<TypeAndValue>(itemDataList);
	}
	
	/// <summary>
	/// The item panel sits one depth above the panel so the reward grid draws over the panel's own
	/// widgets.
	/// </summary>
	private void setPanelDepth()
	{
		this.panel.depth 		= 22;
		this.itemPanel.depth 	= 23;
	}
		
	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		
		if(obj.Equals(Button_Close) || obj.Equals(alb))
		{
			CloseUI();
		}
	}
}
