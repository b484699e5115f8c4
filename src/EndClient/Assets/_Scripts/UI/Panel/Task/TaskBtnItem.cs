/*
 * Drives one tab button of the task panel. Refresh receives a TaskPageType, then sets the
 * localized caption and the red-dot badge for that page. A click is forwarded through callBack
 * only when it would switch NewTaskView to a different page. Selection from the base class is
 * mirrored by toggling the choose and nor children, so after InSelect or NoSelect exactly one of
 * the two is visible.
 */
using System;
using UnityEngine;

public class TaskBtnItem : ASelectItemBase
{
	private UILabel Label_btn;

	private GameObject choose;

	private GameObject nor;

	private GameObject RedPt;

	/// <summary>
	/// Set by the owner and invoked with this button, so the owner can read Page and switch to it.
	/// While it is null, clicks do nothing.
	/// </summary>
	public Action<TaskBtnItem> callBack;

	public TaskPageType Page;

	public TaskBtnItem()
	{
	}

	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		this.Label_btn = UIUtility.GetComponent<UILabel>(this.Trans, "Label_btn");
		this.choose = UIUtility.Control("choose", this.m_gameobj);
		this.nor = UIUtility.Control("nor", this.m_gameobj);
		this.RedPt = UIUtility.Control("RedPt", this.m_gameobj);
		UIUtility.BindClickEvent(this.m_gameobj, new UIEventListener.VoidDelegate(this.OnClick), true);
	}

	public override void Refresh<T>(T data)
	{
		base.Refresh<T>(data);
		// The generic data is boxed to object before the cast, so any data that is not a
		// TaskPageType throws here.
		this.Page = (TaskPageType)((object)data);
		UIUtility.Safe_NGUI<UILabel>(ref this.Label_btn, this.getNameBuyPage(this.Page));
		this.RefreshRedPt();
	}

	private string getNameBuyPage(TaskPageType page)
	{
		switch (page)
		{
		case TaskPageType.page1:
			return StrUtil.GetText("每日任务");
		case TaskPageType.page2:
			return StrUtil.GetText("成就任务");
		case TaskPageType.page3:
			return StrUtil.GetText("活动任务");
		default:
			return string.Empty;
		}
	}

	public void RefreshRedPt()
	{
		if (this.RedPt == null)
		{
			return;
		}
		// Only page1 and page2 have a red-dot source. Every other page hides the badge.
		switch (this.Page)
		{
		case TaskPageType.page1:
			this.RedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.Task, -1L));
			break;
		case TaskPageType.page2:
			this.RedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.AchieveTask, -1L));
			break;
		default:
			this.RedPt.SetActive(false);
			break;
		}
	}

	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		if (!this.CanClick())
		{
			return;
		}
		// Clicks on the content page, or on the page NewTaskView already shows, are ignored, so
		// tapping the active tab does not rebuild it.
		if (obj.Equals(this.m_gameobj) && this.callBack != null && this.Page != TaskPageType.content && this.Page != NewTaskView.Instance.CurShowPage)
		{
			this.callBack(this);
		}
	}

	public override void InSelect()
	{
		base.InSelect();
		this.choose.SetActive(true);
		this.nor.SetActive(false);
	}

	public override void NoSelect()
	{
		base.NoSelect();
		this.choose.SetActive(false);
		this.nor.SetActive(true);
	}
}
