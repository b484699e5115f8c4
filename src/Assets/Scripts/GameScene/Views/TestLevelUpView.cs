/*
 * Provides a test dialog that jumps to a map by id. Refresh turns off home control and the close
 * button turns it back on. Yes checks the input and looks the id up in TMapManager. It then closes
 * this panel and the home view, marks the map model for a test map change, loads the map and
 * switches to edit mode.
 */
using UnityEngine;

public class TestLevelUpView : APanelBase 
{	
	public GameObject Button_Yes;
	public GameObject Button_Close;
	public UIInput Input_Self;
	public TestLevelUpView()
	{
		isFilm = true;
	}

	public static TestLevelUpView Instance
	{
		get
		{
			return Singleton<TestLevelUpView>.Instance;
		}
	}
	
	public override void Init()
	{
		base.Init();
		
		Button_Yes 		= UIUtility.Control("Button_Yes", m_gameobj);
		Button_Close 	= UIUtility.Control("Button_Close", m_gameobj);
		Input_Self		= UIUtility.GetComponent<UIInput>(Trans, "Input_Self");
	}
	
	public override void AddEventListener()
	{
		base.AddEventListener();

		UIUtility.BindClickEvent(Button_Yes, OnClick);
		UIUtility.BindClickEvent(Button_Close, OnClick);
	}
	
	public override void RemoveEventListener()
	{
		base.RemoveEventListener();

		UIUtility.RemoveClickEvent(Button_Yes);
		UIUtility.RemoveClickEvent(Button_Close);

	}

	public override void Refresh() 
	{
		base.Refresh();
		HomeMode.instant.canControl = false;
	}

	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);

		if (obj.Equals(Button_Close))
		{
			// Only the close path turns home control back on in this class.
			HomeMode.instant.canControl = true;
			CloseUI();
		}
		else if (obj.Equals(Button_Yes))
		{
			// Empty input shows an alert and keeps the dialog open, and so does an id with no TMap
			// entry.
			if(string.IsNullOrEmpty(Input_Self.value))
			{
				DebugManager.AlertMsg("输入空", true);
				return;
			}
			
			int number = int.Parse(Input_Self.value);
			TMap tm = TMapManager.Instance.GetItem(number);
			if(tm == null)
			{
				DebugManager.AlertMsg("输入地图Id无效",true);
				return;
			}
			CloseUI();
			NewHomeView.Instance.CloseUI();
			
			DataManager.instant.isLevelUpEdit = false;
			MapModel.Instance.EditType = EditType.TestChangeMap;
			MapModel.Instance.InitNewMap(number);
			DataManager.instant.TransformMode(TransformModeType.ToEditMode);
		}
	}
}
