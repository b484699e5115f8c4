// The mail, daily task and achievement part of the stand-in: each player's mailbox, daily tasks (TDailyTask) with their
// liveness boxes (TCommonNumberSetting type 1 = liveness needed, type 2 = each box's items by map level) and achievements
// (TAchiTask). A login counts for the login tasks (pushes 13010 / 18004 for those it finishes); mails sent to a player
// reach the game with the next heartbeat or login (push 14008). Rewards go to the record and to the game (push 13003).
using System;
using System.Collections.Generic;

public partial class GameServer
{
	public class MailTaskRecord
	{
		public List<Email> mails = new List<Email>();
		public List<Email> unsent = new List<Email>();
		public List<DailyTaskInfo> daily = new List<DailyTaskInfo>();
		public List<DailyTaskInfo> achievements = new List<DailyTaskInfo>();
		public int liveness;
		public List<int> boxes = new List<int>();
	}

	public Dictionary<Role, MailTaskRecord> mailTasks = new Dictionary<Role, MailTaskRecord>();

	private long mailIds;

	partial void MailTaskReplies()
	{
		Action<MsgReader, List<MsgWriter>> login = handlers[NetMessageType.CG_Loading_Role], beat = handlers[NetMessageType.CG_Heartbeat];
		handlers[NetMessageType.CG_Loading_Role] = (request, replies) =>
		{
			login(request, replies);
			Progress(TaskType.Login, replies);
			SendMails(replies);
		};
		handlers[NetMessageType.CG_Heartbeat] = (request, replies) =>
		{
			beat(request, replies);
			SendMails(replies);
		};
		handlers[NetMessageType.CG_Get_EmailList] = MailList;
		handlers[NetMessageType.CG_Read_Email] = (request, replies) =>
		{
			Email mail = FindMail(request);
			if (mail != null && mail.status == 0)
			{
				mail.status = 1;
			}
			replies.Add(Reply(NetMessageType.GC_Read_Email, new GC_Read_Email_Msg { feedback = mail == null ? -1 : 0 }.Write));
		};
		handlers[NetMessageType.CG_Receive_Annex] = (request, replies) =>
		{
			Email mail = FindMail(request);
			replies.Add(Reply(NetMessageType.GC_Receive_Annex, new GC_Receive_Annex_Msg { feedback = mail == null || mail.type != 2 ? -1 : 0 }.Write));
			if (mail != null && mail.type == 2)
			{
				TakeAnnex(mail, replies);
			}
		};
		handlers[NetMessageType.CG_Delete_Email] = (request, replies) =>
		{
			Email mail = FindMail(request);
			replies.Add(Reply(NetMessageType.GC_Delete_Email, new GC_Delete_Email_Msg { feedback = mail == null ? -1 : 0 }.Write));
			MailTask().mails.Remove(mail);
		};
		handlers[NetMessageType.CG_Onekey_Read_Email] = (request, replies) =>
		{
			MailTask().mails.FindAll(m => m.type == 2).ForEach(m => TakeAnnex(m, replies));
			replies.Insert(0, Reply(NetMessageType.GC_Onekey_Read_Email, new GC_Onekey_Read_Email_Msg().Write));
		};
		handlers[NetMessageType.CG_Delete_EmailAll] = (request, replies) =>
		{
			MailTaskRecord record = MailTask();
			record.mails.FindAll(m => m.status != 0 && m.type == 2).ForEach(m => TakeAnnex(m, replies));
			record.mails.RemoveAll(m => m.status != 0);
			replies.Insert(0, Reply(NetMessageType.GC_Delete_EmailAll, new GC_Delete_EmailAll_Msg().Write));
		};
		handlers[NetMessageType.CG_DailyTaskShowInfo] = DailyTasks;
		handlers[NetMessageType.CG_DailyTaskLivenessBox] = LivenessBox;
		handlers[NetMessageType.CG_DailyTaskReceiveReward] = DailyTaskReward;
		handlers[NetMessageType.CG_ShareTask] = (request, replies) =>
		{
			replies.Add(Reply(NetMessageType.GC_ShareTask, new GC_ShareTask_Msg().Write));
			Progress(TaskType.Share, replies);
		};
		handlers[NetMessageType.CG_AchieveTask_List] = (request, replies) =>
		{
			GC_AchieveTask_List_Msg msg = new GC_AchieveTask_List_Msg();
			msg.maplv = current.role.lv;
			msg.taskList = MailTask().achievements;
			replies.Add(Reply(NetMessageType.GC_AchieveTask_List, msg.Write));
		};
		handlers[NetMessageType.CG_AchieveTask_Reward] = AchievementReward;
	}

	// The player's record; a new one holds every task of the tables and the welcome mail (TEmail 1) with its gift
	public MailTaskRecord MailTask(Role role)
	{
		MailTaskRecord record;
		if (!mailTasks.TryGetValue(role, out record))
		{
			record = mailTasks[role] = new MailTaskRecord();
			foreach (TDailyTask task in TDailyTaskManager.Instance.GetAllItem())
			{
				record.daily.Add(new DailyTaskInfo { taskid = task.id });
			}
			foreach (TAchiTask task in TAchiTaskManager.Instance.GetAllItem())
			{
				record.achievements.Add(new DailyTaskInfo { taskid = task.id });
			}
			Email welcome = NewMail(2, "", "", "1_0_500|3_0_20");
			welcome.modeid = 1;
			welcome.paramsList.Add(role.name);
			record.unsent.Add(welcome);
		}
		return record;
	}

	private MailTaskRecord MailTask()
	{
		return MailTask(current.role);
	}

	// A mail (type 1 plain, 2 with annex "type_id_count|...") valid for a week
	public Email NewMail(int type, string title, string content, string annex)
	{
		long now = Now();
		return new Email { id = ++mailIds, type = type, title = title, content = content, accessory = annex, createtime = now, expiretime = now + 7 * 86400000L };
	}

	// A mail of a TEmail template (its parameters in order), with an annex or none, to a player's next heartbeat or login
	public void SendMail(Role role, int mode, string annex, params string[] args)
	{
		Email mail = NewMail(annex == "" ? 1 : 2, "", "", annex);
		mail.modeid = mode;
		mail.paramsList.AddRange(args);
		MailTask(role).unsent.Add(mail);
	}

	private void SendMails(List<MsgWriter> replies)
	{
		if (current?.role == null)
		{
			return;
		}
		MailTaskRecord record = MailTask();
		foreach (Email mail in record.unsent)
		{
			record.mails.Add(mail);
			replies.Add(Reply(NetMessageType.GC_EmailInfoPush, new GC_EmailInfoPush_Msg { emailInfo = mail }.Write));
		}
		record.unsent.Clear();
	}

	private void MailList(MsgReader request, List<MsgWriter> replies)
	{
		GC_Get_Email_List_Msg msg = new GC_Get_Email_List_Msg();
		msg.getEmailList.AddRange(MailTask().mails);
		replies.Add(Reply(NetMessageType.GC_Get_Email_List, msg.Write));
	}

	// The mail a request names (its key), null if the player has no such mail (the answer is then FAILED, -1)
	private Email FindMail(MsgReader request)
	{
		long key = request.readLong();
		return MailTask().mails.Find(m => m.id == key);
	}

	// A mail's annex (type 2) goes to the player and the mail leaves the mailbox
	private void TakeAnnex(Email mail, List<MsgWriter> replies)
	{
		MailTask().mails.Remove(mail);
		Grant(StringUtils.StringToItemInfoLis(mail.accessory, 3, '|', '_'), replies);
	}

	// One more of what a task counts (TaskType): the tasks it finishes are pushed
	private void Progress(TaskType condition, List<MsgWriter> replies)
	{
		Progress(current.role, condition, replies);
	}

	// The same for any player (a defender's tasks count too); only the player asking gets the pushes
	private void Progress(Role role, TaskType condition, List<MsgWriter> replies)
	{
		MailTaskRecord record = MailTask(role);
		foreach (DailyTaskInfo task in record.daily)
		{
			if (Count(task, TDailyTaskManager.Instance.GetItem(task.taskid), condition) && role == current.role)
			{
				replies.Add(Reply(NetMessageType.GC_DailyTaskFinishPush, new GC_DailyTaskFinishPush_Msg { dailyTask = task }.Write));
			}
		}
		foreach (DailyTaskInfo task in record.achievements)
		{
			if (Count(task, TAchiTaskManager.Instance.GetItem(task.taskid), condition) && role == current.role)
			{
				replies.Add(Reply(NetMessageType.GC_AchieveTask_FinishPush, new GC_AchieveTask_FinishPush_Msg { task = task }.Write));
			}
		}
	}

	private static bool Count(DailyTaskInfo task, TAchiTask table, TaskType condition)
	{
		if (task.status != 0 || table.condition != (int)condition)
		{
			return false;
		}
		task.param1++;
		task.status = task.param1 >= table.parameter1 ? 1 : 0;
		return task.status == 1;
	}

	private void DailyTasks(MsgReader request, List<MsgWriter> replies)
	{
		MailTaskRecord record = MailTask();
		GC_DailyTaskShowInfo_Msg msg = new GC_DailyTaskShowInfo_Msg();
		msg.liveness = record.liveness;
		msg.livenessBoxs.AddRange(record.boxes);
		msg.maplv = current.role.lv;
		msg.dailyTaskList = record.daily;
		replies.Add(Reply(NetMessageType.GC_DailyTaskShowInfo, msg.Write));
	}

	// A finished task's reward: its liveness and its items for the map level (TDailyTask accountAward "lv#type_id_min_max:...")
	private void DailyTaskReward(MsgReader request, List<MsgWriter> replies)
	{
		int id = request.readInt();
		MailTaskRecord record = MailTask();
		DailyTaskInfo task = record.daily.Find(t => t.taskid == id);
		GC_DailyTaskReceiveReward_Msg msg = new GC_DailyTaskReceiveReward_Msg();
		if (task == null || task.status != 1)
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_DailyTaskReceiveReward, msg.Write));
			return;
		}
		TDailyTask table = TDailyTaskManager.Instance.GetItem(id);
		task.status = 2;
		record.liveness += table.active;
		msg.liveness = record.liveness;
		msg.itemInfoList = Items(table.accountAward, current.role.lv);
		replies.Add(Reply(NetMessageType.GC_DailyTaskReceiveReward, msg.Write));
		Grant(msg.itemInfoList, replies);
	}

	// A box (1-4) whose liveness is reached, once: its items for the map level (TCommonNumberSetting type 2)
	private void LivenessBox(MsgReader request, List<MsgWriter> replies)
	{
		int box = request.readInt();
		MailTaskRecord record = MailTask();
		TCommonNumberSetting need = TCommonNumberSettingManager.Instance.GetItem(GameConst.NumberSetting.TASK_BOX_ID, box);
		GC_DailyTaskLivenessBox_Msg msg = new GC_DailyTaskLivenessBox_Msg();
		if (need == null || record.boxes.Contains(box) || record.liveness < int.Parse(need.consume))
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_DailyTaskLivenessBox, msg.Write));
			return;
		}
		record.boxes.Add(box);
		msg.itemInfoList = Items(TCommonNumberSettingManager.Instance.GetItem(GameConst.NumberSetting.ARENA_LV_BOX_REWARD, current.role.lv).consume, box);
		replies.Add(Reply(NetMessageType.GC_DailyTaskLivenessBox, msg.Write));
		Grant(msg.itemInfoList, replies);
	}

	// The items of one part "key#type_id_min_max|..." of a table's "key#...:key#..." (the least of each)
	private static List<ShowItemInfo> Items(string table, int key)
	{
		List<ShowItemInfo> items = new List<ShowItemInfo>();
		foreach (string part in table.Split(':'))
		{
			string[] keyed = part.Split('#');
			if (int.Parse(keyed[0]) == key)
			{
				foreach (TypeAndValue item in GameConst.getTypeAndMaxValueByData(keyed[1]))
				{
					items.Add(new ShowItemInfo { itemType = item.type, itemId = item.id, itemNum = item.minValue });
				}
			}
		}
		return items;
	}

	private void AchievementReward(MsgReader request, List<MsgWriter> replies)
	{
		int id = request.readInt();
		MailTaskRecord record = MailTask();
		DailyTaskInfo task = record.achievements.Find(t => t.taskid == id);
		GC_AchieveTask_Reward_Msg msg = new GC_AchieveTask_Reward_Msg();
		if (task == null || task.status != 1)
		{
			msg.feedback = -1;
			replies.Add(Reply(NetMessageType.GC_AchieveTask_Reward, msg.Write));
			return;
		}
		task.status = 2;
		msg.itemInfoList = GameConst.getShowItemInfoByStr(TAchiTaskManager.Instance.GetItem(id).accountAward);
		msg.taskList = record.achievements;
		replies.Add(Reply(NetMessageType.GC_AchieveTask_Reward, msg.Write));
		Grant(msg.itemInfoList, replies);
	}
}
