/*
 * Step-limit popup: showing it blocks control of the current mode and displays the limit, and its
 * confirm button restarts through CheckMode, then closes, which gives control back.
 */
using UnityEngine;

public class LimitStepView : APanelBase {
	private UILabel msg;
    GameObject RestartBtn;
    public LimitStepView() 
    {
        isFilm = true;
    }

    public static LimitStepView Instance{
		get{ return Singleton<LimitStepView>.Instance; }
	}

	public override void Init ()
    {
        base.Init();
        // Controls are looked up by child name: the Msg label, and the SureBtn button, whose click
        // goes to OnClick.
        msg = this.GetComponent<UILabel>("Msg");
        RestartBtn = UIUtility.BindClickEvent(this.Trans, "SureBtn", OnClick);
    }

    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        // The tween always plays, whatever value isPlayTween has.
        base.ShowUI(uiName, true);
        ModeManager.instant.currentMode.canControl = false;
        // The limit shown is the value of common constant item 58.
        msg.text = "解法不可超过"+ Singleton<TCommonConstantHorizManager>.Instance.GetItem(58).value + "步";
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        CheckMode.instant.OnRestartBtnReload();
        CloseUI();
    }

    public override void CloseUI()
    {
        base.CloseUI();
        ModeManager.instant.currentMode.canControl = true;
    }
}
