/*
 * A shop entry for one guard unit. It fills the name, description, build time and gold cost
 * labels, spawns a 3D preview under modelPos, and moves the preview's descendants to the UI layer.
 * It shows the preview with a normal or a gray shader depending on whether the unit is unlocked,
 * and locked entries show a condition label instead of the costs. Init takes the unlock state from
 * its caller and spawns a new model on every call. Refresh reads the unlock state from the element
 * data and keeps its model in gardModel so that later calls reuse it. Code exposes the element's
 * ID as the purchase type.
 */
using System;
using UnityEngine;


public class BuyGardBtn : MonoBehaviour
{
    public EntityType type;
    public UILabel gardNameLabel;
    public UILabel gardExplainLabel;
    public UILabel costTimeLabel;
    public UILabel costGoldLabel;
    public Transform modelPos;
    public GameObject confirmBuyBtn;
    public int unlockLevel;
    public UILabel contitionLabel;

    private GameObject ModelPos;
    private GameObject gardModel;
    private GameObject Model;

    private TElement _info;

    public int Code
    {
        get
        {
            // Returns 0 until Refresh has stored an element. Shop_GardView.OnClickBuyBtn passes
            // this value on as the guard type to buy.
            return _info == null ? 0 : _info.ID;
        }
    }

    
	public void Init(EntityType type,int unlockLevel,bool isUnlock)
	{
		 
        this.type = type;
        this.unlockLevel = unlockLevel;

        gardNameLabel.text = EntityDefine.entityDefineChineseName[type];
        gardExplainLabel.text = EntityDefine.entityDefineExplain[type];

        // The cost row key is 50000 plus the number of guards already owned, so with 3 guards row
        // 50003 supplies the time and gold. A missing row ends Init before any model is built or
        // any unlock state is shown.
        if (ConfigDataGameValue.id_gameValueDic.ContainsKey(50000 + DataManager.instant.homeGardNum))
        {
            costTimeLabel.text = DataManager.instant.SecondIntToDateStr(ConfigDataGameValue.id_gameValueDic[50000 + DataManager.instant.homeGardNum].creatCostTime);
            costGoldLabel.text = ConfigDataGameValue.id_gameValueDic[50000 + DataManager.instant.homeGardNum].creatCostGold.ToString();
        }
        else
        {
            Debug.LogWarning("ShopView.cs : Line 476 | id_gameValueDic 中没有与" + 50000 + DataManager.instant.homeGardNum + "相对应的值！");
            DebugManager.Log("建造数量已经达到最大数量", DebugManager.DEBUG_TYPE.LOG);
            return;
        }
        //建模型
        GameObject tEntity = Instantiate(Resources.Load(EntityDefine.entityDefineDic[type]), modelPos) as GameObject;
        // SetLayer changes only the descendants of the new object, not the root itself.
        SetLayer(tEntity.transform, LayerMask.NameToLayer("UI"));
        
        // The fixed child indices require the prefab to have child 1 → child 0 → child 1 holding a
        // SkinnedMeshRenderer, and a root child 0 holding a MeshRenderer. If either path is
        // missing, GetChild throws.
        TransformUtilty.SetActive(tEntity.transform.GetChild(1).GetChild(0), true);

        Transform  enemyModel = tEntity.transform.GetChild(1).GetChild(0).GetChild(1);
        Transform modelPosTransform = tEntity.transform.GetChild(0);  //GardModel下的"模型“
        
        if (isUnlock)
        {
            contitionLabel.gameObject.SetActive(false);
            costTimeLabel.gameObject.SetActive(true);
            costGoldLabel.gameObject.SetActive(true);

            // In Unity, reading renderer.material gives this renderer its own material copy, so
            // swapping the shader here does not touch other objects that share the asset.
            enemyModel.GetComponent<SkinnedMeshRenderer>().material.shader = Shader.Find("Unlit/Texture");
            modelPosTransform.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/Texture");
        }
        else
        {
            contitionLabel.gameObject.SetActive(true);
            contitionLabel.text = unlockLevel + "阶竞技场解锁!";
            costTimeLabel.gameObject.SetActive(false);
            costGoldLabel.gameObject.SetActive(false);

            enemyModel.GetComponent<SkinnedMeshRenderer>().material.shader = Shader.Find("Unlit/Texture_Gray");
            modelPosTransform.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/Texture_Gray");
        }
    }


    /// <summary>
    /// Refresh new style 2017/7/26
    /// </summary>
    public void Refresh(TElement data)
    {
        // Storing the element makes Code return its ID. actionType is cast to EntityType, and
        // types without a name entry return before any label or model is changed.
        this._info = data;
        type = (EntityType)_info.actionType;
        
        if(!EntityDefine.entityDefineChineseName.ContainsKey(type))
        {
            return;
        }


        if (_info.ID == 16)
        {
            Debug.Log("16");
        }

        gardNameLabel.text = _info.elementName + string.Empty;
        gardExplainLabel.text = EntityDefine.entityDefineExplain[type];

        // Both costs come from ShopModel and are the same for every entry. Shop_GardView.Refresh
        // updates them with RefreshBuyGuardCost before it builds the entries.
        costTimeLabel.text = DataManager.instant.SecondIntToDateStr(Singleton<ShopModel>.Instance.BuyNewGuardCostTime);
        costGoldLabel.text = Singleton<ShopModel>.Instance.BuyNewGuardCostGold + string.Empty;

         

        // The model is built only on the first Refresh, and later calls reuse gardModel and Model
        // instead of spawning more.
        if(gardModel == null)
        {
            gardModel =  Instantiate(Resources.Load(EntityDefine.entityDefineDic[type]), modelPos) as GameObject;
            // The skin's model comes from the default skin for this actionType and is loaded from
            // Prefabs/Entity/Skin/ plus its modelPreset. It is placed under the "Models" child,
            // and passing false keeps the prefab's local transform.
            Transform modelContainer = gardModel.transform.Find("Models").transform;
            TSkin skin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(_info.actionType);
            string path = string.Format("Prefabs/Entity/Skin/{0}", skin.modelPreset);
            Model = Instantiate<GameObject>(Resources.Load<GameObject>(path), modelContainer, false);
            // The layer is set after the skin is attached so that the skin's meshes also end up on
            // the UI layer.
            SetLayer(gardModel.transform, LayerMask.NameToLayer("UI"));
        }

        if(gardModel != null)
        {
            gardModel.SetActive(true);
        }

        Model.SetActive(true);
        Transform goModel = Model.transform.GetChild(1);//找到哥布林或其他单位节点
        Transform modelPosTransform = gardModel.transform.GetChild(0);  //GardModel下的"模型“

        // An entry is unlocked when openArenaLv is at most the user's MapLevel. With MapLevel 3,
        // openArenaLv 3 shows the costs in normal color, while openArenaLv 4 grays the model and
        // shows the condition label. Shop_GardView uses that label's visibility to decide whether
        // the entry gets click handlers.
        if (_info.openArenaLv <= Singleton<UserModel>.Instance.MapLevel)
        {
            contitionLabel.gameObject.SetActive(false);
            costTimeLabel.gameObject.SetActive(true);
            costGoldLabel.gameObject.SetActive(true);

            goModel.GetComponent<SkinnedMeshRenderer>().material.shader = Shader.Find("Unlit/Texture");
            modelPosTransform.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/Texture");
        }
        else
        {
            contitionLabel.gameObject.SetActive(true);
            contitionLabel.text = _info.openArenaLv + "阶竞技场解锁!";
            costTimeLabel.gameObject.SetActive(false);
            costGoldLabel.gameObject.SetActive(false);

            goModel.GetComponent<SkinnedMeshRenderer>().material.shader = Shader.Find("Unlit/Texture_Gray");
            modelPosTransform.GetComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/Texture_Gray");
        }

       
    }
    
	// Use this for initialization

    void Start()
    {
		
	}
	
    // Update is called once per frame
    void Update()
    {
		
	}

    /// <summary>
    /// Walks the hierarchy depth-first and sets the layer on every descendant below target, but not
    /// on target itself.
    /// </summary>
    void SetLayer(Transform target, int layer)
    {
        for (int i = 0; i < target.childCount; i++)
        {
            var child = target.GetChild(i);
            child.gameObject.layer = layer;
            if (child.childCount > 0)
            {
                SetLayer(child, layer);
            }
        }
    }

    /// <summary>
    /// Returns the 1-based key of the first level-up entry whose GardList contains type, reading
    /// keys 1 through Count. If the match is at key 3, the result is 3. If nothing matches, the
    /// result is Count + 1.
    /// </summary>
    int UnlockCheck(int type)
    {
            int counter = 1;
        for (int i = 1; i <= ConfigLevelUpInfo.id_taskDic.Count; i++)
        {
            if (ConfigLevelUpInfo.id_taskDic[i].GardList.Contains(type))
            {
                break;
            }
            counter++;
        }
        return counter;
    }

}
