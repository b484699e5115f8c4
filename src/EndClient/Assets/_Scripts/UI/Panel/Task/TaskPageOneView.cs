/*
 * Builds the first task page: a looping list of daily task rows, a column of reward boxes and a
 * liveness progress bar. RefreshContent(Action) is the entry point. It re-enables box claiming,
 * loads the box settings of type TaskPageOneBoxItem and copies TaskModel.dailyTaskList. It then
 * removes condition 14 tasks that are outside their hours and refreshes both groups and the
 * header. Update and CloseUI are forwarded to the child groups so the rows can run their
 * countdowns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskPageOneView : AItemBase
{
	private UILabel Label_ladder;

	private UILabel Label_fire;

	private UISlider slider;

	private UILoopGroup<TaskPageOneItem, TaskInfo> itemGroup;

	private List<TaskInfo> itemDataList;

	private UIGroup<TaskPageOneBoxItem> boxItemGroup;

	private List<TSelfNumberSetting> boxItemDataList;

	private UIScrollView scrollView;

	private UILabel lb_tips;

	public TaskPageOneView()
	{
	}

	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		this.Label_ladder = UIUtility.GetComponent<UILabel>(this.Trans, "Label_ladder");
		this.Label_fire = UIUtility.GetComponent<UILabel>(this.Trans, "Label_fire");
		this.slider = UIUtility.GetComponent<UISlider>(this.Trans, "box_slider");
		this.scrollView = UIUtility.GetComponent<UIScrollView>(this.Trans, "GoodsPanel");
		this.itemGroup = new UILoopGroup<TaskPageOneItem, TaskInfo>();
		this.itemGroup.setObj(UIUtility.Control("grid", this.m_gameobj));
		this.boxItemGroup = new UIGroup<TaskPageOneBoxItem>();
		this.boxItemGroup.setObj(UIUtility.Control("list_box", this.m_gameobj));
		this.lb_tips = UIUtility.GetComponent<UILabel>(this.Trans, "40 (1)");
		this.itemDataList = new List<TaskInfo>();
	}

	public override void AddEventListener()
	{
		base.AddEventListener();
		this.itemGroup.AddEventListener();
		this.boxItemGroup.AddEventListener();
	}

	public override void RemoveEventListener()
	{
		base.RemoveEventListener();
		this.itemGroup.RemoveEventListener();
		this.boxItemGroup.RemoveEventListener();
	}

	public void RefreshContent(Action callback = null)
	{
		// Resets TaskModel's box claim latch each time the page is rebuilt.
		Singleton<TaskModel>.Instance.BoxIsCanClick = true;
		this.boxItemDataList = Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList((int)ESelfNumberSettingType.TaskPageOneBoxItem);
		this.boxItemGroup.DefaultRefresh<TSelfNumberSetting>(this.boxItemDataList, 0);
		UIUtility.Safe_NGUI<UILabel>(ref this.lb_tips, StrUtil.GetText("大奖"));
		// itemDataList is a local copy, so refreshNowTask can remove entries without changing
		// TaskModel.dailyTaskList.
		this.itemDataList.Clear();
		this.itemDataList.AddRange(Singleton<TaskModel>.Instance.dailyTaskList);
		this.refreshNowTask();
		this.itemGroup.DefaultRefresh<TaskInfo>(this.itemDataList, true);
		this.scrollView.ResetPosition();
		// Calls the private parameterless overload to update the ladder text, the liveness value
		// and the slider.
		this.RefreshContent();
		Debug.Log("打开了第一个页面");
		if (callback != null)
		{
			callback();
			callback = null;
		}
	}

	/// <summary>
	/// A condition 14 task is dropped when the hour is before conditionPar1 or at or after
	/// parameter2, and its Task red dot is removed too. Example: conditionPar1 10 and parameter2 14
	/// keep the task for hours 10 to 13. Ids are collected first and removed afterwards, because
	/// removing inside the foreach would break the enumeration.
	/// </summary>
	private void refreshNowTask()
	{
		int hour = TimeUtility.GetTodayDateTime().Hour;
		List<int> temp = new List<int>();
		foreach (TaskInfo taskInfo in this.itemDataList)
		{
			if (taskInfo.TTask.condition == 14 && (hour < (int)taskInfo.TTask.conditionPar1 || hour >= (int)taskInfo.TTask.parameter2))
			{
				temp.Add(taskInfo.Info.taskid);
			}
		}
		for (int i = 0; i < temp.Count; i++)
		{
			// RemoveAll runs the lambda immediately, so each pass matches the current temp[i].
			this.itemDataList.RemoveAll((TaskInfo t) => t.Info.taskid == temp[i]);
			Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Task, temp[i]);
		}
	}

	private void RefreshContent()
	{
		UIUtility.Safe_NGUI<UILabel>(ref this.Label_ladder, StrUtil.GetText("{0}阶竞技场宝箱", new object[]
		{
			Singleton<TaskModel>.Instance.BoxLadder
		}));
		UIUtility.Safe_NGUI<UILabel>(ref this.Label_fire, Singleton<TaskModel>.Instance.liveness);
		// The setting whose id equals the number of box settings supplies the full-bar value.
		// Example: liveness 60 against a consume of 120 sets the slider to 0.5.
		TSelfNumberSetting item = Singleton<TSelfNumberSettingMgr>.Instance.GetItem((int)ESelfNumberSettingType.TaskPageOneBoxItem, this.boxItemDataList.Count);
		int num = int.Parse(item.consume);
		this.slider.value = (float)Singleton<TaskModel>.Instance.liveness * 1f / (float)num;
	}

	public override void Update()
	{
		base.Update();
		if (this.itemGroup != null)
		{
			this.itemGroup.Update();
		}
		if (this.boxItemGroup != null)
		{
			this.boxItemGroup.Update();
		}
	}

	public override void CloseUI()
	{
		base.CloseUI();
		if (this.itemGroup != null)
		{
			this.itemGroup.CloseUI();
		}
	}
}
