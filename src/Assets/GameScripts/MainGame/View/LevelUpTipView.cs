/*
 * Level-up preview child view: on opening, GetAllUiData shows the resource rewards and the item
 * list for the level the cup count reaches, plus the box art for the current and target levels.
 * Close returns to the previous view. Confirm requests the map advance and, once the request
 * answers, loads edit mode with the level-up flags set.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelUpTipView : ViewBase
{
    public override ViewType viewType
    {
        get { return ViewType.LevelUpTipView; }
    }

    public static LevelUpTipView instance
    {
        get
        {
            return m_instance;
        }
    }

    public GameObject CloseBtn;

    public Animation MainAnimation;

    private static LevelUpTipView m_instance;

    public GameObject AwardPrefab;

    public UITable Row1Table;
    public UILabel AwardGoldLabel;
    public UILabel AwardStoneLabel;
    public UILabel AwardDiamondLabel;



    public UITable Row2Table;
    public UIScrollView Row2ScrollView;
    public UISprite box1;
    public UISprite box2;
    public GameObject confirmBtn;

    protected override void Awake()
    {
        base.Awake();
        m_instance = this;
    }

    protected override void Start()
    {
        base.Start();
    }

    public override void BeginShowViewAsChildView(ViewBase parentView, bool isAddDepth = true)
    {

        base.BeginShowViewAsChildView(parentView, isAddDepth);
        GetAllUiData();
        Notification.Push<string>(NotificationType.Sounds, 1, "scene music01");
    }

    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
        {
            return false;
        }
        UIEventListener.Get(CloseBtn).onClick = OnClickCloseBtn;
        UIEventListener.Get(confirmBtn).onClick = OnClickConfirmBtn;
        return true;
    }

    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(CloseBtn).onClick = null;
        UIEventListener.Get(confirmBtn).onClick = null;
    }

    void OnClickCloseBtn(GameObject go)
    {
        PlayBtnClickSound();
        ViewManager.instance.ShowLastView();
    }

    void OnClickConfirmBtn(GameObject go)
    {
        PlayBtnClickSound();
        // Marks this edit as a level-up map change, the opposite of HomeView's edit button
        // (EditType.Edit, isLevelUpEdit false); edit mode is loaded only in RequestAdvanceMap's
        // callback.
        DataManager.instant.isLevelUpEdit = true;
        Singleton<MapModel>.Instance.EditType = EditType.TestChangeMap;
        Singleton<NetMsgControl>.Instance.RequestAdvanceMap(()=> { 
            StartCoroutine(LoadingView.instance.AsynLoadModeAndView(ModeType.editMode, ViewType.EditView));
        });

        
    }

    public override void GetAllUiData()
    {
        // Earlier reward items are destroyed first, so reopening the view doesn't stack them.
        Row2Table.transform.DestroyChildren();
        int cupInt = Singleton<UserModel>.Instance.Cup;
        // The target level comes from cups the same way as in HomeView; for example, 650 cups
        // gives 1 + 2 = 3.
        int _temp = 1 + cupInt / 300;


        int awardGold, awardStone, awardDiamond;
        DataManager.instant.GetLevelUpAward(_temp, out awardGold, out awardStone, out awardDiamond);

        AwardGoldLabel.text = "X" + awardGold.ToString();
        AwardGoldLabel.MakePixelPerfect();

        AwardStoneLabel.text = "X" + awardStone.ToString();
        AwardStoneLabel.MakePixelPerfect();

        AwardDiamondLabel.text = "X" + awardDiamond.ToString();
        AwardDiamondLabel.MakePixelPerfect();

        //Gard
        List<Shop_GardView.BtnBean> awardList = new List<Shop_GardView.BtnBean>();
        // Fills awardList for the range from the user's ulevel to the target level, and one row
        // item is built per entry.
        DataManager.instant.CheckUnlcok(DataManager.instant.homeLocalData.ulevel, _temp, ref awardList);

        for (int i = 0; i < awardList.Count; i++)
        {
            GameObject Bar = (GameObject)Instantiate(AwardPrefab, new Vector3(0, 0, 0), Quaternion.identity, Row2Table.transform);
            // UIDragScrollView lets a drag on an item scroll Row2ScrollView.
            Bar.AddComponent<UIDragScrollView>().scrollView = Row2ScrollView;
            Bar.GetComponent<UISprite>().spriteName = "levelup_gard_bg";
            Bar.GetComponent<UISprite>().MakePixelPerfect();
            Award AwardT = Bar.GetComponent<Award>();

            TSkin currSkin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin((int)awardList[i].type);
            AwardT.awardLabelText = string.Empty;
            // The item image is named from the entry's type and its default skin id; for example,
            // type 3 with skin 7 gives upgrade_3_7.
            AwardT.awardSpriteName = string.Format("upgrade_{0}_{1}", (int)awardList[i].type, currSkin.ID);

            AwardT.awardSprite.spriteName = AwardT.awardSpriteName;
            AwardT.awardSprite.MakePixelPerfect();
            // Scaled to 1.5 times its pixel-perfect size and truncated to int, so 41 by 60 becomes
            // 61 by 90.
            AwardT.awardSprite.width = (int)(AwardT.awardSprite.width * 1.5f);
            AwardT.awardSprite.height = (int)(AwardT.awardSprite.height * 1.5f);
        }



        box1.spriteName = "box_bg_" + Singleton<UserModel>.Instance.MapLevel.ToString();
        box2.spriteName = "box_bg_" + _temp.ToString();
        // The tables are repositioned once all children exist, and the scroll view is reset to its
        // starting position.
        Row1Table.Reposition();
        Row2Table.Reposition();
        Row2ScrollView.ResetPosition();
    }




}
