/*
 * A selectable list entry for one skin. Refresh stores the TSkin, and getPara reads it, so Refresh
 * must run first. getPara fills the name, description and in-use labels, the owned/total count and
 * the sprite, then shows the 3D model. Selecting the entry rebuilds a nested small list sorted
 * owned-first; deselecting clears that list's selection. Clicking the entry reports it through
 * callBack, and the handbook button opens HandbookView for this skin.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
public class CultivateSkinItem : ASelectItemBase {
    UISprite Sprite_bg;
    UILabel Label_SkinName;
    UILabel Label_SkinDes;
    UILabel Label_oneLine;
    UISprite Sprite_buy;
    UISprite Sprite_have;
    UILabel Label_Have; //有多少皮肤
    UILabel label_havetip;
    UILabel Label_get;
    GameObject btn_handbook;

    GameObject ModelPos;
    GameObject gardModel;
    GameObject Model;
    int modelID;
    UISelectTableGroup<CultivateSkinSmallItem> itemGroup;

    List<TSkin> itemDataList;

    public TSkin tSkin;

    public ElementDataInfo info;
    public bool isOpen = false;

    public Action<CultivateSkinItem> callBack = null;

    public CultivateSkinItem() {
    }

    public override void setObj(GameObject obj) {
        base.setObj(obj);
        Label_SkinName = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_SkinDes = UIUtility.GetComponent<UILabel>(Trans, "Label_Des");
        Label_oneLine = UIUtility.GetComponent<UILabel>(Trans, "Label_oneLine");
        Label_Have = UIUtility.GetComponent<UILabel>(Trans, "Label_Have");
        Sprite_have = UIUtility.GetComponent<UISprite>(Trans, "Sprite_have");
        // The "owned" caption is a child of the count label.
        label_havetip = UIUtility.GetComponent<UILabel>(Label_Have.transform, "Label");

        itemGroup = new UISelectTableGroup<CultivateSkinSmallItem>();
        // The nested list's children are ordered by name, ascending.
        itemGroup.setObj(UIUtility.Control("Small_Tabel", m_gameobj), SortUtility.SortByNameUp);
        ModelPos = UIUtility.Control("ModelPos", m_gameobj);
        btn_handbook = UIUtility.Control("sprite_handbook", m_gameobj);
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

    public override void getPara(object args) {
        base.getPara(args);
        info = args as ElementDataInfo;
        UIUtility.Safe_NGUI(ref Label_SkinName, StrUtil.GetText(tSkin.elementName));
        UIUtility.Safe_NGUI(ref Label_SkinDes, StrUtil.GetText(tSkin.desc));
        string str = StrUtil.GetText("使用中:") + StrUtil.GetText(tSkin.elementName);
        UIUtility.Safe_NGUI(ref Label_oneLine, str);

        // Only owned skins with isShow equal to 1 are counted.
        List<TSkin> HavaList = Singleton<CultivateModel>.Instance.getHavaTSkinListByType(tSkin.actionType).FindAll((TSkin t) => {
            return t.isShow == 1;
        });
        itemDataList = Singleton<CultivateModel>.Instance.getAllTSkinListByType(tSkin.actionType);
        // A null owned list counts as 1. For example, 3 shown owned skins out of 8 of this action
        // type display as "3/8".
        int Have = HavaList == null ? 1 : HavaList.Count;

        string content = String.Format("{0}/{1}", Have, itemDataList.Count);
        UIUtility.Safe_NGUI(ref Label_Have, content);
        UIUtility.Safe_NGUI(ref label_havetip, StrUtil.GetText("拥有:"));
        // For example, actionType 2 and ID 15 give the sprite name "upgrade_2_15".
        string spriteHaveName = string.Format("upgrade_{0}_{1}", tSkin.actionType, tSkin.ID);
        UIUtility.Safe_NGUI(ref Sprite_have, spriteHaveName);
        UIUtility.Snap_Sprite(Sprite_have);
        ShowItemModel();
    }

    public override void Refresh<T>(T data) {
        base.Refresh<T>(data);
        tSkin = data as TSkin;
    }

    //显示小列表
    private void showSmallItem() {
        itemDataList = Singleton<CultivateModel>.Instance.getAllTSkinListByType(tSkin.actionType);
        // The list is sorted in place with sortList before it is bound to the small items.
        itemDataList.Sort(sortList);
        itemGroup.DefaultRefresh(itemDataList, (item, value) => {
            item.callBack = smallItemOnClick;
            item.useSkinCall = smallItemUseSkin;
        });
        // Runs after DefaultRefresh so every rebuilt small item receives this entry's element
        // info.
        itemGroup.sendPara(info);
    }
    //数据排序
    public int sortList(TSkin t1, TSkin t2) {
        //ELInfo1、ELInfo2 表示是否拥有 info1、info2
        bool ELInfo1 = Singleton<CultivateModel>.Instance.isHava(t1.ID);
        bool ELInfo2 = Singleton<CultivateModel>.Instance.isHava(t2.ID);
        if (ELInfo1 && !ELInfo2) {
            return -1;
        }
        if (!ELInfo1 && ELInfo2) {
            return 1;
        }
        if (t1.sort > t2.sort)
            return 1;
        if (t1.sort < t2.sort)
            return -1;
        return 0;
    }
    private void ShowItemModel() {

        // When the skin changes, the old model is destroyed so that the null check below
        // instantiates the new one; the same skin reuses the existing model.
        if (modelID != tSkin.ID) {
            modelID = tSkin.ID;
            DestroyModel();

        }
        if (gardModel == null) {
            // gardModel receives the instantiated root, which DestroyModel removes, and Model
            // receives the object whose IdleEffect child is hidden.
            GameConst.Element.InstantElement(tSkin, ModelPos.transform, false, out gardModel, out Model);
            GameObject IdleEffect = UIUtility.Control("IdleEffect", Model);
            if (IdleEffect != null) {
                IdleEffect.SetActive(false);
            }
        }
        if (Model != null) {
            Model.SetActive(true);
        }

    }

    //小列表点击回调
    private void smallItemOnClick(CultivateSkinSmallItem item) {
        itemGroup.setSelectItem(item);
    }

    private void smallItemUseSkin() {

    }
    public override void NoSelect() {
        base.NoSelect();
        itemGroup.setSelectItem(null);

    }

    /// <summary>
    /// The small list is rebuilt and re-sorted on every selection, so ownership changes show up
    /// each time.
    /// </summary>
    public override void InSelect() {
        base.InSelect();
        showSmallItem();
    }
    public override void OnClick(GameObject obj) {
        base.OnClick(obj);
        if (obj.Equals(m_gameobj)) {
            if (callBack != null) {
                callBack(this);
            }
            // The entry reports itself first, then clears any small-item selection.
            itemGroup.setSelectItem(null);

        } 
        else if (obj.Equals(btn_handbook))
        {
            showHandBook();
        }
    }

    private void showHandBook() {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HandbookView);
        // Uses the info set by getPara, so getPara must have run before the handbook button is
        // clicked.
        HandbookView.Instance.RefreshPanel(info.Table, tSkin, 1);
        HandbookView.Instance.OpenFromUI();
    }


    public void DestroyModel() {
        if (gardModel != null) {
            //Destroy model models of element.
            UnityEngine.Object.Destroy(gardModel);
            // Nulling the reference lets ShowItemModel instantiate a fresh model on its next call.
            gardModel = null;
        }
    }
}
