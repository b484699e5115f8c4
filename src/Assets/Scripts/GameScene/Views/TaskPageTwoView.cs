/*
 * Shows the achievement task list in a looping grid. RefreshContent reloads the list from
 * TaskModel, resets the scroll position and runs an optional callback once. Update must forward to
 * the group every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class TaskPageTwoView : AItemBase
{
	UILoopGroup<TaskPageTwoItem, DailyTaskInfo> itemGroup;
	
	List<DailyTaskInfo> itemData = null;
	
	public TaskPageTwoView()
	{
	}
	
	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		itemGroup = new UILoopGroup<TaskPageTwoItem, DailyTaskInfo>();
		itemGroup.setObj(UIUtility.Control("grid", this.m_gameobj));
	}
	
	public void RefreshContent(Action callback = null)
	{
		itemData = Singleton<TaskModel>.Instance.GetAchieveTaskList();
		itemGroup.DefaultRefresh(itemData);
		itemGroup.Loop.ResetPosition();
		
		if(callback != null)
		{	
			callback();
			callback = null;
		}
	}
	
	public override void Update ()
	{
		base.Update ();
		if(itemGroup != null)
		{
			itemGroup.Update();
		}
	}
}
