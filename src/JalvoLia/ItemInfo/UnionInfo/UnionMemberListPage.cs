/*
 * Shows one guild's member list and detail panel using data from the shared UnionModel singleton.
 * setObj must run first: it hides the "item" child, looks up the detail and title widgets, and
 * binds a looping list to the "grid" child. RefreshContent then redraws the member rows and the
 * guild details, runs the optional callback, and re-applies the translated section titles.
 */
using UnityEngine;
using System.Collections.Generic;
public class UnionMemberListPage : AItemBase
{
	List<GuildRoleInfo> itemDate = null;

	UILoopGroup<UnionMemberListItem, int> itemGroup = null;

	UISprite detail_icon = null;
	UILabel detail_name = null;
	UILabel detail_num = null;
	UILabel detail_memer = null;
	UILabel detail_desc = null;

	UILabel lb_titleup = null;	//基本信息
	UILabel lb_titledown = null;    //公会宣言

	public override void setObj (GameObject obj)
	{
		base.setObj (obj);

		UIUtility.Control ("item", m_gameobj).SetActive (false);

		detail_icon = UIUtility.GetComponent<UISprite> (Trans, "detail_icon");
		detail_name = UIUtility.GetComponent<UILabel> (Trans, "detail_name");
		detail_num = UIUtility.GetComponent<UILabel> (Trans, "detail_num");
		detail_memer = UIUtility.GetComponent<UILabel> (Trans, "detail_memer");
		detail_desc = UIUtility.GetComponent<UILabel> (Trans, "detail_desc");

		lb_titleup = UIUtility.GetComponent<UILabel> (Trans, "titleup");
		lb_titledown = UIUtility.GetComponent<UILabel> (Trans, "titledown");


		itemGroup = new UILoopGroup<UnionMemberListItem, int> ();
		itemGroup.setObj (UIUtility.Control ("grid", m_gameobj));
	}

	public void RefreshContent (System.Action callBack = null)
	{
		showUnionList ();
		showUnionDetail ();
		if (callBack != null) {
			callBack ();
			callBack = null;
		}
		RefreshLabel ();
	}

	void showUnionList ()
	{
		// The rows come straight from the model's current role list, so the model must be loaded
		// before RefreshContent is called.
		itemDate = Singleton<UnionModel>.Instance.CurRoleList;
		itemGroup.DefaultRefresh (itemDate, true);
	}

	void showUnionDetail ()
	{
		// baseInfo is dereferenced without a null check, so CurUnionInfo must already be set when
		// this runs.
		GuildInfo baseInfo = Singleton<UnionModel>.Instance.CurUnionInfo;
		UIUtility.Safe_NGUI<UILabel> (ref detail_name, baseInfo.name);
		UIUtility.Safe_NGUI<UILabel> (ref detail_num, baseInfo.id);
		// The text is the translated prefix, the member count, a slash and the model's cap. For
		// example, 12 members with MaxPeople 30 gives "成员:12/30".
		UIUtility.Safe_NGUI<UILabel> (ref detail_memer, StrUtil.GetText ("成员:") + baseInfo.num + "/" + Singleton<UnionModel>.Instance.MaxPeople);
		UIUtility.Safe_NGUI<UILabel> (ref detail_desc, StrUtil.GetText (baseInfo.desc));
		UIUtility.Safe_NGUI<UISprite> (ref detail_icon, Singleton<UnionModel>.Instance.GetCurUnionIcon ());
	}

	public override void OnClick (GameObject obj)
	{
		base.OnClick (obj);
		// Clicks that pass the CanClick gate do nothing more on this page.
		if (!CanClick ()) {
			return;
		}
	}

	public override void RefreshLabel ()
	{
		base.RefreshLabel ();
		UIUtility.Safe_NGUI<UILabel> (ref lb_titleup, StrUtil.GetText ("基本信息"));
		UIUtility.Safe_NGUI<UILabel> (ref lb_titledown, StrUtil.GetText ("公会宣言"));
	}
}
