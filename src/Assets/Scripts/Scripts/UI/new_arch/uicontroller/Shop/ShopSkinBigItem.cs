/*
 * Drives one large skin card in the shop. The card shows the skin in use for an element's action
 * type, whether that element is locked by arena level, how many of its skins the user owns, and a
 * 3D model of the skin in use. Selecting the card toggles a tween-driven list of small skin items
 * of the same action type, and deselecting it collapses the list. Clicks on the card go to the
 * owner through callBack, and the handbook button opens HandbookView. isOpen is shared between the
 * toggle methods and the tween's finish handler, which reports it to ShopSkinView.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ShopSkinBigItem : ASelectItemBase {

    UISprite Sprite_bg;
    UILabel Label_SkinName;
    UILabel Label_SkinDes;
    UILabel ContitionLabel;
    UITable Table_oneLine;
    UITable Table_twoLine;
    UILabel Label_oneLeft;
    UILabel Label_oneRight;
    UILabel Label_twoLeft;
    UILabel Label_twoRight;
    UISprite Sprite_oneLine;
    UISprite Sprite_twoLine;

    GameObject ShopSkinSmallItem;
    GameObject btn_handbook;
    UIPlayTween playTween;
    GameObject ModelPos, gardModel, Model;
    UITable smallTable;

    Shader shader, shader_gray;
    Material modelMaterial;

    /// <summary>
    /// ID of the skin whose model is currently built; ShowItemModel compares it with CurUseSkin.ID.
    /// </summary>
    int modelID;

    UISelectTableGroup<ShopSkinSmallItem> itemGroup;

    public List<TSkin> itemDataList;
    public TSkin tSkin;
    TSkin CurUseSkin;
    public TElement tEle;

    public bool isOpen = false;
    public Action<ShopSkinBigItem> callBack;
    private bool isLock = false;

    public ShopSkinBigItem() {
    
    }

    public override void setObj (GameObject obj) {
        base.setObj(obj);
        Label_SkinName = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_SkinDes = UIUtility.GetComponent<UILabel>(Trans, "Label_Des");
        ContitionLabel = UIUtility.GetComponent<UILabel>(Trans, "ContitionLabel");
        Table_oneLine = UIUtility.GetComponent<UITable>(Trans, "table_oneLine");
        Table_twoLine = UIUtility.GetComponent<UITable>(Trans, "table_twoLine");
        Label_oneLeft = UIUtility.GetComponent<UILabel>(Trans, "Label_oneLeft");
        Label_oneRight = UIUtility.GetComponent<UILabel>(Trans, "Label_oneRight");
        Label_twoLeft = UIUtility.GetComponent<UILabel>(Trans, "Label_twoLeft");
        Label_twoRight = UIUtility.GetComponent<UILabel>(Trans, "Label_twoRight");
        Sprite_oneLine = UIUtility.GetComponent<UISprite>(Trans, "Sprite_oneLine");
        Sprite_twoLine = UIUtility.GetComponent<UISprite>(Trans, "Sprite_twoLine");
        smallTable = UIUtility.GetComponent<UITable>(Trans, "SmallTabel");
        playTween = UIUtility.GetComponent<UIPlayTween>(Trans, "small_tween");

        if (this.ShopSkinSmallItem == null)
            this.ShopSkinSmallItem = MonoSingleton<PreLoadMgr>.Instance.GetPreLoadUIByName(smallTable.transform, "Skin_SmallItem");
        itemGroup = new UISelectTableGroup<ShopSkinSmallItem>();
        itemGroup.setObj(UIUtility.Control("SmallTabel", m_gameobj), SortUtility.SortByNameUp);

        ModelPos = UIUtility.Control("ModelPos", m_gameobj);
        btn_handbook = UIUtility.Control("sprite_handbook", m_gameobj);
        // Refresh swaps the model material between these two shaders, when that material is set,
        // to gray out a locked element.
        shader = Shader.Find("Unlit/Texture");
        shader_gray = Shader.Find("Unlit/Texture_Gray");
    }

    public override void AddEventListener() {
        base.AddEventListener();
        UIUtility.BindClickEvent(m_gameobj, OnClick);
        UIUtility.BindClickEvent(btn_handbook, OnClick);
        itemGroup.AddEventListener();
    }

    public override void RemoveEventListener() {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(m_gameobj);
        UIUtility.RemoveClickEvent(btn_handbook);
        itemGroup.RemoveEventListener();
    }

    public override void Refresh<T>(T data) {
        base.Refresh<T>(data);
        tSkin = data as TSkin;
        // The card's data is a TSkin, but the name, description, sprite and model come from the
        // skin in use for that action type.
        CurUseSkin = Singleton<UserModel>.Instance.getSkinIDByUseSkinList(tSkin);
        tEle = Singleton<TSelfElementMgr>.Instance.GetGuardByActionType(tSkin.actionType);
        // The card is locked while the map level is below the element's arena level; for example,
        // MapLevel 3 against openArenaLv 5 locks it.
        isLock = Singleton<UserModel>.Instance.MapLevel < tEle.openArenaLv;

        UIUtility.Safe_NGUI(ref Label_SkinName, StrUtil.GetText(CurUseSkin.elementName));
        UIUtility.Safe_NGUI(ref Label_SkinDes, StrUtil.GetText(CurUseSkin.desc));

        // A locked card fills only the unlock condition. An unlocked card fills the in-use line
        // and hides that line's sprite.
        if (isLock) {
            UIUtility.Safe_NGUI(ref ContitionLabel, StrUtil.GetText("{0}阶竞技场解锁", tEle.openArenaLv));
        } else {
            UIUtility.Safe_NGUI(ref Label_oneLeft, StrUtil.GetText("使用中:"));
            UIUtility.Safe_NGUI(ref Label_oneRight, StrUtil.GetText(CurUseSkin.elementName));
            Sprite_oneLine.gameObject.SetActive(false);
        }

        List<TSkin> userTSkin = Singleton<CultivateModel>.Instance.getHavaTSkinListByType(tSkin.actionType).FindAll(t=>t.isShow==1);
        itemDataList = Singleton<CultivateModel>.Instance.getAllTSkinListByType(tSkin.actionType);

        // A locked card always reports zero owned. For example, 2 owned out of 6 gives "2/6", or
        // "0/6" when locked.
        int UserTSkinAmount = (userTSkin == null || isLock) ? 0 : userTSkin.Count;
        string HaveNum = string.Format("{0}/{1}", UserTSkinAmount, itemDataList.Count);
        UIUtility.Safe_NGUI(ref Label_twoLeft, StrUtil.GetText("拥有"));
        UIUtility.Safe_NGUI(ref Label_twoRight, HaveNum);

        // With actionType 3 and skin ID 105 in use, the sprite name is "upgrade_3_105".
        string spriteName = string.Format("upgrade_{0}_{1}", tSkin.actionType, CurUseSkin.ID);
        UIUtility.Safe_NGUI<UISprite>(ref Sprite_twoLine, spriteName);

        Table_oneLine.gameObject.SetActive(!isLock);
        Table_twoLine.gameObject.SetActive(!isLock);
        ContitionLabel.gameObject.SetActive(isLock);

        // Sprite snapping and table repositioning run only while the tables are active.
        if (!isLock) {
            UIUtility.Snap_Sprite(Sprite_oneLine);
            UIUtility.Snap_Sprite(Sprite_twoLine);
            Table_oneLine.Reposition();
            Table_twoLine.Reposition();
        }

        ShowItemModel();
        //显示模型

        if (modelMaterial != null)
            modelMaterial.shader = isLock ? shader_gray : shader;

        // When the tween finishes, ShopSkinView learns whether a child list is open. After a
        // collapse, the small-item selection is cleared and the view's OnDisable runs.
        EventDelegate.Add(playTween.onFinished, () => {
            ShopSkinView.Instance.ChildItemIsOpen = isOpen;
            if (!isOpen) {
                itemGroup.setSelectItem(null);
                ShopSkinView.Instance.OnDisable();
            }
        });
    }

    /// <summary>
    /// Rebuilds the small list with the owned skins first, then orders by sort. The expand tween
    /// plays forward only when the list is not already open.
    /// </summary>
    void showSmallItem() {
        itemDataList = Singleton<CultivateModel>.Instance.getAllTSkinListByType(tSkin.actionType);
        itemDataList.Sort(sortList);
        itemGroup.DefaultRefresh<TSkin>( itemDataList, delegate(ShopSkinSmallItem item, TSkin value) {
            item.callBack = smallItemOnClick;
            item.useSkinCall = smallItemUseSkin;
        }, null);

        if (!isOpen) {
            isOpen = true;
            playTween.playDirection = AnimationOrTween.Direction.Forward;
            playTween.resetOnPlay = true;
            playTween.Play(true);
        }
    }

    /// <summary>
    /// Owned skins come before unowned ones, and within each group the lower sort comes first.
    /// Example: an owned skin with sort 5 against an unowned skin with sort 1 returns -1.
    /// </summary>
    public int sortList(TSkin t1, TSkin t2 ) {
        bool t1hava = Singleton<CultivateModel>.Instance.isHava(t1.ID);
        bool t2hava = Singleton<CultivateModel>.Instance.isHava(t2.ID);
        if (t1hava && !t2hava)
            return -1;
        if (!t1hava && t2hava)
            return 1;
        if (t1.sort > t2.sort)
            return 1;
        if (t1.sort < t2.sort)
            return -1;
        return 1;
    }
    
    /// <summary>
    /// Plays the tween in reverse and hides each current small item, but only when the list is
    /// open.
    /// </summary>
    void HideSmallItem() {
        if (isOpen) {
            isOpen = false;
            playTween.playDirection = AnimationOrTween.Direction.Reverse;
            playTween.resetOnPlay = true;
            playTween.Play(true);
            for (int i = 0; i < itemGroup.CurList.Count; i++) {
                itemGroup.CurList[i].Hide();
            }
        }
    }

    void ShowItemModel() {

        // A change of skin in use destroys the old model so that the null check below builds the
        // new one. An unchanged ID keeps the existing instance.
        if (modelID != CurUseSkin.ID) {
            modelID = CurUseSkin.ID;
            DestroyModel();
        }

        if (gardModel == null) {
            GameConst.Element.InstantElement(CurUseSkin, ModelPos.transform, false, out gardModel, out Model);
        }

        if (Model != null)
            Model.SetActive(true);
    }

    #region OnSmallItemClick

    void smallItemOnClick( ShopSkinSmallItem item) {
        itemGroup.setSelectItem(item);

    }

    void smallItemUseSkin() {

    }

    #endregion

    public override void NoSelect() {
        base.NoSelect();
        HideSmallItem();
    }

    /// <summary>
    /// Selecting a card whose list is already open collapses the list instead.
    /// </summary>
    public override void InSelect() {
        base.InSelect();
        if (!isOpen)
            showSmallItem();
        else
            HideSmallItem();
    }

    public override void OnClick(GameObject obj) {
        base.OnClick(obj);
        // A click on the card body passes the card itself to callBack, if one is set.
        if (obj.Equals(m_gameobj)) {
            if (callBack != null)
                callBack( this);
        }
        else if (obj.Equals(btn_handbook)) {
            showHandBook();
        }
    }

    void showHandBook() {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HandbookView);
        HandbookView.Instance.RefreshPanel(tEle, CurUseSkin, 1);
        HandbookView.Instance.OpenFromUI(true);
    }

    /// <summary>
    /// Restores the normal shader so a rebuilt model does not stay gray, and clears gardModel so
    /// that ShowItemModel will instantiate a new model.
    /// </summary>
    public void DestroyModel() {
        if (gardModel != null) {
            GameObject.Destroy(gardModel);
            if (modelMaterial != null)
                modelMaterial.shader = shader;
            gardModel = null;
        }
    }

    public override void CloseUI() {
        base.CloseUI();
    }

}
