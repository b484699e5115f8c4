/*
 * Renders one defense record in the being-attacked list. Refresh casts the data to
 * DefenseRecordInfo and shows its name and head image. It picks one of three result panels from
 * the status field and lights up to three stars from the start field. Each panel and each filled
 * star is hidden first, so a reused item never keeps the state of an earlier record.
 */
using UnityEngine;
	/// <summary>
	/// 被攻击item
	/// </summary>
	public class BeAttackItemUI : AItemBase
	{
		private UITexture head;
		private UILabel Label_Name;
		private GameObject shield;
		private UILabel lb_shield;
		private GameObject friend;
		private UILabel lb_friend;
		private GameObject lost;
		private UILabel lostgold;
		private UILabel lostcup;
		//抢夺状态时需要显示的星星
		private GameObject noneStar1;
		private GameObject hasStar1;
		private GameObject noneStar2;
		private GameObject hasStar2;
		private GameObject noneStar3;
		private GameObject hasStar3;


		public BeAttackItemUI () {}

		public override void setObj(GameObject obj)
		{
			base.setObj(obj);
            head = UIUtility.GetComponent<UITexture>(Trans, "Head");
			Label_Name = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
			shield = UIUtility.Control("ShieldIcon", m_gameobj);
			lost = UIUtility.Control("Lostthing", m_gameobj);
			friend = UIUtility.Control("Friend" , m_gameobj);
			lostgold = UIUtility.GetComponent<UILabel>(Trans,"Label_LostGold");
			lostcup = UIUtility.GetComponent<UILabel>(Trans,"Label_GetCup");
			noneStar1 = UIUtility.Control("Item_Star1_2", m_gameobj);
			hasStar1 = UIUtility.Control("Item_Star1_1", m_gameobj);
			noneStar2 = UIUtility.Control("Item_Star2_2", m_gameobj);
			hasStar2 = UIUtility.Control("Item_Star2_1", m_gameobj);
			noneStar3 = UIUtility.Control("Item_Star3_2", m_gameobj);
			hasStar3 = UIUtility.Control("Item_Star3_1", m_gameobj);
			// These labels are children named "Label" under the friend and shield objects, so
			// those two objects must be found first.
			lb_friend = UIUtility.GetComponent<UILabel>(friend.transform, "Label");
			lb_shield = UIUtility.GetComponent<UILabel>(shield.transform, "Label");
		}

		DefenseRecordInfo record;
		public override void Refresh<T>(T data)
		{
			base.Refresh(data);
			record = data as DefenseRecordInfo;
            UIUtility.Safe_NGUI(ref Label_Name, record.name);
            Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, record.image, record.uid);
			friend.SetActive(false);
			lost.SetActive(false);
			shield.SetActive(false);
			// Status 0 shows the loss panel with the gold and cup values, 1 shows the shield panel
			// and 2 the friend panel; any other value leaves all three hidden.
			switch(record.status)
			{
			case 0:
				lost.SetActive(true);
				UIUtility.Safe_NGUI(ref lostgold, record.gold);
				UIUtility.Safe_NGUI(ref lostcup, record.cup);
				break;
			case 1:
				shield.SetActive(true);
				break;
			case 2:
				friend.SetActive(true);
				break;
			default:
				break;
			}
			hasStar1.SetActive(false);
			hasStar2.SetActive(false);
			hasStar3.SetActive(false);
			// The start value is a star count: for example 2 turns on the first and second filled
			// stars, while 0 or any value above 3 shows no filled star.
			switch(record.start)
			{
			case 0:
				break;
			case 1:
				hasStar1.SetActive(true);
				break;
			case 2:
				hasStar1.SetActive(true);
				hasStar2.SetActive(true);
				break;
			case 3:
				hasStar1.SetActive(true);
				hasStar2.SetActive(true);
				hasStar3.SetActive(true);
				break;
			default:
				break;
			}
			// The friend and shield hint texts are set on every refresh, even while their panels
			// are hidden.
			UIUtility.Safe_NGUI(ref lb_friend, StrUtil.GetText("好友切磋零损失"));
			UIUtility.Safe_NGUI(ref lb_shield, StrUtil.GetText("护盾期间零损失"));
		}

	}
