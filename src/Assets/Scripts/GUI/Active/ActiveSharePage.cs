/*
 * Shows a share card. setObj resolves the widgets, the head-icon material and two corner markers,
 * and binds Get and Close. RefreshContent reads the ShareModel singleton to request the background
 * for activeID, draw value as two digit sprites and toggle the get/done labels by State. It also
 * downloads the user's head into the material. Pressing Get hides the button and captures the
 * screen rectangle between the corner markers. When the capture finishes, the button reappears and
 * the saved image path goes to ShareModel.ShareImg.
 */
using System;
using UnityEngine;
//每日分享图环
public class SharePage : AItemBase
{

    public UITexture active_Share;
    private UISprite num1;
    private UISprite num2;
    private GameObject sprite_Share;
    private GameObject sprite_done;
    private GameObject Button_Close;
    private GameObject Button_Get;

    private UIWidget widget;
    private UIWidget leftdown;
    private UIWidget rightup;

    private GameObject Tip;
    private Material IconMat;
    private UILabel lb_get;
    private UILabel lb_done;


    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        active_Share = UIUtility.GetComponent<UITexture>(Trans, "active_Share");
        widget = UIUtility.GetComponent<UIWidget>(Trans, "active_Share");
        num1 = UIUtility.GetComponent<UISprite>(Trans, "sprite_num1");
        num2 = UIUtility.GetComponent<UISprite>(Trans, "sprite_num2");
        Button_Get = UIUtility.Control("Button_Get", m_gameobj);
        sprite_Share = UIUtility.Control("sprite_get", m_gameobj);
        sprite_done = UIUtility.Control("sprite_isdone", m_gameobj);
        Button_Close = UIUtility.Control("Button_Close", m_gameobj);
        Tip = UIUtility.Control("Tip", m_gameobj);

        leftdown = UIUtility.GetComponent<UIWidget>(Trans, "leftdown");
        rightup = UIUtility.GetComponent<UIWidget>(Trans, "rightup");
        MeshRenderer renderer = UIUtility.GetComponent<MeshRenderer>(this.Trans, "headIcon");
        // Unity's renderer.material gives this renderer its own material instance, so later shader
        // and texture changes on IconMat touch only the head icon.
        IconMat = renderer.material;

        // The get/done labels sit on the same objects that RefreshContent shows and hides.
        lb_get = sprite_Share.GetComponent<UILabel>();
        lb_done = sprite_done.GetComponent<UILabel>();

        Button_Get.BindClickEvent(OnClick);
        Button_Close.BindClickEvent(OnClick);
    }

    public void RefreshContent(System.Action callback = null)
    {


        GetTextureById(Singleton<ShareModel>.Instance.activeID);

        // value / 10 gives the tens digit and value % 10 the units, e.g. 87 gives sprites
        // "evaluate_bg_8" and "evaluate_bg_7"; 123 would give "evaluate_bg_12" and
        // "evaluate_bg_3".
        UIUtility.Safe_NGUI(ref num1, getNumIcon(Singleton<ShareModel>.Instance.value / 10));
        UIUtility.Safe_NGUI(ref num2, getNumIcon(Singleton<ShareModel>.Instance.value % 10));
        // State 0 shows only the get label, any positive State shows only the done label, and a
        // negative State hides both.
        sprite_Share.SetActive(Singleton<ShareModel>.Instance.State == 0);
        sprite_done.SetActive(Singleton<ShareModel>.Instance.State > 0);
        // Here Get is shown whatever the State is, unlike the panel, which shows it only for State
        // > 0.
        Button_Get.SetActive(true);
        LoadHead(null);


        if (callback != null)
        {
            callback();
            callback = null;
        }
        UIUtility.Safe_NGUI(ref lb_get, StrUtil.GetText("分享领皮肤"));
        UIUtility.Safe_NGUI(ref lb_done, StrUtil.GetText("分享"));
    }
    private void setLabelInfo()
    {
    }

    public void GetTexTure(Action callback = null)
    {

        // The capture area comes from GetRect, so the corner widgets and UICamera.currentCamera
        // must be valid when this runs.
        ScreenCapture.Inst.GetTexTure(GetRect(), () =>
        {
            Button_Get.SetActive(true);
            if (callback != null)
            {
                callback();
                callback = null;
            }
        });

    }

    public void LoadHead(Action call = null)
    {
        // The built-in Unlit/Texture shader draws _MainTex without lighting, and that is the slot
        // the downloaded head is written into.
        IconMat.shader = Shader.Find("Unlit/Texture");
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

        // Screen space has its origin at the bottom left, so leftdown gives the Rect origin; e.g.
        // corners at (100,200) and (500,800) give Rect(100,200,400,600).
        Vector3 LeftDownV3 = UICamera.currentCamera.WorldToScreenPoint(leftdown.transform.position);
        Vector3 RightUpV3 = UICamera.currentCamera.WorldToScreenPoint(rightup.transform.position);
        Rect ret = new Rect(LeftDownV3.x, LeftDownV3.y, RightUpV3.x - LeftDownV3.x, RightUpV3.y - LeftDownV3.y);
        return ret;
    }

    public override void OnClick(GameObject obj)
    {
        base.OnClick(obj);
        if (!CanClick())
            return;
        if (obj.Equals(Button_Get))
        {
            // The button stays hidden until the capture callback turns it back on, so it cannot be
            // pressed again while a capture is running.
            Button_Get.SetActive(false);
            GetTexTure(() =>
            {//截图回掉
                // The path is read inside the callback, after the capture has finished writing the
                // image.
                string path = ScreenCapture.Inst.getTexturePath();
                Singleton<ShareModel>.Instance.ShareImg(path, 1);
            });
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
        // Loads synchronously from a Resources folder, e.g. id 3 gives "Texture/active_share_bg3";
        // the "as" cast leaves the texture null when nothing is found.
        string str = "Texture/active_share_bg" + id;
        Texture tex = Resources.Load(str) as Texture;
        this.active_Share.mainTexture = tex;
    }
    public bool GetTextureById(int id)
    {
        // The request is asynchronous and RefreshPic applies the result later, so the false
        // returned here does not reflect whether the load succeeded.
        string desString = "active_share_bg" + id + ".jpg";
        TextrueLoadMgr.GetInstance().GetTextureByName(desString, RefreshPic);
        return false;
    }

    public void RefreshPic(Texture2D texture)
    {
        active_Share.mainTexture = texture;
    }
    public string getNumIcon(int num)
    {
        return "evaluate_bg_" + num;
    }
}
