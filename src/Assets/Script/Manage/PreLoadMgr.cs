/*
 * Caches prefabs from Resources so that later UI and entity code can clone them without loading
 * again. Four public loaders each fill their own cache and then call their callback at once,
 * because every load here is synchronous. PreLoadUI fills the UI cache from a name list,
 * PreLoadEntity fills the entity cache from paths in EntityDefine, and PreLoadSkin fills the skin
 * cache with everything in the skin folder. PreLoadPanel builds hidden copies of a fixed set of
 * pages and asks UIMgr to preload three panels. GetPreUIBindClass hands out a hidden copy once,
 * and after that it clones the cached prefab.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MonoSingleton gives a single instance, and Awake keeps its GameObject alive across scene loads.
/// </summary>
public class PreLoadMgr : MonoSingleton<PreLoadMgr>
{
    /// <summary>
    /// Keys are names without the "UI/" prefix. A failed load still stores null under its name, so
    /// later lookups return null without trying to load again.
    /// </summary>
    private Dictionary<string, GameObject> PreUIDict;

    private Dictionary<EntityType, GameObject> entityDict;

    /// <summary>
    /// Keyed by asset name. Assets that are not GameObjects are stored as null.
    /// </summary>
    private Dictionary<string, GameObject> skinDict;

    /// <summary>
    /// A copy is removed when it is handed out, so each name gives at most one pre-built copy.
    /// </summary>
    private Dictionary<string, GameObject> preInstUI;

    /// <summary>
    /// None of these names are in preUIList, so PreInstantiateUI loads them through
    /// GetPreLoadUIByName's load-on-miss path.
    /// </summary>
    private List<string> preInstUIName;

    /// <summary>
    /// Mixes item prefab names with UIPanelName values. All of them load from "UI/".
    /// </summary>
    private List<string> preUIList;

    public PreLoadMgr()
    {
        PreUIDict = new Dictionary<string, GameObject>();
        entityDict = new Dictionary<EntityType, GameObject>();
        skinDict = new Dictionary<string, GameObject>();
        preInstUI = new Dictionary<string, GameObject>();
        preInstUIName = new List<string>
        {
            "Active_LotteryPage",
            "Active_FishShopPage",
            "Active_EveryDayRecharge",
            "Active_SevenDayPage",
            "Active_EveryDayPage",
            "Active_SharePage",
            "Active_MonthCardPage",
            "Union_CreatePage",
            "Union_ControlPage",
            "Union_LogPage",
            "Union_ListPage",
            "Union_BoxPage",
            "Friend_ControlPage",
            "Friend_ListPage",
            "Friend_AddPage",
            "RankList_WroldPage",
            "RankList_UnionPage",
        };

        preUIList = new List<string>
        {
            "Shop_Item",  
            "Skin_BigItem",  
            "Skin_SmallItem", 
            "Friend_RequestPage",  
            "expressIcon",  
            "Level",  
            "LevelCount", 
            UIPanelName.ActiveCenterView, 
            UIPanelName.HandbookView, 
            UIPanelName.NewHomeView,
            UIPanelName.NewLadderView, 
            "uiview_Loading",
            UIPanelName.LogView, 
            UIPanelName.OtherPersonalView, 
            UIPanelName.PersonMsg, 
            UIPanelName.RankListCenterView, 
            UIPanelName.NewResultView, 
            UIPanelName.NewShopView,
            UIPanelName.ShopGiftsView,
            UIPanelName.ShopGuardView,
            UIPanelName.ShopMiaoElfView,
            UIPanelName.ShopResourceView,
            UIPanelName.ShopShieldView,
            UIPanelName.ShopSkinView,
            UIPanelName.ShopTreasureView,
            UIPanelName.NewSolutonView,
            UIPanelName.NewTaskView,
            UIPanelName.UnionCenterView,
            UIPanelName.UnionOtherTeamView,
            UIPanelName.NewUnlockView,
            UIPanelName.NewUpgradeView
        };
    }

    void Awake()
    {
        // Awake clears three caches but leaves preInstUI alone.
        DontDestroyOnLoad(this);
        PreUIDict.Clear();
        skinDict.Clear();
        entityDict.Clear();
    }

    public void PreLoadUI(Action callback)
    {
        DoPreLoadUI(callback);
    }

    public void PreLoadEntity(Action callback)
    {
        DoPreLoadEntity(callback);
    }

    public void PreLoadSkin(Action callback)
    {
        DoPreLoadSkin(callback);
    }

    public void PreLoadPanel(Action callback)
    {
        // Builds the hidden copies before the UIMgr preloads, and runs the callback only after
        // both are done.
        PreInstantiateUI();

        PreShowUI();

        if (callback != null)
            callback();

    }



    void DoPreLoadUI(Action callback)
    {
        for (int i = 0; i < preUIList.Count; i++)
        {
            // Skipping cached names lets repeated calls avoid the duplicate-key exception from
            // Dictionary.Add.
            if (!PreUIDict.ContainsKey(preUIList[i]))
            {
                GameObject gameObj = (GameObject)(Resources.Load<GameObject>("UI/" + preUIList[i]));
                PreUIDict.Add(preUIList[i], gameObj);
            }
        }
        if (callback != null)
            callback();
    }

    void DoPreLoadEntity(Action callback)
    {
        foreach (var item in EntityDefine.entityDefineDic)
        {
            if (!entityDict.ContainsKey(item.Key))
            {
                GameObject gameObj = (GameObject)(Resources.Load<GameObject>(item.Value));
                entityDict.Add(item.Key, gameObj);
            }
        }
        if (callback != null)
            callback();
    }

    void DoPreLoadSkin(Action callback)
    {
        // If two assets share a name, the first one found is kept.
        var objs = Resources.LoadAll("Prefabs/Entity/Skin");
        for (int i = 0; i < objs.Length; i++)
        {
            if (!skinDict.ContainsKey(objs[i].name))
            {
                skinDict.Add(objs[i].name, objs[i] as GameObject);
            }
        }

        if (callback != null)
            callback();
    }

    /// <summary>
    /// 预实例化面板
    /// </summary>
    void PreInstantiateUI()
    {
        for (int i = 0; i < preInstUIName.Count; i++)
        {
            if (!preInstUI.ContainsKey(preInstUIName[i]))
            {
                // The copy is parented under this manager. GetPreLoadUIByName activates it, so the
                // next line hides it until it is requested.
                GameObject gameObj = GetPreLoadUIByName(transform, preInstUIName[i]);
                gameObj.SetActive(false);
                preInstUI.Add(preInstUIName[i], gameObj);
            }
        }
    }
    //预加载面板
    void PreShowUI()
    {
        Singleton<UIMgr>.Instance.PreLoadUI(UIPanelName.UnionCheckListView, null);
        Singleton<UIMgr>.Instance.PreLoadUI(UIPanelName.ActiveCenterView, null);
        Singleton<UIMgr>.Instance.PreLoadUI(UIPanelName.ShopSkinView, null);
    }

    public GameObject GetPreLoadUIByName(Transform parent, string name)
    {
        GameObject gameObj = Instantiate(GetPreLoadUIByName(name)) as GameObject;
        // Setting the name to the key replaces the "(Clone)" suffix that Instantiate adds.
        gameObj.name = name;
        // SetParent keeps the world position by default, so the local transform is reset to put
        // the copy at the parent's origin at unit scale.
        gameObj.transform.SetParent(parent);
        gameObj.transform.localPosition = Vector3.zero;
        gameObj.transform.localRotation = Quaternion.identity;
        gameObj.transform.localScale = Vector3.one;
        gameObj.SetActive(true);
        return gameObj;
    }

    public GameObject GetPreLoadUIByName(string name)
    {
        if (PreUIDict.ContainsKey(name))
            return PreUIDict[name];

        // On a miss the prefab is loaded and cached, even when the load returns null.
        GameObject gameObj = Resources.Load("UI/" + name) as GameObject;
        PreUIDict.Add(name, gameObj);

        return gameObj;
    }

    public T GetPreUIBindClass<T>(Transform parent, string name) where T : AItemBase
    {
        // The first request for a pre-built name gets the hidden copy. It is removed below, so a
        // second request with the same name falls through to cloning.
        if (preInstUI.ContainsKey(name))
        {
            GameObject gameObject = preInstUI[name];
            gameObject.SetActive(true);
            gameObject.name = name;
            T item = UIUtility.BindClassToGameObj<T>(gameObject);
            gameObject.transform.SetParent(parent.transform);
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;
            preInstUI.Remove(name);
            return item;
        }

        // Unlike GetPreLoadUIByName, this path never loads on a miss. A name that is not cached
        // gives null.
        if (PreUIDict.ContainsKey(name))
        {
            GameObject gameObject = Instantiate(PreUIDict[name]) as GameObject;
            gameObject.SetActive(true);
            gameObject.name = name;
            T item = UIUtility.BindClassToGameObj<T>(gameObject);
            gameObject.transform.SetParent(parent.transform);
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localRotation = Quaternion.identity;
            gameObject.transform.localScale = Vector3.one;
            return item;
        }

        return null;
    }

    /// <summary>
    /// Returns the cached prefab itself, not a clone. It gives null until PreLoadEntity has run for
    /// that type.
    /// </summary>
    public GameObject GetEntityObj(EntityType type)
    {
        if (entityDict.ContainsKey(type))
            return entityDict[type];

        return null;
    }

    public GameObject GetSkinEntityObj(string name)
    {
        if (skinDict.ContainsKey(name))
            return skinDict[name];
        return null;
    }



    public void PutPreInstUI(Transform trans)
    {

    }
}
