/*
 * Lets the user switch between four fixed build types. Each Refresh fills a sorted grid with
 * ServerItem cells and points their callback at OnChildClick. OnChildClick clears BuildMgr,
 * applies the chosen type's address and refreshes the server labels here and on WXLoginView. It
 * then clears user data, starts a test login and closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ServerSelectView : APanelBase 
{		
	private UILabel CurServer;
	private GameObject Button_Close;
	private UIScrollView scrollView;
	private UISelectGridGroup<ServerItem> itemGroup;

	private List<BuildType> itemData = null;

	public ServerSelectView()
	{
		isFilm = true;
	}

	public static ServerSelectView Instance
	{
		get{
			return Singleton<ServerSelectView>.Instance;
		}
	}
	
	public override void Init()
	{
		base.Init();
		
		CurServer				= GetComponent<UILabel>("CurServer"); 
		Button_Close 			= UIUtility.BindClickEvent(Trans,"Button_Close", OnClick);
		
		itemGroup 				= new UISelectGridGroup<ServerItem>();
		itemGroup.setObj( Control("Grid_Item"),  SortUtility.SortByNameUp);
		
		itemData = new List<BuildType>(){
			BuildType.Develop,
			BuildType.Douyu,
			BuildType.World,
			BuildType.PreRelease
		};
	}
	
	public override void Refresh() 
	{
		base.Refresh();
		itemGroup.DefaultRefresh(itemData,
		(ServerItem item,BuildType value) => {
			item.callback = OnChildClick;
		});
		RefreshServer();
	}
	
	public void OnChildClick(ServerItem item)
	{
		BuildMgr.Instance.clear();
		BuildMgr.Instance.UpdateIp(item.ItemType);
		RefreshServer();
		UtilsTools.Instance.ClearUserData();
		WXLoginView.Instance.TestLogin();
		CloseUI();
	}

	public override void OnClick(GameObject obj)
	{
		base.OnClick(obj);
		if(!CanClick()) return;
		if(obj.Equals(Button_Close))
		{
			CloseUI();
		}
	}

	/// <summary>
	/// The label text comes from BuildMgr's name for BuildType.None, and the login view's server
	/// name is refreshed along with it.
	/// </summary>
	private void RefreshServer()
	{
		UIUtility.Safe_NGUI(ref CurServer, "当前选择："+BuildMgr.Instance.GetNameByType(BuildType.None));
		WXLoginView.Instance.RefreshServerName();
	}
}
