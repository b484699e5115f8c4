/*
 * Builds and tears down one game mode's scene objects as children of this component, and keeps
 * DataManager's unit dictionaries in step with them. Every Creat method goes through the private
 * CreatEntity, which loads a prefab by entity type and hands it to CreatUnits for placement, level
 * and skin. Callers then register each Units under its UnitsData in currentUnitsData or
 * currentRestUnitsData, which AllOverlapOffset and ShowDangerPoints later read back. CatchOrder
 * turns mouse gestures into the orders list, and ResetParam empties that list each turn.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 模式基类
/// </summary>
public class ModeBase : MonoBehaviour
{
    public ModeType modeType;
    public bool canControl = true;
    public bool pause;
    public bool isEnter;
    public UICommand commad = new UICommand(null, uint.MaxValue);
    /// <summary>
    /// Pending player input; CatchOrder only appends while the list is empty, so it holds at most
    /// one order until it is consumed or cleared by ResetParam.
    /// </summary>
    public List<PlayerOrder> orders = new List<PlayerOrder>();
    public List<int> allActionRecord = new List<int>();
    public List<int> thisTurnActionRecord = new List<int>();
    public List<System.Action> OnShowDangerPoint = new List<System.Action>();
    public Dictionary<int, GameObject> CurrentLockPoints = new Dictionary<int, GameObject>();
    public Dictionary<int, GameObject> NextLockPoints = new Dictionary<int, GameObject>();

    protected Cat m_Cat;
    protected Door m_Door;

    /// <summary>
    /// Markers spawned by ShowDangerPoints; they are children of this object, so DeleteAllEntity
    /// destroys them with the rest and only has to clear the list.
    /// </summary>
    private List<GameObject> dangerPoints = new List<GameObject>();
    private Vector3 touchDown;

    public bool CurModeInGuide
    {
        get { return modeType == ModeType.guideAttackMode || modeType == ModeType.guideEditMode || modeType == ModeType.guideReplayMode; }
    }

    public virtual void FSMinit()
    {
    }

    public virtual void ResetParam()
    {
        // allActionRecord is left intact, so it keeps growing across turns while
        // thisTurnActionRecord starts each turn empty.
        pause = false;
        orders.Clear();
        thisTurnActionRecord.Clear();
    }

    public virtual void Load()
    {
        GetData();
    }

    public virtual void GetData()
    {
    }

    public virtual void DeleteAllEntity()
    {
        // Destroy is deferred to the end of the frame, so the children still exist for the rest of
        // this frame even though the dictionaries below are emptied at once.
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        DataManager.instant.currentUnitsData.Clear();
        DataManager.instant.currentRestUnitsData.Clear();
        DataManager.instant.currentBuildsData.Clear();
        dangerPoints.Clear();
        CurrentLockPoints.Clear();
        NextLockPoints.Clear();
        m_Cat = null;
        m_Door = null;
    }

    //猫在门口等待
    public virtual void CreatAllEntity()
    {
        if (DataManager.instant.loadedCat != null)
        {
            CreatCat(DataManager.instant.loadedCat, CatSkinOffSet.DEFAULT_CAT);
        }
    }

    //在(x,y)点朝dir创建
    public GameObject CreatUnits(int x, int y, WorldDiretion dir, GameObject prefab, int level, long onlyId, int useSkin, bool isVision)
    {
        GameObject go = Instantiate(prefab, transform);
        go.name = prefab.name;
        // Map x maps to world X and map y to world Z; the yaw is the direction times 90, e.g.
        // direction 3 gives 270 degrees.
        go.transform.position = new Vector3(x, GlobalDefine.UnitsHeight, y);
        go.transform.eulerAngles = new Vector3(0f, (int)dir * 90f, 0f);
        Entity entity = go.GetComponent<Entity>();
        if (entity != null)
        {
            entity.ActivateTrueModel(DataManager.instant.FormatLevel(level));
        }
        //皮肤模型放进Models,隐身的染色
        TSkin skin = Singleton<TSkinManager>.Instance.GetItem(useSkin);
        // The skin model is added only when both the skin entry and a child named Models exist;
        // otherwise the prefab keeps its own model.
        GameObject skinModel = skin == null ? null : MonoSingleton<PreLoadMgr>.Instance.GetSkinEntityObj(skin.modelPreset);
        Transform models = go.transform.Find("Models");
        if (skinModel != null && models != null)
        {
            GameObject model = Instantiate(skinModel, models, false);
            if (isVision)
            {
                // Renderer.material gives this renderer its own material copy, so the shader and
                // tint change only this unit and not the shared skin asset.
                Material mat = model.GetComponentInChildren<SkinnedMeshRenderer>().material;
                mat.shader = Shader.Find("Unlit/ColorUnlit");
                mat.color = NGUIMath.HexToColor(0x1A00DDFF);
            }
        }
        return go;
    }

    private GameObject CreatEntity(EntityType type, int x, int y, int direction = 0, int level = 1, long onlyId = 0, int useSkin = 0, bool isVision = false)
    {
        GameObject prefab = (GameObject)Singleton<ResourcesManager>.Instance.Load(EntityDefine.entityDefineDic[type]);
        return CreatUnits(x, y, (WorldDiretion)direction, prefab, level, onlyId, useSkin, isVision);
    }

    protected T CreatEntity<T>(UnitsData data) where T : Entity
    {
        // Returns null if the prefab has no T component, and CreatDoor and CreatCat set a tag on
        // the result straight away, so the prefab for data.type must carry T.
        return CreatEntity((EntityType)data.type, data.x, data.y, data.direction, data.level, data.onlyId, data.useSkin, data.IsVision).GetComponent<T>();
    }

    public void CreatRail(List<int> rail)
    {
        foreach (int code in rail)
        {
            // Each code packs x*100+y, so y must stay below 100; a cell with both coordinates even
            // becomes a point, any other cell a line, e.g. 1204 gives (12,4), a point, and 1305
            // gives (13,5), a line.
            bool point = code / 100 % 2 == 0 && code % 100 % 2 == 0;
            GameObject go = CreatEntity(point ? EntityType.Point : EntityType.Line, code / 100, code % 100);
            go.tag = point ? "point" : "line";
        }
    }

    public void CreatCanEditRail(List<int> rail)
    {
        foreach (int code in rail)
        {
            bool point = code / 100 % 2 == 0 && code % 100 % 2 == 0;
            CreatEntity(point ? EntityType.CanEditPoint : EntityType.CanEditLine, code / 100, code % 100);
        }
    }

    public void CreatRestPoint(List<int> restPoints)
    {
        foreach (int code in restPoints)
        {
            CreatEntity(EntityType.RestPoint, code / 100, code % 100).tag = "restPoint";
        }
    }

    public void CreatDoor(UnitsData data, int isRest = 0)
    {
        if (data != null)
        {
            m_Door = CreatEntity<Door>(data);
            m_Door.tag = "doorway";
            DataManager.instant.currentUnitsData[m_Door] = data;
        }
    }

    public void CreatBox(UnitsData data)
    {
        if (data != null)
        {
            DataManager.instant.currentUnitsData[CreatEntity<Units>(data)] = data;
        }
    }

    //新猫替换地图上的猫
    public void CreatCat(UnitsData data, int defaultSkin)
    {
        // The old cat is unregistered before it is destroyed, so the dictionary never keeps a key
        // for a dying object.
        if (m_Cat != null)
        {
            DataManager.instant.currentUnitsData.Remove(m_Cat);
            Destroy(m_Cat.gameObject);
        }
        // This writes the default skin into the caller's UnitsData, so the stored record keeps it.
        if (data.useSkin == 0)
        {
            data.useSkin = defaultSkin;
        }
        m_Cat = CreatEntity<Cat>(data);
        m_Cat.tag = "cat";
        DataManager.instant.currentUnitsData[m_Cat] = data;
    }

    public void UpdateCat(long onlyId, int useSkin)
    {
        // The indexer requires m_Cat to be a key of currentUnitsData; the cat is re-skinned only
        // when its onlyId matches.
        if (m_Cat != null && DataManager.instant.currentUnitsData[m_Cat].onlyId == onlyId)
        {
            DataManager.instant.currentUnitsData[m_Cat].useSkin = useSkin;
            CreatCat(DataManager.instant.currentUnitsData[m_Cat], useSkin);
            // The rebuilt cat stands at its bare cell position, so the offsets of all registered
            // units are recomputed.
            AllOverlapOffset();
        }
    }

    public void CreatGards(List<UnitsData> gards, int isRest = 0)
    {
        foreach (UnitsData data in gards)
        {
            Units gard = CreatEntity<Units>(data);
            if (gard is GardC)
            {
                UITagManager.instant.CreateUITag(UITagType.TurnTag, gard.gameObject);
            }
            DataManager.instant.currentUnitsData[gard] = data;
        }
    }

    public void CreatWaitGards(List<UnitsData> gards, int isRest = 1)
    {
        foreach (UnitsData data in gards)
        {
            // Waiting guards go into currentRestUnitsData, so AllOverlapOffset and
            // ShowDangerPoints leave them out.
            DataManager.instant.currentRestUnitsData[CreatEntity<Units>(data)] = data;
        }
    }

    public void CreatItem(List<UnitsData> items)
    {
        foreach (UnitsData data in items)
        {
            CreatSingleItem(data);
        }
    }

    public Units CreatSingleItem(UnitsData data)
    {
        Units item = CreatEntity<Units>(data);
        DataManager.instant.currentUnitsData[item] = data;
        return item;
    }

    //同一点的单位分散
    public void AllOverlapOffset()
    {
        foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
        {
            // The returned value packs two numbers as value/100 and value%100, e.g. 302 passes 3
            // and 2 to OverlapOffset, whose result is added to the cell position.
            int numAndRank = DataManager.instant.PointExistUnitsNumAndRank(pair.Value.x, pair.Value.y, DataManager.instant.currentUnitsData, pair.Key);
            pair.Key.transform.position = new Vector3(pair.Value.x, GlobalDefine.UnitsHeight, pair.Value.y) + pair.Key.OverlapOffset(numAndRank / 100, numAndRank % 100);
        }
    }

    //标记守卫下次攻击的点
    public void ShowDangerPoints()
    {
        foreach (GameObject point in dangerPoints)
        {
            Destroy(point);
        }
        dangerPoints.Clear();
        foreach (KeyValuePair<Units, UnitsData> pair in DataManager.instant.currentUnitsData)
        {
            UnitsData data = pair.Value;
            if (pair.Key is Gard && pair.Key.CanMoveFowrd(data.x, data.y, data.direction, false, 1))
            {
                // A marker is placed two steps of Units.DirX/DirY ahead of each Gard that passes
                // CanMoveFowrd in its facing direction.
                dangerPoints.Add(CreatEntity(EntityType.DangerPoint, data.x + Units.DirX[data.direction] * 2, data.y + Units.DirY[data.direction] * 2));
            }
        }
        OnShowDangerPoint.ForEach(show => show());
    }

    //滑动控制猫上右下左,点击为单击
    public void CatchOrder(float top, float bottom, float left, float right)
    {
        Vector3 pos = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            touchDown = pos;
        }
        else if (Input.GetMouseButtonUp(0) && orders.Count == 0 && pos.y <= top && pos.y >= bottom && pos.x >= left && pos.x <= right)
        {
            Vector3 swipe = pos - touchDown;
            // Movement under 2% of the screen width counts as a click, e.g. under 21.6 pixels on a
            // screen 1080 wide; otherwise the larger axis wins, with a tie going left or right,
            // and positive y means up because screen y grows upward.
            if (swipe.magnitude < Screen.width * 0.02f)
            {
                orders.Add(PlayerOrder.click);
            }
            else if (Mathf.Abs(swipe.y) > Mathf.Abs(swipe.x))
            {
                orders.Add(swipe.y > 0 ? PlayerOrder.up : PlayerOrder.down);
            }
            else
            {
                orders.Add(swipe.x > 0 ? PlayerOrder.right : PlayerOrder.left);
            }
        }
    }
}
