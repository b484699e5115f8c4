/*
 * Renders one daily task row in the looping list of the first task page, from a TaskInfo that
 * pairs server state (Info) with its table row (TTask). Refresh fills the title, description,
 * progress and the two reward icons. It then picks which of the goto, reward, done or close
 * buttons to show: status decides for most tasks, and the current hour decides for condition 14
 * tasks. Update reworks the countdown every tenth call and repositions the time table when the
 * text length changes. Once the hour differs from the one captured at Refresh, Update asks
 * NewTaskView to rebuild page one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskPageOneItem : LoopItemBase
{
	private GameObject timeObj;

	private UILabel Label_leftTime;

	/// <summary>
	/// Indexed so that status 0 shows goto, 1 shows reward and 2 shows done. refreshState shows the
	/// button whose index equals the status.
	/// </summary>
	private List<GameObject> btnStateList;

	private GameObject btn_reward;

	private GameObject btn_goto;

	private GameObject btn_done;

	private GameObject btn_close;

	private List<UISprite> item_icon;

	private List<UILabel> Label_item;

	private UISlider slider;

	private UILabel Label_slider;

	private UILabel Label_title;

	private UILabel Label_desc;

	private UILabel Label_goto;

	private UITable table;

	private UILabel lb_get;

	private UILabel lb_close;

	private UILabel lb_done;

	private DailyTaskInfo info;

	private TDailyTask tDailyTask;

	private TaskInfo taskInfo;

	private int startTime;

	/// <summary>
	/// Taken from conditionPar2, falling back to 24 when it is 0. Update counts the non-window
	/// countdown down to this hour.
	/// </summary>
	private int endTime;

	/// <summary>
	/// Hour of day captured at Refresh. Update compares the current hour against it to detect a
	/// rollover.
	/// </summary>
	private int CurNowHour;

	/// <summary>
	/// Call counter that limits Update's countdown work to every tenth call.
	/// </summary>
	private int timeFlag;

	/// <summary>
	/// Length of the last countdown text. A change triggers a table reposition so the layout
	/// follows the label width.
	/// </summary>
	private int length;

	public TaskPageOneItem()
	{
	}

	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		this.Label_leftTime = UIUtility.GetComponent<UILabel>(this.Trans, "Label_leftTime");
		this.Label_title = UIUtility.GetComponent<UILabel>(this.Trans, "Label_title");
		this.Label_desc = UIUtility.GetComponent<UILabel>(this.Trans, "Label_desc");
		this.Label_goto = UIUtility.GetComponent<UILabel>(this.Trans, "Label_goto");
		this.slider = UIUtility.GetComponent<UISlider>(this.Trans, "slider");
		this.Label_slider = UIUtility.GetComponent<UILabel>(this.Trans, "Label_slider");
		this.table = UIUtility.GetComponent<UITable>(this.Trans, "time");
		this.btn_reward = UIUtility.Control("btn_reward", this.m_gameobj);
		this.btn_goto = UIUtility.Control("btn_goto", this.m_gameobj);
		this.btn_done = UIUtility.Control("btn_done", this.m_gameobj);
		this.btn_close = UIUtility.Control("btn_close", this.m_gameobj);
		this.timeObj = UIUtility.Control("time", this.m_gameobj);
		this.lb_get = UIUtility.GetComponent<UILabel>(this.btn_reward.transform, "Label_reward");
		this.lb_close = UIUtility.GetComponent<UILabel>(this.btn_close.transform, "Label_reward");
		this.lb_done = UIUtility.GetComponent<UILabel>(this.btn_done.transform, "Label_done");
		this.btnStateList = new List<GameObject>
		{
			this.btn_goto,
			this.btn_reward,
			this.btn_done
		};
		this.item_icon = new List<UISprite>
		{
			UIUtility.GetComponent<UISprite>(this.Trans, "item1_icon"),
			UIUtility.GetComponent<UISprite>(this.Trans, "item2_icon")
		};
		this.Label_item = new List<UILabel>
		{
			UIUtility.GetComponent<UILabel>(this.Trans, "Label_item1"),
			UIUtility.GetComponent<UILabel>(this.Trans, "Label_item2")
		};
		this.timeObj.SetActive(false);
		UIUtility.BindClickEvent(this.btn_reward, new UIEventListener.VoidDelegate(this.OnClick), true);
		UIUtility.BindClickEvent(this.btn_goto, new UIEventListener.VoidDelegate(this.OnClick), true);
		// Only the reward and goto buttons take clicks; the row itself has its handler removed.
		UIUtility.RemoveClickEvent(this.m_gameobj);
	}

	public override void Refresh<T>(T data)
	{
		base.Refresh<T>(data);
		this.taskInfo = (data as TaskInfo);
		this.info = this.taskInfo.Info;
		this.tDailyTask = this.taskInfo.TTask;
		this.showContent();
		this.setRewardIcon();
		this.CurNowHour = TimeUtility.GetTodayDateTime().Hour;
		// Condition 14 tasks ignore status when choosing buttons and use the hour windows in
		// refrshState instead.
		if (this.tDailyTask.condition != 14)
		{
			this.refreshState((int)this.info.status);
		}
		else
		{
			this.refrshState(TimeUtility.GetTodayDateTime().Hour);
		}
		this.table.Reposition();
		// The time row is hidden for tasks with status 2.
		this.timeObj.SetActive(this.info.status != 2);
		this.RefreshLabel();
	}

	private void showContent()
	{
		this.startTime = (int)this.tDailyTask.conditionPar1;
		// Example: conditionPar2 0 gives endTime 24, so the countdown runs to the end of the day.
		this.endTime = ((this.tDailyTask.conditionPar2 == 0) ? 24 : this.tDailyTask.conditionPar2);
		UIUtility.Safe_NGUI<UILabel>(ref this.Label_title, StrUtil.GetText(this.tDailyTask.name));
		UIUtility.Safe_NGUI<UILabel>(ref this.Label_desc, StrUtil.GetText(this.tDailyTask.desc));
		this.slider.value = (float)this.info.param1 * 1f / (float)this.tDailyTask.parameter1;
		// The text clamps the shown count to parameter1: param1 12 with parameter1 10 reads 10/10.
		int num = (this.info.param1 >= this.tDailyTask.parameter1) ? this.tDailyTask.parameter1 : this.info.param1;
		string text = string.Format("{0}/{1}", num, this.tDailyTask.parameter1);
		UIUtility.Safe_NGUI<UILabel>(ref this.Label_slider, text);
		// Condition 14 tasks hide the progress slider.
		this.slider.gameObject.SetActive(this.tDailyTask.condition != 14);
		// Condition 8 tasks caption the goto button with the share text instead of the goto text.
		UIUtility.Safe_NGUI<UILabel>(ref this.Label_goto, (this.tDailyTask.condition != 8) ? StrUtil.GetText("前往") : StrUtil.GetText("分享"));
	}

	public void setRewardIcon()
	{
		UISprite uISprite = this.item_icon[0];
		UILabel uILabel = this.Label_item[0];
		UIUtility.Safe_NGUI<UILabel>(ref uILabel, "+" + this.tDailyTask.active);
		UIUtility.Safe_NGUI<UISprite>(ref uISprite, GameConst.Currency.Liveness);
		UIUtility.Snap_Sprite(uISprite, 0.7f, false);
		// accountAward is split on ':' and indexed by BoxLadder - 1. That entry is split on '#',
		// and its second part is parsed for the second reward icon. Example: with BoxLadder 2, the
		// second ':' field is used.
		string[] array = this.tDailyTask.accountAward.Split(new char[]
		{
			':'
		});
		// When BoxLadder is 0 or less, the second icon and label are left untouched.
		if (Singleton<TaskModel>.Instance.BoxLadder > 0)
		{
			string[] array2 = array[Singleton<TaskModel>.Instance.BoxLadder - 1].Split(new char[]
			{
				'#'
			});
			if (array2.Length > 1)
			{
				List<TypeAndValue> typeAndMaxValueByData = GameConst.getTypeAndMaxValueByData(array2[1]);
				// Only the first type/value pair is shown, displaying its maxValue.
				TypeAndValue typeAndValue = typeAndMaxValueByData[0];
				UISprite uISprite2 = this.item_icon[1];
				UILabel uILabel2 = this.Label_item[1];
				string text = string.Format("+{0}", typeAndValue.maxValue);
				UIUtility.Safe_NGUI<UILabel>(ref uILabel2, text);
				UIUtility.Safe_NGUI<UISprite>(ref uISprite2, GameConst.Currency.getIconNameByType(typeAndValue.type, 0));
				UIUtility.Snap_Sprite(uISprite2, 0.7f, false);
			}
		}
	}

	private void refreshState(int state)
	{
		// btn_close is used only by the hour-window mode, so the status-based mode hides it.
		if (this.btn_close != null && this.btn_close.activeSelf)
		{
			this.btn_close.SetActive(false);
		}
		for (int i = 0; i < this.btnStateList.Count; i++)
		{
			this.btnStateList[i].SetActive(state == i && this.canShowGoToBtn());
		}
	}

	private bool canShowGoToBtn()
	{
		// Status 0 tasks with condition 1, 3 or 6 allow no button, so refreshState hides all
		// three. Every other case allows the status button.
		return this.info.status != 0 || (this.tDailyTask.condition != 1 && this.tDailyTask.condition != 3 && this.tDailyTask.condition != 6);
	}

	private void getRewardClick()
	{
		// On success, shows TaskModel.rewardList in the reward panel. If NewTaskView is open, its
		// current page is rebuilt so this row shows its new status.
		Singleton<TaskModel>.Instance.GetTaskReward((int)this.tDailyTask.id, delegate
		{
			Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, Singleton<TaskModel>.Instance.rewardList, 0f, null);
			if (NewTaskView.Instance.IsOpen)
			{
				NewTaskView.Instance.RefreshCurOpenPage();
			}
		});
	}

	private void GotoBtnClick()
	{
		Singleton<TaskModel>.Instance.ToTaskTarget((int)this.tDailyTask.condition);
	}

	public override void Update()
	{
		base.Update();
		this.timeFlag++;
		if (this.timeFlag % 10 != 0)
		{
			return;
		}
		if (this.Label_leftTime != null)
		{
			// The counter is reset only when the label exists. Without the label, the check keeps
			// firing each tenth call without doing work.
			this.timeFlag = 0;
			int num = 0;
			int hour = TimeUtility.GetTodayDateTime().Hour;
			if (this.tDailyTask.condition == 14)
			{
				num = this.refrshState(hour);
			}
			else
			{
				// Counts down to endTime today. The string length feeds the reposition check
				// below.
				string text = TimeUtility.TimeToDHMS(TimeUtility.TodayLeftTime(this.endTime), false);
				UIUtility.Safe_NGUI<UILabel>(ref this.Label_leftTime, text);
				if (!this.timeObj.activeSelf)
				{
					this.timeObj.SetActive(this.info.status != 2);
				}
				num = text.Length;
			}
			if (this.length != num || num == 0)
			{
				this.length = num;
				this.table.Reposition();
			}
			// Rebuilding page one refilters the hour-window tasks, and the new Refresh calls
			// recapture the hour.
			if (this.CurNowHour != hour)
			{
				NewTaskView.Instance.RefreshPage1(null);
			}
		}
	}

	/// <summary>
	/// Hour-window mode for condition 14 tasks. Within [conditionPar1, conditionPar2), btn_close
	/// shows and the countdown runs to conditionPar2. Within [parameter1, parameter2), reward or
	/// done shows according to status, and the countdown runs to parameter2. Example: windows 10–12
	/// and 12–14 at hour 13 show reward (or done) and count to 14. The method returns the countdown
	/// text length.
	/// </summary>
	private int refrshState(int now)
	{
		int num = 0;
		bool flag = now >= this.tDailyTask.conditionPar1 && now < this.tDailyTask.conditionPar2;
		bool flag2 = now >= this.tDailyTask.parameter1 && now < this.tDailyTask.parameter2;
		if (flag)
		{
			num = this.tDailyTask.conditionPar2;
		}
		else if (flag2)
		{
			num = this.tDailyTask.parameter2;
		}
		string text = TimeUtility.TimeToDHMS(TimeUtility.TodayLeftTime(num), false);
		UIUtility.Safe_NGUI<UILabel>(ref this.Label_leftTime, text);
		if (!this.timeObj.activeSelf)
		{
			this.timeObj.SetActive(this.info.status != 2);
		}
		this.btn_close.SetActive(flag);
		this.btn_reward.SetActive(flag2 && this.info.status != 2);
		this.btn_done.SetActive(flag2 && this.info.status == 2);
		this.btn_goto.SetActive(false);
		return text.Length;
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
			this.getRewardClick();
		}
		else if (obj.Equals(this.btn_goto))
		{
			this.GotoBtnClick();
		}
	}

	public override void CloseUI()
	{
		base.CloseUI();
		// Hides the time row and every state button on close, so a recycled row starts without
		// stale buttons.
		this.timeObj.SetActive(false);
		if (this.btn_close != null && this.btn_close.activeSelf)
		{
			this.btn_close.SetActive(false);
		}
		if (this.btn_done != null && this.btn_done.activeSelf)
		{
			this.btn_done.SetActive(false);
		}
		if (this.btn_goto != null && this.btn_goto.activeSelf)
		{
			this.btn_goto.SetActive(false);
		}
		if (this.btn_reward != null && this.btn_reward.activeSelf)
		{
			this.btn_reward.SetActive(false);
		}
	}

	public override void RefreshLabel()
	{
		base.RefreshLabel();
		UIUtility.Safe_NGUI<UILabel>(ref this.lb_get, StrUtil.GetText("领取"));
		UIUtility.Safe_NGUI<UILabel>(ref this.lb_close, StrUtil.GetText("未开启"));
		UIUtility.Safe_NGUI<UILabel>(ref this.lb_done, StrUtil.GetText("已领取"));
	}
}
