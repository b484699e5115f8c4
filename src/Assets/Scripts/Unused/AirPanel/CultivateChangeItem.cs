/*
 * Represents one entry in the guard-change table: a 3D model of the element's default skin, its
 * name and description, and a button that starts the change. Refresh stores the element, its
 * default skin, and whether the player's map level is below the element's opening arena level.
 * getPara then reads the shared Hashtable and fills the texts, the model and the grey or normal
 * shader from that stored state, so Refresh must run first. Clicking the item reports its index
 * through callBack. The change button checks eligibility before switching to cultivate edit mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class CultivateChangeItem : ASelectItemBase {
    UISprite Sprite_bg;
    UILabel Label_SkinName;
    UILabel Label_SkinDes;
    UILabel Label_oneLine;
    UILabel Label_TwoLine;
    UISprite Sprite_buy;
    UILabel Label_Have;
    UILabel Label_get;

    GameObject ModelPos;

    GameObject btn_change;
    UILabel Label_change;
    UILabel ContitionLabel;
    GameObject btn_handbook;

    UITable Table_have;

    UILabel label_btnTip;

    //桌面模型
    GameObject gardModel;
    GameObject Model;
    Material material;
    Shader shader;
    Shader shader_gray;
    /// <summary>
    /// Skin id of the model currently built; a different skin triggers a rebuild.
    /// </summary>
    int modelID;

    //公共数据
    List<TSkin> itemDataList;
    public int Itemidx;
    public TElement tEle;
    public TSkin tSkin;
    public ElementDataInfo info;
    public UnitsData unitData;
    public bool isOpen;//是否拥有
    bool isLock; //是否解锁
    /// <summary>
    /// Diamond cost of a change; getPara sets it to 0, so the diamond check passes for any
    /// non-negative balance.
    /// </summary>
    int NeedMoney;//换守卫需要钻石

    /// <summary>
    /// Set by the owning view so that a click makes this item the selected one.
    /// </summary>
    public Action<CultivateChangeItem> callBack;

    public override void setObj(GameObject obj) {
        base.setObj(obj);
        Label_SkinName = UIUtility.GetComponent<UILabel>(Trans, "Label_Name");
        Label_SkinDes = UIUtility.GetComponent<UILabel>(Trans, "Label_Des");
        Label_oneLine = UIUtility.GetComponent<UILabel>(Trans, "Label_oneLine");
        Label_TwoLine = UIUtility.GetComponent<UILabel>(Trans, "Label_TwoLine");
        Label_Have = UIUtility.GetComponent<UILabel>(Trans, "Label_Have");
        Label_change = UIUtility.GetComponent<UILabel>(Trans, "Label_change");
        ContitionLabel = UIUtility.GetComponent<UILabel>(Trans, "ContitionLabel");


        btn_handbook = UIUtility.Control("sprite_handbook", m_gameobj);
        ModelPos = UIUtility.Control("ModelPos", m_gameobj);
        btn_change = UIUtility.Control("btn_change", m_gameobj);
        Table_have = UIUtility.GetComponent<UITable>(Trans, "Table_have");
        label_btnTip = UIUtility.GetComponent<UILabel>(btn_change.transform, "Label_change");

        shader = Shader.Find("Unlit/Texture");
        shader_gray = Shader.Find("Unlit/Texture_Gray");
    }

    public override void AddEventListener() {
        base.AddEventListener();
        UIUtility.BindClickEvent(m_gameobj, OnClick, true);
        UIUtility.BindClickEvent(btn_change, OnClick, true);
        UIUtility.BindClickEvent(btn_handbook, OnClick, true);
    }

    public override void RemoveEventListener() {
        base.RemoveEventListener();
        UIUtility.RemoveClickEvent(m_gameobj);
        UIUtility.RemoveClickEvent(btn_change);
        UIUtility.RemoveClickEvent(btn_handbook);
    }

    public override void getPara(object args) {
        base.getPara(args);
        Hashtable items = args as Hashtable;
        info = items["DataInfo"] as ElementDataInfo;
        unitData = items["UnitsData"] as UnitsData;


        // Element id 99 uses a fixed name text instead of its element name.
        UIUtility.Safe_NGUI(ref Label_SkinName, tEle.ID == 99 ? StrUtil.GetText("石头人") : StrUtil.GetText(tEle.elementName));
        UIUtility.Safe_NGUI(ref Label_SkinDes, StrUtil.GetText(tSkin.desc));

        String str = StrUtil.GetText("保存布局后完成更换");

        UIUtility.Safe_NGUI(ref Label_oneLine, str);

        NeedMoney = 0;

        // Unlocked items show the two info lines; locked items show the arena level that unlocks
        // them.
        if (!isLock) {
            UIUtility.Safe_NGUI(ref Label_TwoLine, StrUtil.GetText("更换后等级不变"));
        } else {
            UIUtility.Safe_NGUI(ref ContitionLabel, StrUtil.GetText("{0}阶竞技场解锁", tEle.openArenaLv));
        }

        Label_oneLine.gameObject.SetActive(!isLock);
        Label_TwoLine.gameObject.SetActive(!isLock);

        if (!isLock) {
            Table_have.Reposition();
        }
        Table_have.gameObject.SetActive(false);
        ContitionLabel.gameObject.SetActive(isLock);
        ShowItemModel();
        // Locked items draw the model with the grey shader; CloseUI restores the normal one.
        material.shader = isLock ? shader_gray : shader;
        RefreshLabel();
    }


    public override void Refresh<T>(T data) {
        base.Refresh<T>(data);
        tEle = data as TElement;
        tSkin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(tEle.actionType);

        isLock = Singleton<UserModel>.Instance.MapLevel < tEle.openArenaLv;
    }


    private void ShowItemModel() {
        // The old model is destroyed only when the skin changes; otherwise the existing model is
        // reactivated.
        if (modelID != tSkin.ID) {
            modelID = tSkin.ID;
            DestroyModel();
        }
        if (gardModel == null) {
            GameConst.Element.InstantElement(tSkin, ModelPos.transform, false, out gardModel, out Model);
            // Keeps the material of the first skinned mesh renderer under the model so that its
            // shader can be swapped.
            material = Model.transform.GetComponentInChildren<SkinnedMeshRenderer>().material;
        }
        if (Model != null) {
            Model.SetActive(true);
        }
    }

    public void DestroyModel() {
        if (gardModel != null) {
            GameObject.Destroy(gardModel);
            gardModel = null;
        }
    }

    public override void InSelect() {
        base.InSelect();
        btn_change.SetActive(true);
        // While the item is selected, the handbook sprite takes no clicks and the change button is
        // shown; NoSelect reverses both.
        btn_handbook.GetComponent<BoxCollider>().enabled = false;
    }

    public override void NoSelect() {
        base.NoSelect();
        btn_change.SetActive(false);
        btn_handbook.GetComponent<BoxCollider>().enabled = true;
    }

    public override void OnClick(GameObject obj) {
        base.OnClick(obj);
        if (obj.Equals(m_gameobj)) {
            // The object name must parse as an integer or int.Parse throws; that number is the
            // index passed back to the view.
            Itemidx = int.Parse(m_gameobj.name);
            if (callBack != null) {
                callBack(this);
            }
        } else if (obj.Equals(btn_change)) {
            onChangeClick(obj);
        } else if (obj.Equals(btn_handbook)) {
            showHandBook();
        }
    }

    void showHandBook() {
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HandbookView);
        HandbookView.Instance.RefreshPanel(tEle, tSkin, 1);
        HandbookView.Instance.OpenFromUI(true);
    }

    private void onChangeClick(GameObject obj) {
        // The checks run in order: vision state, arena lock, then diamonds. The first failure
        // shows an alert and stops.
        if (!CanChange()) {
            DebugManager.AlertMsg("只有幻像精灵才能进行守卫更换", true);
            return;
        }
        UnityEngine.Debug.Log("*********替换 **********");



        // 检查是否解锁
        if (isLock) {
            DebugManager.AlertMsg(StrUtil.GetText("需要{0}阶竞技场解锁", tEle.openArenaLv), true);
            return;
        }
        if (Singleton<UserModel>.Instance.UserInfo.diamond < NeedMoney) {
            DebugManager.AlertMsg("更换守卫所需钻石不足。", true);
            return;
        }


        // The chosen element is stored in CultivateModel before the mode switch.
        Singleton<CultivateModel>.Instance.curTEle = tEle;
        Singleton<MapModel>.Instance.EditType = EditType.Edit;
        DataManager.instant.isLevelUpEdit = false;
        DataManager.instant.TransformMode(TransformModeType.ToCultivateEditMode);
    }

    //检查是否可替换
    private bool CanChange() {
        // Null info or unit data counts as passing; either one with IsVision false blocks the
        // change.
        if (info != null && info.IsVision == false) {
            return false;
        }
        if (unitData != null && unitData.IsVision == false) {
            return false;
        }
        return true;
    }

    public override void CloseUI() {
        base.CloseUI();
        material.shader = shader;
    }

    /// <summary>
    /// 刷新按钮，标签页文字
    /// </summary>
    public override void RefreshLabel() {
        base.RefreshLabel();
        UIUtility.Safe_NGUI(ref label_btnTip, StrUtil.GetText("更换并布局"));
    }
}
