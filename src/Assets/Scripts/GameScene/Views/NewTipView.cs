/*
 * Provides a reusable tip and confirmation dialog. ShowTip and ShowRichTip open the panel through
 * UIMgr and store the confirm and cancel callbacks. They then hide every optional widget with
 * HideAllUI, switch on only the widgets for the requested layout and re-lay out the content table.
 * OnClick routes each button to the stored callbacks. CloseUI runs the one-shot close action and
 * clears both callbacks, so every show must supply its callbacks again. GetNeedDiamond converts a
 * resource shortfall into a diamond cost.
 */
using UnityEngine;
using System;

public class NewTipView : APanelBase
{
	private UILabel Label_Title;
	private UILabel Label_Content;
	private UILabel Label_LackGold;
	private UILabel Label_LackStone;
	private UILabel Label_CostDiamond;
	private UILabel Label_LackDiamond;
	private UILabel Label_doubleCard;
	private UILabel Label_Common;
	
	private UITable Table_Content;
	private UILabel Label_RichText;
	
	private GameObject Button_BuyLack;
	private GameObject Button_Close;
	private GameObject Button_Ok;
	private GameObject Button_Cancle;
	private GameObject Button_Common;
	
	/// <summary>
	/// Run by the buy, Ok and common buttons, and cleared on every CloseUI.
	/// </summary>
	private Action onConfirmCallBack;
	/// <summary>
	/// Run by the cancel button in place of closing; when it is null, cancel just closes the
	/// dialog.
	/// </summary>
	private Action onCancleCallBack;
	/// <summary>
	/// One-shot action set by CloseBtnEvent; the next CloseUI runs it and then clears it.
	/// </summary>
	private Action closeBtn;
	/// <summary>
	/// Run when a rich tip finishes closing. It is read at that moment and is not cleared here, so
	/// it carries over to later rich tips.
	/// </summary>
	private Action doneBtn;
	
	public NewTipView()
	{
		isFilm = true;
	}
		
	public static NewTipView Instance
	{
		get{
			return Singleton<NewTipView>.Instance;
		}
	}
		
	public override void Init()
	{
		base.Init();
		
		Label_Title			= UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
		Label_Content		= UIUtility.GetComponent<UILabel>(Trans, "Label_Content");
		Label_LackGold 		= UIUtility.GetComponent<UILabel>(Trans, "Label_LackGold");
		Label_LackStone 	= UIUtility.GetComponent<UILabel>(Trans, "Label_LackStone");
		Label_LackDiamond 	= UIUtility.GetComponent<UILabel>(Trans, "Label_LackDiamond");
		Table_Content		= UIUtility.GetComponent<UITable>(Trans, "Table_Content");
		
		Label_CostDiamond	= UIUtility.GetComponent<UILabel>(Trans, "Label_CostDiamond");
		Label_Common		= UIUtility.GetComponent<UILabel>(Trans, "Label_Common");
		Label_RichText		= UIUtility.GetComponent<UILabel>(Trans, "Label_RichText");
		Label_doubleCard	= UIUtility.GetComponent<UILabel>(Trans, "Label_doubleCard");
		
		Button_BuyLack 	= UIUtility.Control("Button_BuyLack", m_gameobj);
		Button_Close 	= UIUtility.Control("Button_Close", m_gameobj);
		Button_Ok 		= UIUtility.Control("Button_Ok", m_gameobj);
		Button_Cancle 	= UIUtility.Control("Button_Cancle", m_gameobj);
		Button_Common 	= UIUtility.Control("Button_Common", m_gameobj);
	}

	public override void AddEventListener()
	{
		base.AddEventListener();

		UIUtility.BindClickEvent(Button_BuyLack, OnClick);
		UIUtility.BindClickEvent(Button_Close, OnClick);
		UIUtility.BindClickEvent(Button_Ok, OnClick);
		UIUtility.BindClickEvent(Button_Cancle, OnClick);
		UIUtility.BindClickEvent(Button_Common, OnClick);
	}
	
	public override void RemoveEventListener()
	{
		base.RemoveEventListener();

		UIUtility.RemoveClickEvent(Button_BuyLack);
		UIUtility.RemoveClickEvent(Button_Close);
		UIUtility.RemoveClickEvent(Button_Ok);
		UIUtility.RemoveClickEvent(Button_Cancle);
		UIUtility.RemoveClickEvent(Button_Common);
	}
	
	/// <summary>
	/// The args depend on type. LackRes needs boxed ints lackType and lackNum at args[0] and
	/// args[1]. OkAndCancle takes optional button texts. OnlyOk needs a string at args[0] plus an
	/// optional lackType and lackNum, each defaulting to 0. Unlike ShowRichTip, this method also
	/// activates alb and turns off control of the current mode.
	/// </summary>
	public void ShowTip(TipType type, string title, string content, Action callback1, Action callback2 = null, params object[] args)
	{
		Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewTipView);
		alb.SetActive(true);
		onConfirmCallBack = callback1;
		onCancleCallBack	= callback2;
		ModeManager.instant.currentMode.canControl = false;
		HideAllUI();
		
		UIUtility.Safe_NGUI(ref Label_Title,title);
		UIUtility.Safe_NGUI(ref Label_Content,content);
		
		switch(type)
		{
		case TipType.LackRes:
			InitLackResView((int)args[0],(int)args[1]);
			break;
		case TipType.OkAndCancle:
			InitOkAndCancleView(args);
			break;
		case TipType.OnlyOk:
			int lackType = args.Length > 1 ? (int)args[1] : 0;
			int lackNum = args.Length > 2 ? (int)args[2] : 0;
			InitOnlyOKView((string)args[0],lackType,lackNum);
			break;
		}
		
		// Widget visibility changed above, so the table re-lays out its children for the new set
		// of shown widgets.
		Table_Content.Reposition();
		
		
	}
	
	public void CloseBtnEvent(Action call)
	{
		closeBtn = call;
	}
	
	public void CloseDone(Action action = null)  
	{
		doneBtn = action;
	}
	
	public void ShowRichTip(string title, string content, int iconType, string richText, Action callback1, Action callback2)
	{
		// The delegate reads doneBtn only when the close completes, so CloseDone may be called
		// after ShowRichTip.
		OnCloseDoneCallBack =
		delegate (APanelBase x){
			if(doneBtn!=null)doneBtn();
		};
		
		Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewTipView);
		
		UIUtility.Safe_NGUI(ref Label_Title,title);
		UIUtility.Safe_NGUI(ref Label_Content,content);
		
		onConfirmCallBack = callback1;
		onCancleCallBack = callback2;
		
		HideAllUI();
		ProcessRichText(iconType,richText);
		InitOkAndCancleView();
		Table_Content.Reposition();
	}
	
	/// <summary>
	/// Resets every optional widget because the single panel instance is reused across layouts.
	/// Label_CostDiamond is not touched here and keeps its previous text until a layout overwrites
	/// it.
	/// </summary>
	private void HideAllUI()
	{
		Label_LackGold.gameObject.SetActive(false);
		Label_LackStone.gameObject.SetActive(false);
		Label_LackDiamond.gameObject.SetActive(false);
		Label_doubleCard.gameObject.SetActive(false);
		
		Button_BuyLack.SetActive(false);
		Button_Ok.SetActive(false);
		Button_Cancle.SetActive(false);
		Button_Common.SetActive(false);
		Button_Close.SetActive(false);
		
		Label_RichText.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Types 1 and 2 show the gold or stone label with the formatted shortfall and a cost from
	/// GetNeedDiamond. Type 3 uses lackNum itself as the diamond cost. Type 4 shows the double card
	/// label and writes lackNum without formatting. Any other value shows only the buy and close
	/// buttons.
	/// </summary>
	private void InitLackResView(int lackType, int lackNum)
	{
		Button_BuyLack.SetActive(true);
		Button_Close.SetActive(true);
		
		if(lackType == 1)
		{
			Label_LackGold.gameObject.SetActive(true);
			Label_LackGold.text = Utils.GetNumToStr(lackNum) + string.Empty;
		
			Label_CostDiamond.text = GetNeedDiamond(lackNum,1) + string.Empty;
		}
		else if(lackType ==2)
		{
			Label_LackStone.gameObject.SetActive(true);
			Label_LackStone.text = Utils.GetNumToStr(lackNum) + string.Empty;
		
			Label_CostDiamond.text = GetNeedDiamond(lackNum,2) + string.Empty;
		}
		else if(lackType == 3)
		{
			Label_CostDiamond.text = Utils.GetNumToStr(lackNum) + string.Empty;
		}
		else if(lackType == 4)
		{
			Label_doubleCard .gameObject.SetActive(true);
			Label_CostDiamond.text = lackNum + string.Empty;
		}
	}
	
	
	/// <summary>
	/// The button texts fall back to localized defaults when args is too short, and any extra args
	/// are ignored.
	/// </summary>
	public void InitOkAndCancleView(params object[] args)
	{
		Button_Ok.SetActive(true);
		Button_Cancle.SetActive(true);
		
		UILabel mBtnTextOk = Button_Ok.GetComponentInChildren<UILabel>();
		UILabel mBtnTextCancle = Button_Cancle.GetComponentInChildren<UILabel>();
		UIUtility.Safe_NGUI(ref mBtnTextOk,args.Length >= 1 ? args[0] : StrUtil.GetText("是"));
		UIUtility.Safe_NGUI(ref mBtnTextCancle,args.Length >= 2 ? args[1] : StrUtil.GetText("否"));
	}
	
	/// <summary>
	/// Works like InitLackResView, except that type 3 also shows Label_LackDiamond, there is no
	/// type 4, and the close and common buttons are shown in place of buy.
	/// </summary>
	public void InitOnlyOKView(string text,int lackType,int lackNum)
	{
		Button_Close.SetActive(true);
		
		UIUtility.Safe_NGUI(ref Label_Common,text);
		
		Button_Common.SetActive(true);
		if(lackType == 1)
		{
			Label_LackGold.gameObject.SetActive(true);
			Label_LackGold.text = Utils.GetNumToStr(lackNum) + string.Empty;
		
			Label_CostDiamond.text = GetNeedDiamond(lackNum,1) + string.Empty;
		}
		else if(lackType ==2)
		{
			Label_LackStone.gameObject.SetActive(true);
			Label_LackStone.text = Utils.GetNumToStr(lackNum) + string.Empty;
		
			Label_CostDiamond.text = GetNeedDiamond(lackNum,2) + string.Empty;
		}
		else if(lackType == 3)
		{
			Label_LackDiamond.gameObject.SetActive(true);
			Label_CostDiamond.text = Utils.GetNumToStr(lackNum) + string.Empty;
		}
	}
	
	private void ProcessRichText(int iconType, string text)
	{
		Label_RichText.gameObject.SetActive(true);
		
		UIUtility.Safe_NGUI(ref Label_RichText, text);
		
		UISprite icon = Label_RichText.GetComponentInChildren<UISprite>();
		UIUtility.Safe_NGUI(ref icon,GetSpriteName(iconType));
	}
	
	/// <summary>
	/// Any icon type other than 1 or 2 yields an empty sprite name.
	/// </summary>
	private string GetSpriteName(int iconType)
	{
		switch(iconType)
		{
		case 1: 
			return "common_cup_icon" ;
		case 2:
			return "common_life_icon" ;
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Buy re-reads the cost from Label_CostDiamond, so that label must hold text int.Parse
	/// accepts. If the cost exceeds the player's diamonds, an alert shows and the dialog closes
	/// without running confirm. Cancel with a callback leaves the panel open, so that callback must
	/// close it itself.
	/// </summary>
	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);

		if(obj.Equals(Button_BuyLack))
		{
			int diamond = int.Parse(Label_CostDiamond.text);
			if(diamond > UserModel.Instance.UserInfo.diamond)
			{
				DebugManager.AlertMsg("钻石不足", true);
				CloseUI();
				return ;
			}
			if(onConfirmCallBack != null)	onConfirmCallBack();
			CloseUI();
		}
		else if(obj.Equals(Button_Ok) || obj.Equals(Button_Common))
		{
			if(onConfirmCallBack != null)	onConfirmCallBack();
			CloseUI();
		}
		else if(obj.Equals(Button_Cancle))
		{
			if(onCancleCallBack!=null)
				onCancleCallBack();
			else
				CloseUI();
		}
		else if(obj.Equals(Button_Close))
		{
			CloseUI();
		}
	}
	
	public override void CloseUI()
	{
		base.CloseUI();
		if(closeBtn != null)
		{
			closeBtn();
			closeBtn = null;
		}
		
		onConfirmCallBack 	= null;
		onCancleCallBack 	= null;
		
	}
	
	/// <summary>
	/// Hides alb and unregisters from UIMgr whenever the panel is disabled, whichever way it was
	/// closed.
	/// </summary>
	public override void OnDisable()
	{
		base.OnDisable();
		alb.SetActive(false);
		Singleton<UIMgr>.Instance.RemoveByClose(this);
	}
	
	/// <summary>
	/// The cost is ceil(lackRes * 60 / (speed * diamondValue)), with gold speed for type 1 and
	/// stone speed otherwise. For example, lackRes 100, speed 7 and diamondValue 1 give 6000 / 7 =
	/// 857.14, which rounds up to 858.
	/// </summary>
	private string GetNeedDiamond(int lackRes, int resType)
	{
		int speed = resType == 1 ? ElementModel.Instance.GoldSpeed : ElementModel.Instance.StoneSpeed;
		int diamondType = resType == 1 ? GameConst.Diamond.diamondGold : GameConst.Diamond.diamondSight;
		float diamondValue = GameConst.Diamond.GetDiamondByType(diamondType);
		return Utils.GetNumToStr(Mathf.CeilToInt( lackRes * 60f / (speed * diamondValue)));
	}
}
