/*
 * One row of the task list. Init takes a task ID, a finish count and a claimed flag, and looks the
 * task up in ConfigDataTask.id_taskDic. It then fills the title, progress, active-point reward and
 * one resource reward. RefreshTaskBtn sets the button from the progress and the claimed flag.
 * Separately, FixedUpdate rewrites the label that counts down to the end of the local day.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public class TaskBar : MonoBehaviour 
{
	public TaskView parentView;

	public UILabel titleLabel;
	public UILabel briefLabel;
	public UIProgressBar progressBar;
	public UILabel progressLabel;
	//金收益
	public UISprite award1Sprite;
	public UILabel award1Label;
	//钻收益
	public UISprite award2Sprite;
	public UILabel award2Label;
	//任务按钮
	public UILabel leftTimeLabel;
	public GameObject taskBtn;
	public UILabel taskBtnLabel;

	//任务ID
	public int id ;
	//完成次数
	public int taskFinishNum;
	public int haveGetAward;
	//进度比例
	public float CompletionPercent = 0;

	//奖励数值
	public int addGold;
	public int addStone;
	public int addDiamond= 0;
	public int addActive;

	// Use this for initialization
	void Awake() 
	{

	}
	
	// Use this for initialization
	void Start () 
	{

	}

	// Update is called once per frame
	void Update () 
	{
   
	}

	//刷新当天剩余时间
	void FixedUpdate()
	{
		//计算当天剩余时间
		DateTime Current = DateTime.Parse(DateTime.Now.ToShortDateString() + " 23:59:59");
		// Remaining time to 23:59:59 today is shown in hours, in minutes once at most 3600 seconds
		// remain, and in seconds once at most 60 remain. At 23:30:00 that is 1799 seconds, shown
		// as 29 minutes. The bracketed codes are NGUI color markup.
		DateTime Now = DateTime.Now;
		TimeSpan Time;
		Time = new TimeSpan();
		Time = Current - Now;
		string endTime = Time.Hours + "[-]小时";

		int h2s = (int)Time.TotalSeconds;
		if(h2s <= 3600)
		{
			endTime = Time.Minutes + "[-]分钟";
		}
		if(h2s <= 60)
		{
			endTime = Time.Seconds + "[-]秒";
		}
		leftTimeLabel.text = "剩余[FFFF00FF]" + endTime;
	}
	
	/// <summary>
	/// 初始化界面
	/// </summary>
	/// <param name="data">数据源</param>
	/// 任务ID|完成情况|是否领取
	public void Init(List<int> data, TaskView _parentView)
	{
		parentView = _parentView;

		id = data[0];
		taskFinishNum = data[1];
		haveGetAward = data[2];

		//从字典中获取数据
		titleLabel.text = ConfigDataTask.id_taskDic[id].name;
		briefLabel.text = ConfigDataTask.id_taskDic[id].Brief;

		//更新进度条
		CompletionPercent = (float)taskFinishNum / ConfigDataTask.id_taskDic[id].Completion_limit;
		if (CompletionPercent > 1)
		{
			CompletionPercent = 1;
			taskFinishNum = ConfigDataTask.id_taskDic[id].Completion_limit;
		}
		progressBar.value = CompletionPercent;

		//进度标题
		progressLabel.text = taskFinishNum + "/" + ConfigDataTask.id_taskDic[id].Completion_limit;

		//活跃奖励
		addActive = ConfigDataTask.id_taskDic[id].Active;
		award1Label.text = "+" + addActive;

		string awardText = string.Empty;
		string awardIcon = string.Empty;
		// Gold, stone and diamond are checked in that order, and each one present overwrites the
		// text and icon. The second reward therefore shows the last of the three that is present,
		// while every add field keeps its own value.
		if (ConfigDataTask.id_taskDic[id].Gold_max != null)
		{
			addGold = TaskDataManager.instance.GetMaxGold(id);
			awardText = addGold.ToString();
			awardIcon = "common_coin_icon";
        }
		else
		{
			addGold = 0;
		}

		if (ConfigDataTask.id_taskDic[id].Stone_max != null)
		{
			addStone = TaskDataManager.instance.GetMaxStone(id);
			awardText = addStone.ToString();
			awardIcon = "common_key_icon";
		}
		else
		{
			addStone = 0;
		}

		if (ConfigDataTask.id_taskDic[id].Diamond_max != null)
		{
			addDiamond = TaskDataManager.instance.GetMaxDiamond(id);
			awardText = addDiamond.ToString();
			awardIcon = "common_diamond_icon";
		}
		else
		{
			addDiamond = 0;
		}
		award2Label.text = "+" + awardText;
		award2Sprite.spriteName = awardIcon;

		//任务按钮
		RefreshTaskBtn();
	}

	//刷新任务按钮
	public void RefreshTaskBtn()
	{
		TransformUtilty.SetActive(taskBtnLabel.transform.parent, true);
		//未领取
		if(haveGetAward == 0)
		{
			// Unclaimed tasks read "领取" when complete and "Go !" otherwise. The exception is IDs
			// 10001 and 10003, whose label parent is hidden until the task is complete.
			taskBtn.GetComponent<UIButton>().isEnabled = true;
			if (CompletionPercent >= 1.0f )
			{
				taskBtnLabel.text = "领取";
			}
			else if (id != 10001 && id != 10003)
			{
				taskBtnLabel.text = "Go !";
			}
            else
            {
                TransformUtilty.SetActive(taskBtnLabel.transform.parent, false);
            }

		}
		//已领取
		else
		{
			// Claimed tasks keep their button disabled.
			taskBtn.GetComponent<UIButton>().isEnabled = false;
			taskBtnLabel.text = "已领取";
		}
	}
}
