/*
 * Builds and drives one level entry on a scrollable level map. Create loads the prefab from
 * Resources, parents it under the scroll view and places it from an "x_y" string. Set then fills
 * its sprites, stars, label and reward number from the level's state. Clicking the item toggles
 * its info panel and first closes whichever item in NewSearchView.Instance.dic is active. Clicking
 * the change button requests a PVE start for the stored level and switches to attack mode once the
 * request's callback runs. Both clicks do nothing while the guide is showing.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
public class LevelItem : MonoBehaviour {

	public UILabel level;

	public UISprite dirSpr;

	public UISprite[] stars;

	public UILabel goldNum;

	public UILabel lb_Msg;

	public UILabel lb_changeBtn;

	public GameObject changeBtn;

	public GameObject info;

	public GameObject button;

	/// <summary>
	/// 0 marks a locked level; SetChosen opens the info panel only when this is 1.
	/// </summary>
	int state;

	int thisLevel;

	/// <summary>
	/// Mirrors info.activeSelf after each SetChosen, so other items can find and close the open
	/// one.
	/// </summary>
	public bool IsActive;

	void Start(){
		UIEventListener.Get (this.gameObject).onClick += SetChosen;
		UIEventListener.Get (changeBtn).onClick += delegate(GameObject obj) {

			if(Singleton<GuideModel>.Instance.showGuide)
			{
				return;
			}
			
            AttackMode.attackType = AttackType1.PVE;
            NewResultView.reslutMode = ResultMode.Search;
            //然后进入到战斗模式
            Singleton<NetMsgControl>.Instance.RequestPVEBegin(PVEModel.Instance.Info.type, thisLevel, () =>
            {
                PVEModel.Instance.Level = thisLevel;
                Singleton<UIMgr>.Instance.CloseUI(UIPanelName.NewSearchView);
                AttackMode.attackType = AttackType1.PVE;
                DataManager.instant.TransformMode(TransformModeType.ToNormalAttackMode);
            }, true);

		};
	}

	public void Set(int state ,int _level, int star, int type,int canget ){
		this.state = state;
		thisLevel = _level;

		// A locked level hides its button and number, and its icon uses the lock variant of the
		// ordinary (type 1) or elite sprite.
		if (state == 0) {
			if(type == 1)
			{
				dirSpr.spriteName = "pve_ordinaryCheckpointLock_icon";
			}else
			{
				dirSpr.spriteName = "pve_eliteCheckpointLock_icon";
			}
			button.gameObject.SetActive (false);
			level.gameObject.SetActive(false);
		} else {
			if(type == 1)
			{
				dirSpr.spriteName = "pve_ordinaryCheckpoint_icon";
			}else
			{
				dirSpr.spriteName = "pve_eliteCheckpoint_icon";
			}
			button.gameObject.SetActive (true);
			level.gameObject.SetActive(true);
		}
		level.text = _level.ToString ();
		// Expects at least three star sprites; star 2 lights stars 0 and 1, and any value of 3 or
		// more lights all three.
		for (int i = 0; i < 3; i++) {
			if(i < star)
			{
				stars[i].spriteName = "common_star_icon";
			}else
			{
				stars[i].spriteName = "common_starOff_icon";
			}
		}
		goldNum.text = canget.ToString ();

		lb_changeBtn.text = StrUtil.GetText ("可获得资源:");
		lb_Msg.text = StrUtil.GetText ("挑战");

	}

	public void Reset(){
		if (info != null) {
			info.SetActive (false);
		}
		IsActive = false;
	}
	
	public void SetChosen(GameObject go){

		Notification.Push(NotificationType.Sounds, SoundsEvent.PlaySound, "clickBtn");

		if(Singleton<GuideModel>.Instance.showGuide)
		{
			return;
		}
		
		LevelItem currentActive = null;
		// The item that was open is reset first, including this one, so at most one info panel
		// stays open.
		foreach (var item in NewSearchView.Instance.dic.Values) {
			if(item.IsActive){
				currentActive = item;
			}
		}

		if (currentActive != null) {
			currentActive.Reset();
		}

		// After the reset this panel is normally hidden, so an unlocked item opens (even on a
		// repeat click) and a locked one shows the alert.
		bool isActive = !info.activeSelf && state == 1;
		info.SetActive(isActive);
		if(!isActive){
			DebugManager.AlertMsg("请先通过前一个关卡",true);
		}
		IsActive = info.activeSelf;
	}

	public static LevelItem Create(UIScrollView v,string pos){
		GameObject go = Instantiate(Resources.Load("UI/Level")) as GameObject;
		go.transform.SetParent(v.transform,false);
		var strArr = pos.Split ('_');
		// "!" stands for a minus sign, so "120_!45" places the item at (120, -45).
		int x = int.Parse (strArr [0].Replace ("!", "-"));
		int y = int.Parse (strArr [1].Replace ("!", "-")); 
		go.transform.localPosition = new Vector3 (x, y, 0);
		UIDragScrollView scrview = go.GetComponent<UIDragScrollView> ();
		scrview.scrollView = v;
		return go.GetComponent<LevelItem> ();
	}
}
