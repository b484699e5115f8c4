/*
 * Asks the player to confirm giving up the current battle. While the panel is open the attack
 * command queue is emptied. Yes sends a give-up request, and its callback closes any open tip
 * view, the death dialog and this panel. No closes only this panel. Refrush sets the trophy-loss
 * text for PVP or hides the trophy count for PVE, and callers use it to fill the dialog.
 */
using UnityEngine;
using System;

public class NewGiveUpView : APanelBase {
	private GameObject Button_Yes;
	private GameObject Button_No;
	private UILabel Label_LostCup;

    private UILabel Label_Title;
    private UILabel label_yes;
    private UILabel label_no;
    private UILabel TipLabel;
    public NewGiveUpView() {
        isFilm = true;
    }
	public static NewGiveUpView Instance { get {return Singleton<NewGiveUpView>.Instance; }}
	public override void Init ()
	{
		base.Init ();
		Button_Yes = Control("Button_Yes");
		Button_No = Control("Button_No");
		Label_LostCup = UIUtility.GetComponent<UILabel>(Trans,"Label_LostCup");
        TipLabel = UIUtility.GetComponent<UILabel>(Trans, "TipLabel");
        //放弃面板
        Label_Title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");
        label_yes = UIUtility.GetComponent<UILabel>(Button_Yes.transform, "Label");
        label_no = UIUtility.GetComponent<UILabel>(Button_No.transform, "Label");
    }

	public override void AddEventListener ()
	{
		base.AddEventListener ();
		UIUtility.BindClickEvent(Button_Yes,OnClick);
		UIUtility.BindClickEvent(Button_No,OnClick);
	}
    public override void ShowUI(string uiName,bool isPlayTween = true)
    {
        base.ShowUI(uiName);

        // Any queued attack commands are dropped as soon as the dialog appears.
        AttackMode.instant.commad.ClearCommand();

    }
	public override void RemoveEventListener ()
	{
		base.RemoveEventListener ();
		UIUtility.RemoveClickEvent(Button_Yes);
		UIUtility.RemoveClickEvent(Button_No);
	}

	public override void OnClick (GameObject obj)
	{
		base.OnClick (obj);
		if (!CanClick())
			return;
		if (obj.Equals (Button_Yes)) {

            BattleInterface.RequestGiveup(() =>
            {
                // A tip view may still be open from the death dialog's lack-of-stones flow, so it
                // is closed together with the rest.
                if (NewTipView.Instance != null && NewTipView.Instance.IsOpen)
                {
                    NewTipView.Instance.CloseUI();
                }
                Singleton<UIMgr>.Instance.CloseUI(UIPanelName.NewCatDieView);
                CloseUI();
            });
        } else {
            //临时bug处理
            OnCloseTweenDone = () =>
            {
                //这些弹窗 取消的时候 要把 点击限制
                if (!NewCatDieView.Instance.IsOpen)
                    AttackMode.instant.canControl = true;

                AttackMode.instant.commad.ClearCommand();
            };
            CloseUI();
        }
	}

    /// <summary>
    /// lostCup is shown only in PVP. type 1 adds the note that the solution can be watched, and any
    /// other type warns only about losing trophies.
    /// </summary>
    public void Refrush(int lostCup,int type)
    {
		if(AttackMode.attackType == AttackType1.PVP)
		{
			Label_LostCup.gameObject.SetActive(true);
            if (type == 1)
            {
                //描述
                UIUtility.Safe_NGUI(ref TipLabel, StrUtil.GetText("确认放弃?") + "\n" + StrUtil.GetText("你将失去一些奖杯，但可以观看解法"));
            }
            else
            {
                //描述
                UIUtility.Safe_NGUI(ref TipLabel, StrUtil.GetText("确认放弃?") + "\n" + StrUtil.GetText("你将失去一些奖杯!"));
            }
        }
        else
		{
			Label_LostCup.gameObject.SetActive(false);
            //描述
            UIUtility.Safe_NGUI(ref TipLabel, StrUtil.GetText("确认放弃?"));
        }
        // The trophy count is written even in PVE, where its label has just been hidden.
        UIUtility.Safe_NGUI(ref Label_LostCup, lostCup);


        RefreshLabel();
    }
    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref Label_Title, StrUtil.GetText("放弃"));
        UIUtility.Safe_NGUI(ref label_yes, StrUtil.GetText("是"));
        UIUtility.Safe_NGUI(ref label_no, StrUtil.GetText("否"));
    }
}
