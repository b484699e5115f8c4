/*
 * Panel form of the share card, reached through the singleton Instance. Init resolves the widgets,
 * and AddEventListener/RemoveEventListener bind and unbind the two buttons. Refresh applies
 * ShareModel state: it loads the background synchronously, shows the two-digit value and the
 * get/done labels, and builds the skin tip from the sharing reward. When opening finishes, an
 * already-shared state (State > 0) only loads the head. Otherwise the page area is captured, and
 * Get and Tip are then revealed. Pressing Get in State 0 shares the captured image through
 * WXSdkAndroidConnector; any other State shows an alert instead.
 */
using System;
using UnityEngine;
public class ActiveShareView : APanelBase
{

    public static ActiveShareView Instance
    {
        get
        {
            return Singleton<ActiveShareView>.Instance;
        }
    }


    public UITexture active_Share;
    private UISprite num1;
    private UISprite num2;
    private UnityEngine.GameObject sprite_Share;
    private UnityEngine.GameObject sprite_done;
    private UnityEngine.GameObject Button_Close;
    private UnityEngine.GameObject Button_Get;

    private UIWidget widget;
    private UIWidget leftdown;
    private UIWidget rightup;

    private UILabel Label_Tip;
    private UnityEngine.GameObject Tip;
    private Material IconMat;
    private UILabel lb_get;
    private UILabel lb_done;



    public ActiveShareView()
    {
        this.isFilm = true;

    }
    public override void Init()
    {
        base.Init();
        // active_Share and widget are two components read from the same child object.
        active_Share = this.GetComponent<UITexture>("active_Share");
        widget = this.GetComponent<UIWidget>("active_Share");
        num1 = this.GetComponent<UISprite>("sprite_num1");
        num2 = this.GetComponent<UISprite>("sprite_num2");
        Button_Get = Control("Button_Get");
        sprite_Share = Control("sprite_get");
        sprite_done = Control("sprite_isdone");
        Button_Close = Control("Button_Close");
        Tip = this.Control("Tip");


        leftdown = this.GetComponent<UIWidget>("leftdown");
        rightup = this.GetComponent<UIWidget>("rightup");
        IconMat = this.GetComponent<MeshRenderer>("headIcon").material;

        // Label_Tip is filled only by setLabelInfo, when a matching skin is found.
        Label_Tip = GetComponent<UILabel>("Label_Tip");


        lb_get = sprite_Share.GetComponent<UILabel>();
        lb_done = sprite_done.GetComponent<UILabel>();

    }

    public override void AddEventListener()
    {
        base.AddEventListener();

        Button_Get.BindClickEvent(OnClick);
        Button_Close.BindClickEvent(OnClick);
    }

    public override void RemoveEventListener()
    {
        base.RemoveEventListener();
        // Unbinding mirrors AddEventListener, so the buttons hold no click handler while the
        // listeners are removed.
        Button_Get.RemoveClickEvent();
        Button_Close.RemoveClickEvent();
    }

    public override void Refresh()
    {
        base.Refresh();

        // In State 0, Get and Tip start hidden and only the capture callback in OnOpenOverEvent
        // reveals them, so Get cannot be pressed before an image exists.
        Button_Get.SetActive(Singleton<ShareModel>.Instance.State > 0);
        Tip.SetActive(Singleton<ShareModel>.Instance.State > 0);

        SetTextureById(Singleton<ShareModel>.Instance.activeID);
        // Same two-digit split as the card: value 42 gives "evaluate_bg_4" and "evaluate_bg_2".
        UIUtility.Safe_NGUI(ref num1, getNumIcon(Singleton<ShareModel>.Instance.value / 10));
        UIUtility.Safe_NGUI(ref num2, getNumIcon(Singleton<ShareModel>.Instance.value % 10));
        sprite_Share.SetActive(Singleton<ShareModel>.Instance.State == 0);
        sprite_done.SetActive(Singleton<ShareModel>.Instance.State > 0);
        setLabelInfo();

        UIUtility.Safe_NGUI(ref lb_get, StrUtil.GetText("分享领皮肤"));
        UIUtility.Safe_NGUI(ref lb_done, StrUtil.GetText("分享"));


    }
    private void setLabelInfo()
    {
        TEvaluationSharing sharingInfo = TEvaluationSharingManager.Instance.GetItem(Singleton<ShareModel>.Instance.activeID);
        // The reward string is split on '_' and its second piece is parsed as a skin id, e.g.
        // "x_1005" looks up skin 1005. A non-numeric piece makes int.Parse throw.
        string[] result = sharingInfo.reward.Split('_');
        if (result.Length > 1)
        {
            TSkin tSkin = TSkinManager.Instance.GetItem(int.Parse(result[1]));
            // With no matching skin, or fewer than two pieces, Label_Tip keeps whatever text it
            // had before.
            if (tSkin == null)
            {
                return;
            }
            string text;
            text = string.Format("分享即可获得{0}皮肤", tSkin.elementName);
            UIUtility.Safe_NGUI(ref Label_Tip, text);
        }
    }

    public override void OnOpenOverEvent()
    {
        if (Singleton<ShareModel>.Instance.State > 0)
        {
            LoadHead(null);
        }
        else
        {
            // Capture runs only for the unshared state. The callback shows Get and Tip, pairing
            // the button with the image path that OnClick sends.
            ScreenCapture.Inst.GetTexTure(GetRect(), () =>
            {
                Button_Get.SetActive(true);
                Tip.SetActive(true);
            });
        }
    }

    public void LoadHead(Action call = null)
    {
        IconMat.shader = Shader.Find("Unlit/Texture");
        // Same as the card: the Unlit/Texture shader shows the downloaded head through _MainTex.
        DataManager.instant.DownLoadHead(Singleton<UserModel>.Instance.Image, (x) =>
        {
            IconMat.SetTexture("_MainTex", x);
            if (call != null)
            {
                call();
                call = null;
            }
        });
    }
    public Rect GetRect()
    {
        // Converts both corner widgets through UICamera.currentCamera into a bottom-left screen
        // Rect, with width and height taken from the corner difference.
        Vector3 LeftDownV3 = UICamera.currentCamera.WorldToScreenPoint(leftdown.transform.position);
        Vector3 RightUpV3 = UICamera.currentCamera.WorldToScreenPoint(rightup.transform.position);
        Rect ret = new Rect(LeftDownV3.x, LeftDownV3.y, RightUpV3.x - LeftDownV3.x, RightUpV3.y - LeftDownV3.y);
        return ret;
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);

        if (obj.Equals(Button_Get))
        {
            // State is checked again at click time because Refresh also shows Get when State > 0,
            // and in that case the press only shows an alert.
            if (Singleton<ShareModel>.Instance.State == 0)
            {
                string path = ScreenCapture.Inst.getTexturePath();

                WXSdkAndroidConnector.instance.WXShareImg(path, 1);
            }
            else
            {
                DebugManager.AlertMsg("已完该分享", true);
            }
            return;
        }
        if (obj.Equals(Button_Close))
        {
            CloseUI();
            return;
        }
    }
    public void SetTextureById(int id)
    {
        // Unlike the card's asynchronous "active_share_bg" request, this loads "evaluate_share_bg"
        // + id from Resources immediately, e.g. id 3 gives "Texture/evaluate_share_bg3"; a missing
        // asset leaves the texture null.
        string str = "Texture/evaluate_share_bg" + id;
        Texture tex = Resources.Load(str) as Texture;
        this.active_Share.mainTexture = tex;
    }

    public string getNumIcon(int num)
    {
        return "evaluate_bg_" + num;
    }
}
