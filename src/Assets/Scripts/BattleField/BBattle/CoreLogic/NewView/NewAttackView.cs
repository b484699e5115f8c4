/*
 * Holds two NGUI behaviours. ExpressionItem is a clickable icon that keeps a single chosen item
 * among the values of NewRemindView.Instance.express and reports the new choice through a
 * callback. NewAttackView is the panel shown before an attack. Init looks up its widgets by child
 * name, and AddEventListener sends every button click to OnClick. ShowUI resets per-showing state,
 * and Refresh fills the labels for either PVP or PVE according to AttackMode.attackType. OnClick
 * sends Back to home mode, sends Begin either to a begin-battle request or to the unlock view, and
 * sends Next to an opponent search.
 */
using UnityEngine;
using System;

public class ExpressionItem : MonoBehaviour
{
    public UITexture tt;
    public int id;
    public bool isChosen;
    /// <summary>
    /// Marker object shown only while this item is chosen; SetChosen and Reset toggle it together
    /// with isChosen.
    /// </summary>
    public GameObject gou;

    Action<ExpressionItem> callback;

    /// <summary>
    /// Loads the texture from Resources under "Texture/" plus the given name and stores the
    /// callback that SetChosen invokes. The click handler is added with +=, so each call adds
    /// another subscription.
    /// </summary>
    public void SetTex(int id, string texture, Action<ExpressionItem> cb)
    {
        this.id = id;
        this.tt.mainTexture = Resources.Load<Texture>("Texture/" + texture);
        callback = cb;
        UIEventListener.Get(gameObject).onClick += SetChosen;
    }

    /// <summary>
    /// Requires SetTex to have run first, because callback is invoked unguarded. The loop resets
    /// only the first chosen item it finds, which keeps at most one item chosen as long as every
    /// selection goes through this method. That found item may be this one, which is then re-marked
    /// below.
    /// </summary>
    public void SetChosen(GameObject g)
    {
        ExpressionItem p = null;
        Notification.Push(NotificationType.Sounds, SoundsEvent.PlaySound, "clickBtn");
        foreach(var v in NewRemindView.Instance.express.Values)
        {
            if (v.isChosen)
            {
                p = v;
                break;
            }
        }
        if(p != null)
        {
            p.Reset();
        }
        
        // The flag is set before the callback runs, so the callback already sees this item as
        // chosen; the marker is shown only afterwards.
        isChosen = true;
        callback(this);
        gou.SetActive(isChosen);
    }

    public void Reset()
    {
        gou.SetActive(false);
        isChosen = false;
    }

    /// <summary>
    /// The prefab must carry an ExpressionItem component. Passing false to SetParent keeps the
    /// prefab's local position, rotation and scale under the new parent.
    /// </summary>
    public static ExpressionItem Create(GameObject pre,Transform par)
    {
        ExpressionItem result = Instantiate(pre).GetComponent<ExpressionItem>();
        result.transform.SetParent(par, false);
        return result;
    }
}

public class NewAttackView : APanelBase
{
    /// <summary>
    /// Used only while the guide is active to decide whether ShowUI shows ConfirmTip.
    /// CloseConfirmTip clears it, so later showings during the guide keep the tip hidden.
    /// </summary>
    public bool GuideShow = true;

    UILabel Label_OpponentName;
    UILabel Label_OpponentId;
    UILabel Label_DamagePerStep;
    UILabel Label_OpponentCup;
    UILabel Label_CanGetCup;
    UILabel Label_CanGetGold;
    UILabel Label_CanGetGoldPVE;
    UILabel Label_Title;

    GameObject Button_BeginBattle;
    GameObject Button_Back;
    GameObject Button_Next;

    public GameObject ConfirmTip;
    UITable table;
    UILabel NextCost;

    UITexture head;

    /// <summary>
    /// Set once the blood bag has been created and the begin request sent. A repeated Begin click
    /// therefore does nothing until ShowUI clears it.
    /// </summary>
    bool isCreateHp;
    GameObject MatcherBar;
    GameObject MatcherCupBar;
    GameObject Account_Cup;


    UILabel Label_back;
    UILabel Label_next;
    UILabel Label_reward;
    UILabel Label_confirm;

    public NewAttackView()
    {
        isCommon = true;
    }

    public static NewAttackView Instance
    {
        get
        {
            return Singleton<NewAttackView>.Instance;
        }
    }

    public override void Init()
    {
        base.Init();

        Label_OpponentName = UIUtility.GetComponent<UILabel>(Trans, "Label_OpponentName");
        Label_OpponentId = UIUtility.GetComponent<UILabel>(Trans, "Label_OpponentId");
        Label_DamagePerStep = UIUtility.GetComponent<UILabel>(Trans, "Label_DamagePerStep");
        Label_OpponentCup = UIUtility.GetComponent<UILabel>(Trans, "Label_OpponentCup");
        Label_CanGetCup = UIUtility.GetComponent<UILabel>(Trans, "Label_CanGetCup");
        Label_CanGetGold = UIUtility.GetComponent<UILabel>(Trans, "Label_CanGetGold");
        Label_CanGetGoldPVE = GetComponent<UILabel>("Label_CanGetGoldPVE");
        Label_Title = UIUtility.GetComponent<UILabel>(Trans, "Label_Title");

        head = UIUtility.GetComponent<UITexture>(Trans, "Head");

        Button_BeginBattle = Control("Button_BeginBattle");

        Button_Back = Control("Button_Back");
        Button_Next = Control("Button_Next");
        MatcherBar = Control("MatcherBar");
        MatcherCupBar = Control("MatcherCupBar");
        Account_Cup = Control("Account_Cup");

        NextCost = GetComponent<UILabel>("NextCost");

        ConfirmTip = UIUtility.Control("ConfirmTip", m_gameobj);
        table = ConfirmTip.GetComponent<UITable>();

        // The button labels are searched under the button transforms, so Button_Back and
        // Button_Next must already be assigned above.
        Label_back = UIUtility.GetComponent<UILabel>(Button_Back.transform, "Label");
        Label_next = UIUtility.GetComponent<UILabel>(Button_Next.transform, "Label");
        Label_reward = UIUtility.GetComponent<UILabel>(Trans, "tip");
        Label_confirm = UIUtility.GetComponent<UILabel>(ConfirmTip.transform, "Label");

        // Registers a cup account display on this panel, and its listeners are bound with the
        // panel's own.
        accountGroup.AddAccounts(AccountType.Cup, AccountBaseGroup.CreateAccountItem(AccountType.Cup, m_gameobj));

    }

    public override void AddEventListener()
    {
        base.AddEventListener();
        UIUtility.BindClickEvent(Button_BeginBattle, OnClick);
        UIUtility.BindClickEvent(Button_Back, OnClick);
        UIUtility.BindClickEvent(Button_Next, OnClick);

        accountGroup.AddEventListener();
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(Button_BeginBattle);
        UIUtility.RemoveClickEvent(Button_Back);
        UIUtility.RemoveClickEvent(Button_Next);

        accountGroup.RemoveEventListener();
    }

    public override void ShowUI(string uiName, bool isPlayTween = true)
    {
        base.ShowUI(uiName, isPlayTween);
        Notification.Push(NotificationType.Sounds, (int)SoundsEvent.PlaySound, "scene music02");

        if (Singleton<GuideModel>.Instance.showGuide)
        {
            ConfirmTip.SetActive(GuideShow);
        }
        else
        {
            ConfirmTip.SetActive(true);
        }

        isCreateHp = false;

        // Table layout is deferred by 0.01 seconds, so it runs after ConfirmTip's active state has
        // been set above.
        DataManager.instant.DelayFuncHandle(0.01f, () => { table.Reposition(); });

        RefreshLabel();
    }

    public void CloseConfirmTip()
    {
        GuideShow = false;
        ConfirmTip.SetActive(false);
    }

    public override void Refresh()
    {
        base.Refresh();

        // The opponent fields, title, cup reward and next-search cost are written only in PVP. In
        // PVE these labels keep whatever they last showed, or are hidden below.
        if (AttackMode.attackType == AttackType1.PVP)
        {
            UIUtility.Safe_NGUI<UILabel>(ref Label_OpponentName, Singleton<PlayerModel>.Instance.Name);
            UIUtility.Safe_NGUI<UILabel>(ref Label_OpponentId, Singleton<PlayerModel>.Instance.Id);
            UIUtility.Safe_NGUI<UILabel>(ref Label_DamagePerStep, Singleton<PlayerModel>.Instance.CostLifePerStep);
            Singleton<IconModel>.Instance.SetHeadTextrueByUrl(ref head, Singleton<PlayerModel>.Instance.PlayerInfo.image, Singleton<PlayerModel>.Instance.PlayerInfo.uid);
            UIUtility.Safe_NGUI<UILabel>(ref Label_Title, StrUtil.GetText("{0}的家园", Singleton<PlayerModel>.Instance.Name));
            ShowTitleLabel();

            UIUtility.Safe_NGUI<UILabel>(ref Label_OpponentCup, Singleton<PlayerModel>.Instance.PlayerInfo.tmpcup);
            // The step damage is divided by 10 and floored for display, so a value of 57 shows as
            // 5.
            UIUtility.Safe_NGUI<UILabel>(ref Label_DamagePerStep, Mathf.FloorToInt(Singleton<MapModel>.Instance.GetCurDamagePerStep() / 10));
            Notification.Push(NotificationType.Sounds, (int)SoundsEvent.PlaySound, "scene music02");
            // A direct match shows 0 cups. Otherwise the fourth entry of rewardList is read, so
            // that list needs at least four entries.
            UIUtility.Safe_NGUI<UILabel>(ref Label_CanGetCup, Singleton<PlayerModel>.Instance.Attack_Type == AttackType.DirectMatch ? 0 : Singleton<PlayerModel>.Instance.PlayerInfo.rewardList[3].cup);
            Singleton<TCommonNumberSettingManager>.Instance.GetAllItem();
            UIUtility.Safe_NGUI<UILabel>(ref NextCost, CityInterface.GetNumberSettingValue(NumsettingType.MapCostAndLevel, Singleton<UserModel>.Instance.MapLevel));
        }

        MatcherBar.SetActive(AttackMode.attackType == AttackType1.PVP);
        MatcherCupBar.SetActive(AttackMode.attackType == AttackType1.PVP);
        // Next is offered only in PVP and never for a direct match, because a direct match has a
        // fixed opponent.
        Button_Next.SetActive(AttackMode.attackType == AttackType1.PVP && !(Singleton<PlayerModel>.Instance.Attack_Type == AttackType.DirectMatch));
        Account_Cup.SetActive(AttackMode.attackType == AttackType1.PVP);
        Label_CanGetCup.gameObject.SetActive(AttackMode.attackType == AttackType1.PVP);

        if (AttackMode.attackType == AttackType1.PVE)
        {
            Label_CanGetGold.gameObject.SetActive(false);
            Label_CanGetGoldPVE.gameObject.SetActive(true);
            // The PVE reward shown is the item count of the first reward entry of the current PVE
            // begin data.
            Label_CanGetGoldPVE.text = PVEModel.Instance.Begin.reward[0].itemNum.ToString();
            Label_Title.gameObject.SetActive(false);
        }
        else
        {
            Label_CanGetGoldPVE.gameObject.SetActive(false);
            Label_CanGetGold.gameObject.SetActive(true);
            UIUtility.Safe_NGUI<UILabel>(ref Label_CanGetGold, (Singleton<PlayerModel>.Instance.Attack_Type == AttackType.DirectMatch ? 0 : Singleton<PlayerModel>.Instance.PlayerInfo.rewardList[3].gold));
            Label_Title.gameObject.SetActive(true);
        }

        // Written for both modes after the branches, so this is the value the label finally shows.
        Label_DamagePerStep.text = Mathf.FloorToInt(Singleton<MapModel>.Instance.GetCurDamagePerStep() / 10).ToString();
    }

    public void RefreshData(int starNum)
    {
    }

    /// <summary>
    /// Restarts every tweener on the title from its start, so the title animation replays each time
    /// it is called.
    /// </summary>
    public void ShowTitleLabel()
    {
        foreach (var tween in Label_Title.GetComponents<UITweener>())
        {
            tween.ResetToBeginning();
            tween.PlayForward();
        }
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        // Clicks pass through the base handler first and are then dropped when CanClick refuses
        // them.
        if (!CanClick())
        {
            return;
        }

        if (obj.Equals(Button_Back))
        {
            CloseUI();
            DataManager.instant.TransformMode(TransformModeType.ToHomeMode);
        }
        else if (obj.Equals(Button_BeginBattle))
        {
            Singleton<PlayerModel>.Instance.LocalCostStone = false;
            
            // Only a direct match outside PVE starts a battle from here. Every other case,
            // including all of PVE, hides the tip and opens the unlock view instead.
            if (Singleton<PlayerModel>.Instance.Attack_Type == AttackType.DirectMatch && AttackMode.attackType != AttackType1.PVE)
            {
                ConfirmTip.SetActive(false);

	            // The tip is already hidden at this point, so a missing attack mode leaves the
	            // panel without its tip and without starting anything.
	            if (AttackMode.instant == null)
                {
                    return;
                }
                Singleton<PlayerModel>.Instance.LocalCostStone = false;
			    
	            if(!isCreateHp)
                {
				    // 创建血包
				    Vector2 pos =  DataManager.instant.GetItemFPos();
				    // One position drives three things: it is stored on the player model, the bag
				    // is spawned there, and it is sent as "x,y" text. For example, (3,7) becomes
				    // "3,7".
				    Singleton<PlayerModel>.Instance.LocalBloodBag = pos;
				    AttackMode.instant.CreateBloodBag(pos);
				    isCreateHp = true;
					
		            Singleton<NetMsgControl>.Instance.RequestBeginBattle(Singleton<PlayerModel>.Instance.Id, 
					    string.Format("{0},{1}", pos.x, pos.y) ,
					    ()=>{
                            // Runs only when the begin request reports success. The attacking view
                            // is shown first, and isEnter is set before BeginBattle is called.
                            Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewAttackingView, null, null, true, false);
                            AttackMode.instant.isEnter = true;
                            AttackMode.instant.BeginBattle();
                        });
                }
            }
            else
            {
                ConfirmTip.SetActive(false);
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.NewUnlockView);
            }
        }
        else if (obj.Equals(Button_Next))
        {
            BattleInterface.NormalSearchOpponet();
        }
    }

    /// <summary>
    /// Each label gets the localized text for a fixed source-language key, so changing a key string
    /// changes which translation is looked up.
    /// </summary>
    public override void RefreshLabel()
    {
        base.RefreshLabel();

        UIUtility.Safe_NGUI<UILabel>(ref Label_back, StrUtil.GetText("返回"));
        UIUtility.Safe_NGUI<UILabel>(ref Label_next, StrUtil.GetText("下一个"));
        UIUtility.Safe_NGUI<UILabel>(ref Label_reward, StrUtil.GetText("可获得奖励:"));
        UIUtility.Safe_NGUI<UILabel>(ref Label_confirm, StrUtil.GetText("点击闯入"));
    }
}
