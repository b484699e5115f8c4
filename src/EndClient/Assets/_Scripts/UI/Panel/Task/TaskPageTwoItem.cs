/*
 * Renders one achievement task row from a DailyTaskInfo, looking up its TAchiTask definition by
 * taskid. Refresh sets the title, description and clamped progress, and picks the reward, done or
 * goto button from status. It also fills a name-sorted grid of TaskRewardItem icons parsed from
 * accountAward. Reward clicks go to NetMsgControl and clear the row's AchieveTask red dot on
 * success. Goto clicks route through TaskModel.ToTaskTarget by condition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskPageTwoItem : LoopItemBase
{
	private UILabel Label_leftTime;

	private GameObject btn_reward;

	private GameObject btn_goto;

	private GameObject btn_done;

	private UITable table;

	private UIGrid grid;

	private UISlider slider;

	private UILabel Label_slider;

	private UILabel Label_title;

	private UILabel Label_desc;

	private UILabel lb_get;

	private UILabel lb_goto;

	private UILabel lb_done;

	private UIGridGroup<TaskRewardItem> itemGroup;

	private TAchiTask Tinfo;

	private DailyTaskInfo info;

	public TaskPageTwoItem()
	{
	}

	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		this.Label_leftTime = UIUtility.GetComponent<UILabel>(this.Trans, "Label_leftTime");
		this.table = UIUtility.GetComponent<UITable>(this.Trans, "time");
		this.grid = UIUtility.GetComponent<UIGrid>(this.Trans, "grid");
		this.slider = UIUtility.GetComponent<UISlider>(this.Trans, "slider");
		this.Label_slider = UIUtility.GetComponent<UILabel>(this.Trans, "Label_slider");
		this.Label_title = UIUtility.GetComponent<UILabel>(this.Trans, "Label_title");
		this.Label_desc = UIUtility.GetComponent<UILabel>(this.Trans, "Label_desc");
		this.itemGroup = new UIGridGroup<TaskRewardItem>();
		// Reward icons are ordered by ascending transform name through SortUtility.SortByNameUp.
		this.itemGroup.setObj(this.grid.gameObject, new Comparison<Transform>(SortUtility.SortByNameUp));
		this.btn_done = UIUtility.Control("btn_done", this.m_gameobj);
		// BindClickEvent here also returns the child it found, so the button reference and its
		// handler are set in one call.
		this.btn_reward = UIUtility.BindClickEvent(this.Trans, "btn_reward", new UIEventListener.VoidDelegate(this.OnClick), true);
		this.btn_goto = UIUtility.BindClickEvent(this.Trans, "btn_goto", new UIEventListener.VoidDelegate(this.OnClick), true);
		// Only the buttons take clicks; the row itself has its handler removed.
		UIUtility.RemoveClickEvent(this.m_gameobj);
		this.lb_get = UIUtility.GetComponent<UILabel>(this.btn_reward.transform, "Label_reward");
		this.lb_goto = UIUtility.GetComponent<UILabel>(this.btn_goto.transform, "Label_goto");
		this.lb_done = UIUtility.GetComponent<UILabel>(this.btn_done.transform, "Label_done");
	}

	public override void Refresh<T>(T data)
	{
		base.Refresh<T>(data);
		this.info = (data as DailyTaskInfo);
		this.Tinfo = Singleton<TAchiTaskManager>.Instance.GetItem(this.info.taskid, true);
		UIUtility.Safe_NGUI<UILabel>(ref this.Label_title, StrUtil.GetText(this.Tinfo.name));
		UIUtility.Safe_NGUI<UILabel>(ref this.Label_desc, StrUtil.GetText(this.Tinfo.desc));
		// Status 0, 1 and 2 map to the goto, reward and done buttons.
		this.UpdateState((int)this.info.status);
		this.slider.value = (float)this.info.param1 * 1f / (float)this.Tinfo.parameter1;
		// Progress text clamps the count to parameter1: param1 7 with parameter1 5 reads 5/5.
		int num = (this.info.param1 >= this.Tinfo.parameter1) ? this.Tinfo.parameter1 : this.info.param1;
		string text = string.Format("{0}/{1}", num, this.Tinfo.parameter1);
		UIUtility.Safe_NGUI<UILabel>(ref this.Label_slider, text);
		List<ShowItemInfo> showItemInfoByStr = GameConst.getShowItemInfoByStr(this.Tinfo.accountAward);
		this.itemGroup.DefaultRefresh<ShowItemInfo>(showItemInfoByStr, 0);
		this.table.Reposition();
		this.RefreshLabel();
	}

	private void UpdateState(int state)
	{
		this.btn_reward.SetActive(state == 1 && this.canShowGoToBtn());
		this.btn_done.SetActive(state == 2 && this.canShowGoToBtn());
		this.btn_goto.SetActive(state == 0 && this.canShowGoToBtn());
		// Achievement rows keep the time table hidden.
		this.table.gameObject.SetActive(false);
	}

	private bool canShowGoToBtn()
	{
		// Status 0 tasks with condition 1, 3 or 6 show no button. Every other case allows the
		// status button.
		return this.info.status != 0 || (this.Tinfo.condition != 1 && this.Tinfo.condition != 3 && this.Tinfo.condition != 6);
	}

	public void OnGetReward()
	{
		// taskid is copied into a local that the callback captures, so the red dot removed on
		// success belongs to the task that was claimed even if the row is refreshed with other
		// data before the reply.
		int taskid = this.info.taskid;
		Singleton<NetMsgControl>.Instance.RequestAchieveTaskReward(taskid, delegate
		{
			Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.AchieveTask, taskid);
		}, null, true);
	}

	public void OnGoToTask()
	{
		Singleton<TaskModel>.Instance.ToTaskTarget((int)this.Tinfo.condition);
	}

	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		if (!this.CanClick())
		{
			return;
		}
		if (obj.Equals(this.btn_reward))
		{
			this.OnGetReward();
		}
		else if (obj.Equals(this.btn_goto))
		{
			this.OnGoToTask();
		}
	}

	public override void RefreshLabel()
	{
		base.RefreshLabel();
		UIUtility.Safe_NGUI<UILabel>(ref this.lb_get, StrUtil.GetText("领取"));
		UIUtility.Safe_NGUI<UILabel>(ref this.lb_goto, StrUtil.GetText("前往"));
		UIUtility.Safe_NGUI<UILabel>(ref this.lb_done, StrUtil.GetText("已领取"));
	}
}
