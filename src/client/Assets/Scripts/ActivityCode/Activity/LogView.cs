/*
 * Runs the log panel with three tabs (defense log, attack log and mail), each backed by a list
 * item built in Init. A tab click marks every tab unselected, asks for fresh data, and only in the
 * callback activates the chosen list, shows its selected marker and refreshes it. The first ShowUI
 * after opening activates the defense list; when the close tween finishes, every list is
 * deactivated and the markers reset, so the next open starts on defense again. Update drives the
 * mail list only while it is active, and RefreshRedPt mirrors the email red point onto the mail
 * button.
 */
using System;
using UnityEngine;
using static GameConst;

public class LogView : APanelBase
{

	private DefendLogListItem _defendLog;
	private AttackLogListItem _attackLog;
	private MailListItem _mailItem;
    /// <summary>
    /// 关闭
    /// </summary>
    private GameObject Button_Close;

    private GameObject DefBtn;
    private GameObject DefNor;
    private GameObject DefChs;

    private GameObject AtkBtn;
    private GameObject AtkNor;
    private GameObject AtkChs;

    private GameObject EmailBtn;
    private GameObject EmNor;
    private GameObject EmChs;
    /// <summary>
    /// 邮件红点
    /// </summary>
    public GameObject EmailRedPt;
    private GameObject Button_OpenMail;

	public LogView() 
	{
        isFilm = true;
    }

	/// <summary>
	/// Makes ShowUI select the defense tab once per opening; the close tween callback sets it back
	/// to true.
	/// </summary>
	private bool isFirst = true;
	private int chosen = 0;

	private bool tagSwitch = false;

	/// <summary>
	/// Shared Singleton instance; the mail views use it to reload mail and refresh the red point
	/// after server actions.
	/// </summary>
	public static LogView Instance
	{
		get
		{
			return Singleton<LogView>.Instance;
		}
	}

	/// <summary>
	/// 切换上方列表
	/// </summary>
	/// <param name="go"></param>
	void ChangeChosen(GameObject go)
	{
		// While NetMsgControl.Limit is set, tab clicks are ignored completely, with no sound and
		// no marker change.
		if (NetMsgControl.Limit)
			return;
		Notification.Push<string>(NotificationType.Sounds, SoundsEvent.PlaySound, "clickBtn");
		// All tabs are shown unselected at once; the chosen tab's marker is only switched on
		// inside the request callback, so until it runs no tab appears selected.
		DefChs.SetActive(false);
		DefNor.SetActive(true);
		AtkChs.SetActive(false);
		AtkNor.SetActive(true);
		EmNor.SetActive(true);
		EmChs.SetActive(false);
		if (((GameObject)(go)).Equals(DefBtn))
		{
			// Defense and attack lists use the same request, told apart by the argument 1 or 2.
			Singleton<NetMsgControl>.Instance.RequestGetDefenseRecordList(1, () =>
			{
				_attackLog.IsActive = false;
				_mailItem.IsActive = false;
			
				_defendLog.IsActive = true;
				AtkChs.SetActive(false);
				AtkNor.SetActive(true);
				EmNor.SetActive(true);
				EmChs.SetActive(false);
				DefChs.SetActive(true);
				DefNor.SetActive(false);
				_defendLog.Refresh();

			});
		}
		else if (((GameObject)(go)).Equals(AtkBtn))
		{
			Singleton<NetMsgControl>.Instance.RequestGetDefenseRecordList(2, () =>
			{
				_defendLog.IsActive = false;
				_mailItem.IsActive = false;
				
				_attackLog.IsActive = true;
				DefChs.SetActive(false);
				DefNor.SetActive(true);
				EmNor.SetActive(true);
				EmChs.SetActive(false);
				AtkChs.SetActive(true);
				AtkNor.SetActive(false);
				_attackLog.Refresh();

			});
		}
		else
		{
			// The mail button, the only other object bound to this handler, reloads mail through
			// MailModel instead of a record request.
			Singleton<MailModel>.Instance.Safe_RefreshMail(() =>
			{
				_attackLog.IsActive = false;
				_defendLog.IsActive = false;
				
				_mailItem.IsActive = true;
				DefChs.SetActive(false);
				DefNor.SetActive(true);
				AtkChs.SetActive(false);
				AtkNor.SetActive(true);
				EmNor.SetActive(false);
				EmChs.SetActive(true);
				_mailItem.Refresh();
			});
		}

		// Runs immediately, before any of the callbacks above have fired.
		RefreshRedPt();
	}

	public override void Init()
	{
		base.Init();
		Button_Close = UIUtility.Control("Button_Close", m_gameobj);

		// The three list items are created once and kept for the panel's life; switching tabs only
		// changes their IsActive flags.
		_defendLog = new DefendLogListItem();
		_defendLog.setObj(UIUtility.Control("Item_DefendLog", m_gameobj));

		_attackLog = new AttackLogListItem();
		_attackLog.setObj(UIUtility.Control("Item_AttackLog", m_gameobj));

		_mailItem = new MailListItem();
		_mailItem.setObj(UIUtility.Control("Item_Mail", m_gameobj));


		// All three tab buttons share ChangeChosen, which compares the clicked object against
		// DefBtn and AtkBtn.
		DefBtn = UIUtility.BindClickEvent(Trans, "Button_OpenDefend", ChangeChosen, false);
		DefNor = Control("DefNor");
		DefChs = Control("DefChs");

		AtkBtn = UIUtility.BindClickEvent(Trans, "Button_OpenAttack", ChangeChosen, false);
		AtkNor = Control("AtkNor"); 
		AtkChs = Control("AtkChs");

		EmailBtn = UIUtility.BindClickEvent(Trans, "Button_OpenMail", ChangeChosen, false);
		EmNor = Control("EmNor");
		EmChs = Control("EmChs");
		Button_OpenMail = UIUtility.Control("Button_OpenMail", m_gameobj);
		EmailRedPt = UIUtility.Control("RedPt", Button_OpenMail); ;

		// Each tab caption is a child named Label under its marker object; RefreshLabel fills
		// them.
		lb_DefChs = UIUtility.GetComponent<UILabel>(DefChs.transform, "Label");
		lb_DefNor = UIUtility.GetComponent<UILabel>(DefNor.transform, "Label");
		lb_AtkChs = UIUtility.GetComponent<UILabel>(AtkChs.transform, "Label");
		lb_AtkNor = UIUtility.GetComponent<UILabel>(AtkNor.transform, "Label");
		lb_EmNor = UIUtility.GetComponent<UILabel>(EmNor.transform, "Label");
		lb_EmChs = UIUtility.GetComponent<UILabel>(EmChs.transform, "Label");
	}

	public override void ShowUI(string uiName, bool isPlayTween = true)
	{
		base.ShowUI(uiName);
		// On the first show of an opening the defense list is refreshed from the data it already
		// holds, with no request made here.
		if (isFirst)
		{
			_defendLog.IsActive = true;

			DefChs.SetActive(true);
			DefNor.SetActive(false);
			_defendLog.Refresh();
			isFirst = false;
		}

		// Reassigned on every ShowUI; it returns every list and marker to the unselected state and
		// re-arms isFirst.
		OnCloseTweenDone = () =>
		{
			_defendLog.IsActive = false;
			_attackLog.IsActive = false;
			_mailItem.IsActive = false;
			DefChs.SetActive(false);
			DefNor.SetActive(true);
			AtkChs.SetActive(false);
			AtkNor.SetActive(true);
			EmNor.SetActive(true);
			EmChs.SetActive(false);
			isFirst = true;
		};

		RefreshRedPt();
	}

	public override void AddEventListener()
	{
		base.AddEventListener();
		UIUtility.BindClickEvent(Button_Close, OnClick);
		_defendLog.AddEventListener();
		_attackLog.AddEventListener();
		_mailItem.AddEventListener();
	}

	public override void OnClick(UnityEngine.GameObject obj)
	{
		// When CanClick returns false the click is dropped before the base handler runs.
		if (!CanClick())
		{
			return;
		}
		base.OnClick(obj);
		if (obj == Button_Close)
		{
			CloseUI();

		}
	}


    public override void Refresh()
    {
        base.Refresh();

		Singleton<RedPointModel>.Instance.ReMoveRedPt(RedPointType.Log, -1);
		RefreshLabel();
    }

    /// <summary>
    /// Called by the mail views after a receive or delete; it always reloads mail and switches to
    /// the mail tab, whichever tab was showing.
    /// </summary>
    public void RefrehLog(bool isForce = false)
    {
		Singleton<MailModel>.Instance.Safe_RefreshMail(() =>
		{
			_attackLog.IsActive = false;
			_defendLog.IsActive = false;

			_mailItem.IsActive = true;
			DefChs.SetActive(false);
			DefNor.SetActive(true);
			AtkChs.SetActive(false);
			AtkNor.SetActive(true);
			EmNor.SetActive(false);
			EmChs.SetActive(true);
			_mailItem.Refresh();
		});

		RefreshRedPt();
    }

    /// <summary>
    /// 情况日志选择记录
    /// </summary>
    public override void CloseUI()
    {
        base.CloseUI();
        chosen = 0;
		Singleton<MailModel>.Instance.Clear();
    }

	public override void Update()
	{
		base.Update();

		// Only the mail list gets per-frame updates, and only while the panel is open and that tab
		// is active; MailListItem passes them on to the detail pane's countdown.
		if (IsOpen && _mailItem != null && _mailItem.IsActive)
		{
			_mailItem.Update();
		}
	}

	public void RefreshRedPt()
	{
		// EmailRedPt is set in Init, so calls made before then do nothing.
		if (EmailRedPt != null)
		{
			EmailRedPt.SetActive(Singleton<RedPointModel>.Instance.IsShowRedPt(RedPointType.Email, -1));
		}
	}

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref lb_DefChs, StrUtil.GetText("防守日志"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_DefNor, StrUtil.GetText("防守日志"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_AtkChs, StrUtil.GetText("进攻日志"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_AtkNor, StrUtil.GetText("进攻日志"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_EmNor, StrUtil.GetText("邮件"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_EmChs, StrUtil.GetText("邮件"));
    }

    private UILabel lb_DefChs;
    private UILabel lb_DefNor;
    private UILabel lb_AtkChs;
    private UILabel lb_AtkNor;
    private UILabel lb_EmNor;
    private UILabel lb_EmChs;
}
