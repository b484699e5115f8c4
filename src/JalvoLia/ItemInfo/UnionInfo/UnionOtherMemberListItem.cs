/*
 * Draws one row of a guild member ranking from a GuildRoleInfo. setObj caches the row's child
 * widgets and its "nor" and "choose" background objects. Refresh fills the row from the data and
 * the zero-based dataIndex. OnClick sends clicks on the row root to ShowPopup.
 */
using UnityEngine;
public class UnionOtherMemberListItem : LoopItemBase
{
	UITexture head = null;
	UISprite rank_icon = null;
	UILabel rank_num = null;
	GameObject other = null;
	GameObject myself = null;
	UILabel label_post = null;
	UILabel Label_name = null;
	UILabel Label_state = null;
	UILabel cap_num = null;

	public GuildRoleInfo itemInfo = null;
	public override void setObj (GameObject obj)
	{
		base.setObj (obj);
		head = UIUtility.GetComponent<UITexture> (Trans, "head");
		rank_icon = UIUtility.GetComponent<UISprite> (Trans, "rank_icon");
		rank_num = UIUtility.GetComponent<UILabel> (Trans, "rank_num");
		label_post = UIUtility.GetComponent<UILabel> (Trans, "label_post");
		Label_name = UIUtility.GetComponent<UILabel> (Trans, "Label_name");
		Label_state = UIUtility.GetComponent<UILabel> (Trans, "Label_state");
		cap_num = UIUtility.GetComponent<UILabel> (Trans, "cap_num");

		other = UIUtility.Control ("nor", m_gameobj);
		myself = UIUtility.Control ("choose", m_gameobj);
	}

	public override void Refresh<T> (T data)
	{
		base.Refresh<T> (data);
		// The data must be a GuildRoleInfo; with any other type, the as cast yields null and the
		// next line throws.
		itemInfo = data as GuildRoleInfo;
		UIUtility.Safe_NGUI<UILabel> (ref label_post, Singleton<UnionModel>.Instance.GetJobNameByPost (itemInfo.position));
		UIUtility.Safe_NGUI<UILabel> (ref Label_name, itemInfo.name);
		UIUtility.Safe_NGUI<UILabel> (ref cap_num, itemInfo.cup);
		UIUtility.Safe_NGUI<UILabel> (ref Label_state, itemInfo.id);
		// dataIndex is zero-based, so the first row reads "第1名" and requests the rank-1 icon.
		UIUtility.Safe_NGUI<UILabel> (ref rank_num, string.Format ("第{0}名", dataIndex + 1));
		UIUtility.Safe_NGUI<UISprite> (ref rank_icon, GameConst.GetRankIconByIdx (dataIndex + 1));

		UIUtility.Snap_Sprite (rank_icon, 1f);
		Singleton<IconModel>.Instance.SetHeadTextrueByUrl (ref head, itemInfo.pic, itemInfo.id);

		// Exactly one background is active: "choose" on the logged-in user's own row and "nor" on
		// every other row.
		other.SetActive (itemInfo.id != Singleton<UserModel>.Instance.UserId);
		myself.SetActive (itemInfo.id == Singleton<UserModel>.Instance.UserId);

		// Only dataIndex 0 to 2 show the medal icon, and their rank number drops to y -60.5. For
		// example, dataIndex 3 shows "第4名" at y -10 with no icon.
		rank_icon.gameObject.SetActive (dataIndex < 3);
		if (dataIndex < 3) {
			rank_num.transform.localPosition = new Vector3 (-5, -60.5f, 0);
		} else {
			rank_num.transform.localPosition = new Vector3 (-5, -10, 0);
		}
	}

	void ShowPopup ()
	{
	}

	public override void OnClick (GameObject obj)
	{
		base.OnClick (obj);
		if (!CanClick ()) {
			return;
		}
		// Only a click on the row's root object opens the popup; clicks on child objects go no
		// further.
		if (obj.Equals (m_gameobj)) {
			ShowPopup ();
		}
	}
}
