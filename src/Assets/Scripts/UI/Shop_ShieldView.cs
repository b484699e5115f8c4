/*
 * Shop screen for four shields, opened as a child view. Its arrays are parallel by index 0–3:
 * index i maps to ShieldType i+1 and to GlobalDefine.ShopShieldCDTimeArray[i]. GetAllUiData works
 * out each shield's cooldown from its last purchase time and stores availability in BtnActiveMap.
 * HideInactiveBtn then sets the tip text and a color or gray-scale shader from that map. Clicking
 * an available shield shows its confirm button. Confirming checks the diamond balance against the
 * cost label, then sends a buy request whose callback shows the home view.
 */
using UnityEngine;
public class Shop_ShieldView : ViewBase
{
    public GameObject CloseBtn;
 
    public UITable BuyShieldBtnTable;
    public GameObject[] BuyShieldBtnArray;
    public GameObject[] ConfirmBuyBtnArray;
		
    public UILabel[] BuyShieldCostDiamondLabelArray;
    public UITable[] BuyShieldCDTableArray; 
    public UILabel[] BuyShieldCDTipLabelArray;
    public UILabel[] BuyShieldCDValueLabelArray;
    public UITexture[] ShieldTextureArray;
    public UIPanel GoodsPanel;

    public Animation MainAnimation;

    /// <summary>
    /// Availability of each shield, filled by GetAllUiData. It starts all true, so every shield
    /// counts as available until the first refresh.
    /// </summary>
    public bool[]  BtnActiveMap = new bool[]{true,true,true,true};

    private static Shop_ShieldView m_instance;
    public override ViewType viewType
    {
        get { return ViewType.Shop_GardView; }
    } 
    public static Shop_ShieldView instance
    {
        get { return m_instance; }
    }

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
        Notification.Push(NotificationType.Sounds, 1, "scene music01");

        // This is the UI width at the current aspect ratio for a root height of RootHeight. The
        // clip region keeps that width and a height of 1200, and shifts its center by (ratio -
        // 2560)/2. A ratio of 2560 gives an offset of 0, and a ratio of 2160 moves it 200 units
        // left.
        float ratio = (GameManager.RootHeight * 1.0f * Screen.width / Screen.height);
        GoodsPanel.baseClipRegion = new Vector4((ratio - 2560f) / 2, 0, ratio, 1200f);
    }

    /// <summary>
    /// 绑定UI组件的各种事件侦听
    /// </summary>
    /// <returns></returns>
    public override bool BindUIEventListeners()
    {
        if (!base.BindUIEventListeners())
        {
            return false;
        }
        UIEventListener.Get(CloseBtn).onClick = OnClickCloseBtn;
        // The goods buttons are bound through reFreshBtnState. OnClickGoodsBtn also calls it to
        // restore a binding it cleared.
        reFreshBtnState();
        UIEventListener.Get(ConfirmBuyBtnArray[0]).onClick = OnClickConfirmBuyBtn0;
        UIEventListener.Get(ConfirmBuyBtnArray[1]).onClick = OnClickConfirmBuyBtn1;
        UIEventListener.Get(ConfirmBuyBtnArray[2]).onClick = OnClickConfirmBuyBtn2;
        UIEventListener.Get(ConfirmBuyBtnArray[3]).onClick = OnClickConfirmBuyBtn3;
        return true;
    }

    /// <summary>
    /// 解绑UI组件的各种事件侦听
    /// </summary>
    public override void UnbindUIEventListeners()
    {
        base.UnbindUIEventListeners();
        UIEventListener.Get(CloseBtn).onClick = null;
        UIEventListener.Get(BuyShieldBtnArray[0]).onClick = null;
        UIEventListener.Get(BuyShieldBtnArray[1]).onClick = null;
        UIEventListener.Get(BuyShieldBtnArray[2]).onClick = null;
        UIEventListener.Get(BuyShieldBtnArray[3]).onClick = null;

        UIEventListener.Get(ConfirmBuyBtnArray[0]).onClick = null;
        UIEventListener.Get(ConfirmBuyBtnArray[1]).onClick = null;
        UIEventListener.Get(ConfirmBuyBtnArray[2]).onClick = null;
        UIEventListener.Get(ConfirmBuyBtnArray[3]).onClick = null;
    }
     
    private void OnClickCloseBtn(GameObject go)
    {
        PlayBtnClickSound();
        ViewManager.instance.ShowLastView();
    }
    private void OnClickBuyTreasure0Btn(GameObject go)
    {
        PlayBtnClickSound();
        OnClickGoodsBtn(0);
    }
    private void OnClickConfirmBuyBtn0(GameObject go)
    {
        PlayBtnClickSound();
        OnClickBuyBtn(0);
    }
    private void OnClickBuyTreasure1Btn(GameObject go)
    {
        PlayBtnClickSound();
        OnClickGoodsBtn(1);
    }
    private void OnClickConfirmBuyBtn1(GameObject go)
    {
        PlayBtnClickSound();
        OnClickBuyBtn(1);
    }
    private void OnClickBuyTreasure2Btn(GameObject go)
    {
        PlayBtnClickSound();
        OnClickGoodsBtn(2);
    }
    private void OnClickConfirmBuyBtn2(GameObject go)
    {
        PlayBtnClickSound();
        OnClickBuyBtn(2);
    }
    private void OnClickBuyTreasure3Btn(GameObject go)
    {
        PlayBtnClickSound();
        OnClickGoodsBtn(3);
    }
    private void OnClickConfirmBuyBtn3(GameObject go)
    {
        PlayBtnClickSound();
        OnClickBuyBtn(3);
    }
    private void OnClickBuyBtn(int index)
    {
        // The price is read back from the label text, so the label must hold a plain integer;
        // anything else makes int.Parse throw.
        var cost = int.Parse(BuyShieldCostDiamondLabelArray[index].text);
        // If diamonds are short, this only logs a warning and sends no request.
        if (cost > Singleton<UserModel>.Instance.UserInfo.diamond)
        {
            DebugManager.Log("钻石不足！", DebugManager.DEBUG_TYPE.WARNING);
            return;
        }

        // Shield types on the request are 1-based, matching the ShieldType(i+1) used when reading
        // cooldowns.
        Singleton<NetMsgControl>.Instance.RequestBuyShield(index+1, () =>{
            ViewManager.instance.ShowView(ViewType.HomeView);
        });
        
    }
    private void OnClickGoodsBtn(int index)
    {
        // Hides every confirm button first, so at most one is visible after this call.
        for (int i = 0, count = ConfirmBuyBtnArray.Length; i < count; i++)
        {
            ConfirmBuyBtnArray[i].SetActive(false);
        }
        // Rebinding all goods buttons undoes a handler cleared by an earlier selection, so another
        // shield can be picked.
        reFreshBtnState();
        if (!BtnActiveMap[index])
        {
            DebugManager.AlertMsg("护盾暂不可用", true);
            return;
        }
        // Unbinds the selected goods button, so clicking it again does nothing until the next
        // reFreshBtnState.
        UIEventListener.Get(BuyShieldBtnArray[index]).onClick = null; 
        ConfirmBuyBtnArray[index].SetActive(true);
    }
    #region 数据UI处理
    /// <summary>
    /// 刷新这个界面的所有数据
    /// </summary>
    public override void GetAllUiData()
    {
        for (int i = 0, count = ConfirmBuyBtnArray.Length; i < count; i++)
        {
            ConfirmBuyBtnArray[i].SetActive(false);
            BuyShieldCDTipLabelArray[i].MakePixelPerfect();
            BuyShieldCDTableArray[i].Reposition(); 
        }
        for (int i = 0; i < BuyShieldCDValueLabelArray.Length; ++i)
        {
            // Negates the millisecond value from TimeUtility and divides it by 1000 to get whole
            // seconds for this shield type.
            var time = -(int)(TimeUtility.SrvTimeLastToLong(Singleton<UserModel>.Instance.GetShildLastBuyTime((ShieldType)(i+1))) / 1000);
            // The comparison is strict. With a 3600-second cooldown and 600 seconds elapsed, the
            // label shows 3000 seconds left and the shield is unavailable. At exactly 3600 it is
            // still unavailable, with 0 left. An available shield's label shows the full cooldown
            // length instead.
            if (time > GlobalDefine.ShopShieldCDTimeArray[i])
            {
                BuyShieldCDValueLabelArray[i].text = DataManager.instant.SecondIntToDateStr(GlobalDefine.ShopShieldCDTimeArray[i]);
                BtnActiveMap[i] = true;
            }
            else
            {
                BuyShieldCDValueLabelArray[i].text = DataManager.instant.SecondIntToDateStr(GlobalDefine.ShopShieldCDTimeArray[i]- time);
                BtnActiveMap[i] = false;   
            }
        }
        // This must run after BtnActiveMap is filled, because it reads the map.
        HideInactiveBtn();
    }
    private void reFreshBtnState()
    {
        for (int i = 0; i < BuyShieldBtnArray.Length; ++i)
        {
            switch (i)
            {
                case 0:
                    UIEventListener.Get(BuyShieldBtnArray[i]).onClick = OnClickBuyTreasure0Btn;
                    break;
                case 1:
                    UIEventListener.Get(BuyShieldBtnArray[i]).onClick = OnClickBuyTreasure1Btn;
                    break;
                case 2:
                    UIEventListener.Get(BuyShieldBtnArray[i]).onClick = OnClickBuyTreasure2Btn;
                    break;
                case 3:
                    UIEventListener.Get(BuyShieldBtnArray[i]).onClick = OnClickBuyTreasure3Btn;
                    break;
            }
        }
    }

    private void HideInactiveBtn()
    {
        // The loop runs over BtnActiveMap's length, so the tip, value, texture and table arrays
        // need at least that many entries. Unavailable shields are not hidden; they get the
        // waiting tip text and a gray-scale shader.
        for (int i = 0; i < BtnActiveMap.Length; ++i)
        {
            if (BtnActiveMap[i])
            {
                BuyShieldCDTipLabelArray[i].text = "冷却时间:";
                ShieldTextureArray[i].shader = Shader.Find("Unlit/Transparent Colored");
            }
            else
            {
                BuyShieldCDTipLabelArray[i].text = "下次购买前等待:";
                ShieldTextureArray[i].shader = Shader.Find("MyShader/TransparentColoredGrayScale");   
            }
            BuyShieldCDTipLabelArray[i].MakePixelPerfect();
            BuyShieldCDValueLabelArray[i].MakePixelPerfect();
            BuyShieldCDTableArray[i].Reposition();
        }
        // Repositioning after the labels change size keeps the layout and the scroll start in line
        // with the new text.
        BuyShieldBtnTable.Reposition();
        GoodsPanel.GetComponent<UIScrollView>().ResetPosition();
    }
    #endregion
}
