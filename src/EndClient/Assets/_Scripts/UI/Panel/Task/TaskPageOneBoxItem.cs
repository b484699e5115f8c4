/*
 * Shows one reward box on the first task page. Its data is a TSelfNumberSetting: count identifies
 * the box, and consume is parsed to an int for TaskModel.CanGetBoxReward. Refresh asks TaskModel
 * whether the box is already opened (its count is in livenessBoxs) and whether it can be claimed
 * now. It then sets the sprite, glow effect, label, position and collider to match. A click claims
 * the box when it is claimable, alerts when it is already opened, and otherwise opens
 * NewTaskRewardView for this box's count.
 */
using System;
using UnityEngine;

public class TaskPageOneBoxItem : AItemBase
{
	private UILabel label_box1;

	private UISprite sprite_box1;

	private TSelfNumberSetting tSeting;

	private GameObject ActivcEffect;

	/// <summary>
	/// True when TaskModel reports the box as claimable. showReward checks this before isOpen.
	/// </summary>
	private bool isCanGet;

	/// <summary>
	/// True once the box's count appears in TaskModel.livenessBoxs. An opened box shows the open
	/// sprite, hides its label and turns its collider off.
	/// </summary>
	private bool isOpen;

	public TaskPageOneBoxItem()
	{
	}

	public override void setObj(GameObject obj)
	{
		base.setObj(obj);
		this.label_box1 = UIUtility.GetComponent<UILabel>(this.Trans, "label_box1");
		this.sprite_box1 = UIUtility.GetComponent<UISprite>(this.Trans, "sprite_box1");
		this.ActivcEffect = UIUtility.Control("ActivcEffect", this.m_gameobj);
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
		this.tSeting = (data as TSelfNumberSetting);
		UIUtility.Safe_NGUI<UILabel>(ref this.label_box1, Singleton<TaskModel>.Instance.BoxLadder);
		this.isOpen = (Singleton<TaskModel>.Instance.livenessBoxs.FindIndex((int t) => t == this.tSeting.count) >= 0);
		string spriteName = (!this.isOpen) ? "task_box_close" : "task_box_open";
		UIUtility.Safe_NGUI<UISprite>(ref this.sprite_box1, spriteName);
		UIUtility.Snap_Sprite(this.sprite_box1, 1f, false);
		this.label_box1.gameObject.SetActive(!this.isOpen);
		// int.Parse throws unless consume holds a plain integer string.
		int num = int.Parse(this.tSeting.consume);
		this.isCanGet = Singleton<TaskModel>.Instance.CanGetBoxReward(this.tSeting.count, num);
		this.ActivcEffect.SetActive(this.isCanGet);
		this.setItemPosition(this.tSeting.count);
		// With the collider off, an opened box no longer receives clicks.
		this.Trans.GetComponent<BoxCollider>().enabled = !this.isOpen;
	}

	private void showReward()
	{
		if (this.isCanGet)
		{
			// BoxIsCanClick is a latch shared through TaskModel. It is cleared before the request
			// and set again in both the success and failure callbacks, so repeated taps cannot
			// send a second claim while one is pending.
			if (Singleton<TaskModel>.Instance.BoxIsCanClick)
			{
				Singleton<TaskModel>.Instance.BoxIsCanClick = false;
				Singleton<TaskModel>.Instance.sendGetBoxRewardToServer(this.tSeting.count, delegate
				{
					Singleton<TaskModel>.Instance.BoxIsCanClick = true;
					Singleton<UIMgr>.Instance.ShowRewardPanel(RewardFrom.Get, Singleton<TaskModel>.Instance.livenessBoxList, 0f, null);
					// After a successful claim, the same setting is reapplied so the box picks up
					// its new open state from TaskModel.
					if (this.tSeting != null)
					{
						this.Refresh<TSelfNumberSetting>(this.tSeting);
					}
				}, delegate
				{
					Singleton<TaskModel>.Instance.BoxIsCanClick = true;
				});
			}
		}
		else if (this.isOpen)
		{
			DebugManager.AlertMsg("该宝箱已被领取", true);
		}
		else
		{
			Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewTaskRewardView, delegate(APanelBase panel)
			{
				NewTaskRewardView.Instance.RefreshContent(this.tSeting.count);
			}, null, true, false);
		}
	}

	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		if (obj.Equals(this.m_gameobj))
		{
			this.showReward();
		}
	}

	/// <summary>
	/// Boxes 1 to 4 alternate between x -860 and -760 while climbing in y. Any other count leaves
	/// the position unchanged.
	/// </summary>
	private void setItemPosition(int idx)
	{
		switch (idx)
		{
			case 1:
				this.Trans.localPosition = new Vector3(-860f, -450f, 0f);
				break;
			case 2:
				this.Trans.localPosition = new Vector3(-760f, -280f, 0f);
				break;
			case 3:
				this.Trans.localPosition = new Vector3(-860f, -110f, 0f);
				break;
			case 4:
				this.Trans.localPosition = new Vector3(-760f, 62f, 0f);
				break;
		}
	}
}
