/*
 * A two-tab panel, with personal info on tab 0 and settings on tab 1, that owns a PersonMsg and a
 * PersonSetting sub-view plus the tab group switching between them. Init finds the child objects
 * and creates the sub-views, so it must run before the listener methods or Refresh use them.
 * AddEventListener and RemoveEventListener forward to the close button, both sub-views and the tab
 * group. Refresh redraws the cat portrait and level and then relabels both the tabs and the
 * settings view. GetDepth lets the guard list in PersonMsg put its scroll panel one level above
 * this panel.
 */
using UnityEngine;

public class NewPersonView : APanelBase
{
	GameObject Close_Btn;
	UIStateGroup<AActiveStateBase> Tab_LogView;
	public PersonMsg personMsg;
	PersonSetting personSetting;
	UISprite Cat;
	UILabel CatLv;
	UIPanel panel;

    UILabel lb_person;
    UILabel lb_personNor;
    UILabel lb_setting;
    UILabel lb_settingNor;
    
    /// <summary>
    /// Shared singleton accessor; GaurdListItem reads this instance's panel depth through it.
    /// </summary>
    public static NewPersonView Instance
	{
		get
		{
			return Singleton<NewPersonView>.Instance;
		}
	}

	public NewPersonView()
	{
		isFilm = true;
	}

	public override void Init()
	{
		base.Init();
		panel = Trans.GetComponent<UIPanel>();
		Close_Btn = UIUtility.Control("Button_Close", m_gameobj);
		personMsg = new PersonMsg();
		personMsg.setObj(UIUtility.Control("PersonMsg", m_gameobj));
		personSetting = new PersonSetting();
		personSetting.setObj(UIUtility.Control("PersonSetting", m_gameobj));
		Tab_LogView = new UIStateGroup<AActiveStateBase>();
		Tab_LogView.setObj(UIUtility.Control("Grid_Tab", m_gameobj));
		Tab_LogView.SelectCallBack = OnClickTab;

        Cat = UIUtility.GetComponent<UISprite>(Trans, "Cater");
		CatLv = UIUtility.GetComponent<UILabel>(Trans, "CatLvLab");
        // Each tab button has two labels, one under "Sprite" and one under "Sprite (1)", and both
        // get the same text in RefreshLabel so it shows in either button state.
        lb_person = Trans.Find("Center/CenterPosHolder/Bg/Grid_Tab/Button_OpenDefend/GameObject/Sprite/Label").GetComponent<UILabel>();
        lb_personNor = Trans.Find("Center/CenterPosHolder/Bg/Grid_Tab/Button_OpenDefend/GameObject/Sprite (1)/Label (1)").GetComponent<UILabel>();

        lb_setting = Trans.Find("Center/CenterPosHolder/Bg/Grid_Tab/Button_OpenAttack/GameObject/Sprite/Label").GetComponent<UILabel>();
        lb_settingNor = Trans.Find("Center/CenterPosHolder/Bg/Grid_Tab/Button_OpenAttack/GameObject/Sprite (1)/Label (1)").GetComponent<UILabel>();
    }

	public override void AddEventListener()
	{
		base.AddEventListener();
		UIUtility.BindClickEvent(Close_Btn, OnClick);
		personMsg.AddEventListener();
		personSetting.AddEventListener();
		Tab_LogView.AddEventListener();
	}

	public override void RemoveEventListener()
	{
		base.RemoveEventListener();
		UIUtility.RemoveClickEvent(Close_Btn);
		personMsg.RemoveEventListener();
		personSetting.RemoveEventListener();
		Tab_LogView.RemoveEventListener();
	}

	public override void ShowUI(string uiName, bool isPlayTween = true)
	{
		base.ShowUI(uiName);
	}

	public int GetDepth()
	{
		return panel.depth;
	}

	public override void Refresh()
	{
		base.Refresh();
		Tab_LogView.Reset(true);
		// Takes the first cat element, so at least one cat element must exist when the panel
		// refreshes.
		ElementDataInfo info = Singleton<ElementModel>.Instance.GetElementInfoList(UnitType.Cat)[0];
        // Sprite name is built from the element's action type and skin, e.g. actionType 101 with
        // useSkin 2 gives "upgrade_101_2".
        UIUtility.Safe_NGUI<UISprite>(ref this.Cat, string.Format("upgrade_{0}_{1}", info.Table.actionType, info.useSkin));
        UIUtility.Safe_NGUI<UILabel>(ref CatLv, info.Level);
		UIUtility.Snap_Sprite(Cat, 1);
        RefreshLabel();
    }

	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		if (obj.Equals(Close_Btn))
		{
			CloseUI();
		}
	}

	private void OnClickTab(AStateBase obj)
	{
		// Both sub-views are switched off first so at most one is active; a tab status other than
		// 0 or 1 leaves both hidden.
		personMsg.IsActive = false;
		personSetting.IsActive = false;
		switch (obj.m_Status)
		{
			case 0:
				personMsg.IsActive = true;
				personMsg.Refresh();
				break;
			case 1:

				personSetting.IsActive = true;
				personSetting.Refresh();
				break;
		}
	}

    public override void RefreshLabel()
    {
        base.RefreshLabel();
        UIUtility.Safe_NGUI<UILabel>(ref lb_person, StrUtil.GetText("个人信息"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_personNor, StrUtil.GetText("个人信息"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_setting, StrUtil.GetText("设置"));
        UIUtility.Safe_NGUI<UILabel>(ref lb_settingNor, StrUtil.GetText("设置"));
        // personSetting is only created in Init, so the guard skips forwarding until then.
        if(personSetting != null)
        {
            personSetting.RefreshLabel();
        }
    }
}
