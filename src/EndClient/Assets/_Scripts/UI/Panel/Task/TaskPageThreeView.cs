/*
 * Holds the third task page. setObj builds a grid group of TaskPageThreeItem over the grid child.
 * Adding or removing the page's listeners is forwarded to that group, so setObj must run before
 * either call.
 */
using System;
using UnityEngine;

public class TaskPageThreeView : AItemBase
{
	private UIScrollView scrollView;

	private UIGridGroup<TaskPageThreeItem> itemGroup;

	public TaskPageThreeView()
	{
	}

	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		this.itemGroup = new UIGridGroup<TaskPageThreeItem>();
		this.itemGroup.setObj(UIUtility.Control("grid", this.m_gameobj));
	}

	public override void AddEventListener()
	{
		base.AddEventListener();
		this.itemGroup.AddEventListener();
	}

	public override void RemoveEventListener()
	{
		base.RemoveEventListener();
		this.itemGroup.RemoveEventListener();
	}

	public void RefreshContent(Action callback = null)
	{
	}

	public override void Refresh()
	{
		base.Refresh();
		Debug.Log("打开了第三个页面");
	}
}
