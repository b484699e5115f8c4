/*
 * Runs the map-editing mode as a three-state machine (none, load, edit) that FSMinit builds and
 * Update ticks every frame unless paused. The none state asks for load at once. Entering load runs
 * Load and then disables colliders on type-403 units. GetData clears and recreates every entity
 * from DataManager's loaded lists and then asks for edit. In edit, Control reads the left mouse
 * button: a press picks a unit, box or door; holding drags it across "point" or "restPoint" tiles,
 * rewriting x/y in DataManager.currentUnitsData or currentRestUnitsData; a quick release on a
 * guard rotates it. A guard's entry moves between those two dictionaries as it is dragged onto or
 * off a rest point, and ShowUpgradView looks up an entity in whichever dictionary holds it to fill
 * the handbook panel.
 */
using UnityEngine;
using System.Collections.Generic;
using FSM;

public class MapEditMode : ModeBase
{
    /// <summary>
    /// Set to the component in Awake, so it stays null until Awake has run.
    /// </summary>
    private static MapEditMode m_instant = null;
    public static bool isChange = false;

    /// <summary>
    /// Returns whichever instance ran Awake most recently, or null before any has.
    /// </summary>
    public static MapEditMode instant
    {
        get { return m_instant; }
    }

    public MapEditMode()
    {

    }

    /// <summary>
    /// Built in FSMinit; Update dereferences fsm, so FSMinit must run before the first unpaused
    /// Update.
    /// </summary>
    LTStateMachine fsm;
    LTState none, load, edit;
    LTTransition none_load, load_edit;
    /// <summary>
    /// Both transition checks compare against this value, so assigning it is the only way the
    /// machine advances from none to load and from load to edit.
    /// </summary>
    public MapEditModeState targetState = MapEditModeState.none;

    /// <summary>
    /// Object picked on mouse-down; null means nothing is selected, and every release path sets it
    /// back to null.
    /// </summary>
    private GameObject unitsChoosed; //选中的单位

    /// <summary>
    /// Set only when a drag actually moves the pick to a different tile during this press; it tells
    /// a drag release apart from a tap, which rotates a guard.
    /// </summary>
    private bool isDrag = false;
    private bool isLongClick = false;

    /// <summary>
    /// Seconds since the last left-button press; a threshold of 1 second separates a short press,
    /// which may start a drag or tap, from a long hold.
    /// </summary>
    private float downTime = 0;

    /// <summary>
    /// Static flag set to true whenever any drag moves something; this class never resets it.
    /// </summary>
    public static bool alreadyDrag = false;

    /// <summary>
    /// Registers the singleton and the mode type, both of which are needed before other code
    /// queries the instance.
    /// </summary>
    private void Awake()
    {
        m_instant = this;
        modeType = ModeType.MapEditMode;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// While paused the state machine is not ticked at all, so no state callbacks and no mouse
    /// control run.
    /// </summary>
    void Update()
    {
        if (pause)
            return;
        fsm.UpdateCallback(Time.deltaTime);
    }

    /// <summary>
    /// Wires the callbacks and transitions and then creates the machine with none as its start
    /// state; load and edit are added after construction.
    /// </summary>
    public override void FSMinit()
    {
        ////////////////////////////以下状态
        none = new LTState();
        none.OnEnter += (state) =>
        {
            return;
        };

        // On the first tick in none, targetState becomes load, which makes the none_load check
        // below pass.
        none.OnUpdate += (deltaTime) =>
        {
            if (targetState == MapEditModeState.none)
            {
                DebugManager.Log("进入停用状态", DebugManager.DEBUG_TYPE.LOG);
                targetState = MapEditModeState.load;
                return;
            }
        };

        load = new LTState();
        // Load runs first so that EditCloseBoxCollider can walk whatever unit data is present
        // afterwards.
        load.OnEnter += (state) =>
        {
            DebugManager.Log("进入加载状态", DebugManager.DEBUG_TYPE.LOG);
            Load();
            EditCloseBoxCollider();
        };

        // Leaving load tells the loading view that this mode finished loading.
        load.OnExit += (state) =>
        {
            DebugManager.Log("离开加载状态", DebugManager.DEBUG_TYPE.LOG);
            LoadingView.instance.modeLoadFinish = true;
        };

        edit = new LTState();
        // Draws the danger display once on entry; later it is redrawn after every move or
        // rotation.
        edit.OnEnter += (state) =>
        {
            DebugManager.Log("进入编辑状态", DebugManager.DEBUG_TYPE.LOG);
            ShowDangerPoints();
        };

        // Input is read only while canControl is true; ResetParam sets it back to true.
        edit.OnUpdate += (deltaTime) =>
        {
            if (canControl)
                Control(deltaTime);
        };

        // No transition leaves edit, so once the machine reaches edit it stays there.
        none_load = new LTTransition(none, load);
        none_load.OnCheck += () =>
        {
            return targetState == MapEditModeState.load;
        };
        none.AddTransition(none_load);

        load_edit = new LTTransition(load, edit);
        load_edit.OnCheck += () =>
        {
            return targetState == MapEditModeState.edit;
        };
        load.AddTransition(load_edit);

        // The machine starts in none, and none's update immediately requests load.
        fsm = new LTStateMachine(none);
        fsm.AddState(load);
        fsm.AddState(edit);
    }


    /// <summary>
    /// Re-enables input and sets targetState back to none; this does not change the machine's
    /// current state.
    /// </summary>
    public override void ResetParam()
    {
        base.ResetParam();
        canControl = true;
        targetState = MapEditModeState.none;
    }

    public override void Load()
    {
        base.Load();
    }

    /// <summary>
    /// Prepares the level-up layout and battle info, rebuilds all entities, and only then sets
    /// targetState to edit, so load_edit cannot fire before the entities exist.
    /// </summary>
    public override void GetData()
    {
        Singleton<MapModel>.Instance.InitLevelUpLayout();
        DataManager.instant.InitBattleCatInfo();
        // Clearing first keeps a repeated GetData from leaving duplicates of the previous
        // entities.
        DeleteAllEntity();//先清理
        CreatAllEntity();

        targetState = MapEditModeState.edit;
    }


    public override void DeleteAllEntity()
    {
        base.DeleteAllEntity();
    }

    /// <summary>
    /// Each entity kind is created from its DataManager loaded list after the base creation step.
    /// </summary>
    public override void CreatAllEntity()
    {
        base.CreatAllEntity();

        CreatRail(DataManager.instant.loadedRail);
        CreatRestPoint(DataManager.instant.loadedRestPoint);
        CreatDoor(DataManager.instant.loadedDoor,0);
        CreatBox(DataManager.instant.loadedBox);
        CreatGards(DataManager.instant.loadedGards, 0);
        CreatWaitGards(DataManager.instant.loadedWaitGards, 0);
        CreatItem(DataManager.instant.loadedItem);

        // Runs after every kind exists, so units sharing a tile are spread out using the full set.
        AllOverlapOffset(); //叠加处理
    }

    /// <summary>
    /// Each frame one branch applies: press picks a target, hold drags it over tiles, a quick
    /// release taps it, and a later release finishes a drag.
    /// </summary>
    private void Control(float deltaTime)
    {
        // This accumulates every frame and is zeroed on press, so it measures hold time; at 60
        // frames per second it reaches 1 after about 60 frames.
        downTime += deltaTime;

        if (Input.GetMouseButtonDown(0))
        {
            isDrag = false;
            isLongClick = false;
            downTime = 0;

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // Layer mask 1 hits only Unity's layer 0, and only the nearest collider is examined.
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, 1))
            {
                if (hit.collider.gameObject == null)
                {
                    unitsChoosed = null;
                    return;
                }
                // Objects tagged doorway or cat can never be selected.
                if (hit.collider.tag == "doorway" || hit.collider.tag == "cat")
                {
                    unitsChoosed = null;
                    return;
                }
                Units units = hit.collider.GetComponent<Units>();    //是否有units在身上
                //此处需要查询该守卫是否在建造中
                if (units != null && DataManager.instant.currentRestUnitsData.ContainsKey(units) && DataManager.instant.currentRestUnitsData[units].level == 0)
                {
                    DebugManager.AlertMsg("该守卫正在建造", true);
                    unitsChoosed = null;
                    return;
                }
                // With the view's Limit flag set, no guard in the rest data can be picked; the
                // code only computes the allowed count for the alert and returns without
                // selecting.
                if (NewMapEdittView.Instance.Limit && units != null && DataManager.instant.currentRestUnitsData.ContainsKey(units))
                {
                    int num = 0;
                    // Cup is divided as an integer before the cast; for example, Cup 1200 gives
                    // 1200/500 = 2, CeilToInt(2f) = 2, and adding 1 gives 3.
                    int cupLevel = Mathf.CeilToInt((float)(Singleton<UserModel>.Instance.Cup / 500)) + 1;
                    int topLevel = int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(40, true).value);
                    // The smaller of the cup tier and the configured cap wins; for example,
                    // cupLevel 3 and topLevel 5 give maxLv 3.
                    int maxLv = Mathf.Min(cupLevel, topLevel);
                    // Scans setting list 31 for rows whose count equals the map level (Map
                    // sub-mode) or maxLv (otherwise); the last match wins, and num stays 0 if none
                    // match.
                    Singleton<TSelfNumberSettingMgr>.Instance.GetAllItemList(31).ForEach(x =>
                       {
                           if (NewMapEdittView.subMode == NewMapEditMode.Map)
                           {
                               if (x.count == Singleton<UserModel>.Instance.MapLevel)
                                   num = int.Parse(x.consume);
                           }
                           else
                           {
                               if (x.count == maxLv)
                                   num = int.Parse(x.consume);
                           }
                       });
                    // The alert shows maxLv in LevelUp sub-mode and the user's MapLevel otherwise.
                    if (NewMapEdittView.subMode == NewMapEditMode.LevelUp)
                    {
                        DebugManager.AlertMsg(StrUtil.GetText("{0}阶竞技场只能上阵{1}个守卫", maxLv, num), true);
                    }
                    else
                    {
                        DebugManager.AlertMsg(StrUtil.GetText("{0}阶竞技场只能上阵{1}个守卫", Singleton<UserModel>.Instance.MapLevel, num), true);
                    }

                    return;
                }

                bool isClick = true;
                // While a guide is shown, only the object whose name equals the guide's trgArg1
                // can be picked.
                if (Singleton<GuideModel>.Instance.showGuide)
                {
                    if (GameManager.instance.curGuideInfo.trgArg1.ToString() != hit.collider.gameObject.name)
                    {
                        isClick = false;
                    }
                }
                if (isClick)
                {
                    // Only objects carrying Units, Box or Door become the selection; any other hit
                    // clears it.
                    if (hit.collider.gameObject.GetComponent<Units>() != null || hit.collider.gameObject.GetComponent<Box>() != null || hit.collider.gameObject.GetComponent<Door>() != null)
                    {
                        unitsChoosed = hit.collider.gameObject;

                        Entity unitsChoosedData = unitsChoosed.GetComponent<Units>();
                        // Shows the selection marker, which the release branches hide again.
                        if (unitsChoosedData.ChooseTag != null)
                        {
                            unitsChoosedData.ChooseTag.Pos.SetActive(true);
                        }
                        return;
                    }
                }
                unitsChoosed = null;
                return;
            }

        }
        else
        {
            // Dragging continues while the button is held with a pick, either if a move already
            // happened or if less than 1 second has passed; after the first move the time limit no
            // longer applies.
            if (Input.GetMouseButton(0) && unitsChoosed != null && (isDrag || (downTime < 1f)))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                // RaycastAll returns every collider along the ray, so the tile under a unit is
                // found even when the unit's own collider is in front.
                RaycastHit[] hits = Physics.RaycastAll(ray, float.PositiveInfinity, 1);
                foreach (RaycastHit hit in hits)
                {
                    if (hit.collider.gameObject == null)
                        continue;
                    // Grid coordinates come from the tile's rounded world x and z, with world z
                    // stored as the data's y.
                    if (hit.collider.gameObject.tag == "point")
                    {
                        int posX = Mathf.RoundToInt(hit.collider.gameObject.transform.position.x);
                        int posY = Mathf.RoundToInt(hit.collider.gameObject.transform.position.z);
                        int gardCount = 0;
                        bool haveBox = false;
                        bool haveDoor = false;
                        bool haveDangerouspoint = false;
                        // Tallies what already stands on the target tile; the scan stops early at
                        // the first box (301) or door (302) found there.
                        foreach (var data in DataManager.instant.currentUnitsData)
                        {
                            // Types 201–299 and 401–499 are both counted as guards on the tile.
                            if ((data.Value.type > 200 && data.Value.type < 300) || (data.Value.type > 400 && data.Value.type < 500))
                            {
                                if (data.Value.x == posX && data.Value.y == posY)
                                {
                                    gardCount++;
                                }
                            }
                            else if (data.Value.type == 301)//箱子的类型
                            {
                                if (data.Value.x == posX && data.Value.y == posY)
                                {
                                    haveBox = true;
                                    break;
                                }
                            }
                            else if (data.Value.type == 302)
                            {
                                if (data.Value.x == posX && data.Value.y == posY)
                                {
                                    haveDoor = true;
                                    break;
                                }
                            }
                            else if (data.Value.type > 400 && data.Value.type < 500)
                            {
                                if (data.Value.x == posX && data.Value.y == posY)
                                {
                                    haveDangerouspoint = true;
                                    break;
                                }
                            }
                        }
                        // Guards that have an OnClick handler are not dragged onto tiles.
                        if (unitsChoosed.GetComponent<Gard>() != null && unitsChoosed.GetComponent<Gard>().OnClick == null)
                        {
                            //此处需要查询该守卫是否在建造中
                            if (DataManager.instant.currentRestUnitsData.ContainsKey(unitsChoosed.GetComponent<Units>()) && DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].level == 0)
                            {
                                DebugManager.AlertMsg("该守卫正在建造!", true);
                                return;
                            }
                            // A guard may enter a tile with no box or door and fewer than 4
                            // guards; for example, 3 guards there still allow the move, which
                            // makes 4.
                            if (!haveBox && !haveDoor && gardCount < 4)
                            {
                                int gardPosX = 0;
                                int gardPosY = 0;
                                // A guard coming from a rest point has its data moved into
                                // currentUnitsData with isRest set to 0; this transfer happens
                                // before the same-tile check below.
                                if (DataManager.instant.currentRestUnitsData.ContainsKey(unitsChoosed.GetComponent<Units>()))
                                {
                                    gardPosX = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].x;
                                    gardPosY = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].y;
                                    DataManager.instant.currentUnitsData.Add(unitsChoosed.GetComponent<Gard>(), DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Gard>()]);
                                    DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Gard>()].isRest = 0;
                                    DataManager.instant.currentRestUnitsData.Remove(unitsChoosed.GetComponent<Gard>());
                                }
                                else
                                {
                                    gardPosX = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].x;
                                    gardPosY = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].y;
                                }
                                // Hovering over the tile the guard already occupies changes
                                // nothing, so isDrag stays false.
                                if (posX == gardPosX && posY == gardPosY)
                                {
                                    return;
                                }
                                isDrag = true;
                                alreadyDrag = true;


                                // The old tile is saved before the data is overwritten, so both
                                // the old and the new tile can be re-spread.
                                int formerPosX = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].x;
                                int formerPosY = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].y;
                                int m = 0;
                                int n = 1;
                                DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].x = posX;
                                DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].y = posY;
                                gardCount++;
                                int tempX = 0;
                                int tempN = 1;
                                // The first pass counts units, skipping type 403, now on the
                                // target tile (tempX, including the moved guard) and on the old
                                // tile (m); the second pass lays each one out with
                                // OverlapOffset(count, index), with index starting at 1.
                                foreach (var data in DataManager.instant.currentUnitsData)
                                {
                                    if (data.Value.type == 403)
                                    {
                                        continue;
                                    }
                                    if (data.Value.x == posX && data.Value.y == posY)
                                    {
                                        tempX += 1;
                                    }
                                    else if (data.Value.x == formerPosX && data.Value.y == formerPosY)
                                    {
                                        m += 1;
                                    }
                                }
                                foreach (var data in DataManager.instant.currentUnitsData)
                                {
                                    if (data.Value.type == 403)
                                    {
                                        continue;
                                    }
                                    if (data.Value.x == posX && data.Value.y == posY)
                                    {
                                        // For example, two guards already on the tile plus the
                                        // moved one give tempX 3 and offsets (3,1), (3,2) and
                                        // (3,3); the y of 0.01 keeps units just above the ground.
                                        data.Key.transform.position = new Vector3(posX, 0.01f, posY) + data.Key.OverlapOffset(tempX, tempN++);
                                    }
                                    if (data.Value.x == formerPosX && data.Value.y == formerPosY)
                                    {
                                        data.Key.transform.position = new Vector3(formerPosX, 0.01f, formerPosY) + data.Key.OverlapOffset(m, n++);
                                    }
                                }
                                // In a guide with a drag arrow, the arrow is hidden once the unit
                                // sits on its dragDownPositon and is shown again anywhere else.
                                if (GameManager.instance.curGuideInfo != null && GameManager.instance.curGuideInfo.dragArrow_from.Length > 0)
                                {
                                    UnitsData data = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()];
                                    if (data.x == unitsChoosed.GetComponent<Units>().dragDownPositon.x && data.y == unitsChoosed.GetComponent<Units>().dragDownPositon.y)
                                    {
                                        GameManager.instance.curDragArrow.SetActive(false);
                                    }
                                    else
                                    {
                                        GameManager.instance.curDragArrow.SetActive(true);
                                    }
                                }
                                ShowDangerPoints();
                            }
                        }
                        else if (unitsChoosed.GetComponent<Door>() != null)
                        {
                            // A door may move only to a tile with no door, no danger-point flag
                            // and no guards.
                            if (!haveDoor && !haveDangerouspoint && gardCount == 0)
                            {
                                int doorPosX = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].x;
                                int doorPosY = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].y;
                                if (posX == doorPosX && posY == doorPosY)
                                {
                                    return;
                                }
                                isDrag = true;
                                alreadyDrag = true;
                                DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].x = posX;
                                DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].y = posY;
                                // The door snaps to the tile's own position raised by 0.01; no
                                // overlap spread is applied because the tile must be free of
                                // guards.
                                unitsChoosed.transform.position = hit.collider.gameObject.transform.position + new Vector3(0f, 0.01f, 0f);
                                if (GameManager.instance.curGuideInfo != null && GameManager.instance.curGuideInfo.dragArrow_from.Length > 0)
                                {
                                    UnitsData data = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()];
                                    if (data.x == unitsChoosed.GetComponent<Units>().dragDownPositon.x && data.y == unitsChoosed.GetComponent<Units>().dragDownPositon.y)
                                    {
                                        GameManager.instance.curDragArrow.SetActive(false);
                                    }
                                    else
                                    {
                                        GameManager.instance.curDragArrow.SetActive(true);
                                    }
                                }
                                ShowDangerPoints();
                            }
                        }
                        else if (unitsChoosed.GetComponent<Box>() != null)
                        {
                            // Boxes follow the same rules as doors, except that the blocking check
                            // looks for another box rather than a door.
                            if (!haveBox && !haveDangerouspoint && gardCount == 0)
                            {
                                int boxPosX = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].x;
                                int boxPosY = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].y;
                                if (posX == boxPosX && posY == boxPosY)
                                {
                                    return;
                                }
                                isDrag = true;
                                alreadyDrag = true;
                                DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].x = posX;
                                DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].y = posY;
                                unitsChoosed.transform.position = hit.collider.gameObject.transform.position + new Vector3(0f, 0.01f, 0f);
                                if (GameManager.instance.curGuideInfo != null && GameManager.instance.curGuideInfo.dragArrow_from.Length > 0)
                                {
                                    UnitsData data = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()];
                                    if (data.x == unitsChoosed.GetComponent<Units>().dragDownPositon.x && data.y == unitsChoosed.GetComponent<Units>().dragDownPositon.y)
                                    {
                                        GameManager.instance.curDragArrow.SetActive(false);
                                    }
                                    else
                                    {
                                        GameManager.instance.curDragArrow.SetActive(true);
                                    }
                                }
                                ShowDangerPoints();
                            }
                        }
                    }
                    else if (hit.collider.gameObject.tag == "restPoint")
                    {
                        if (unitsChoosed.GetComponent<Box>() != null || unitsChoosed.GetComponent<Door>() != null)
                        {
                            return;
                        }

                        int restPosX = Mathf.RoundToInt(hit.collider.gameObject.transform.position.x);
                        int restPosY = Mathf.RoundToInt(hit.collider.gameObject.transform.position.z);
                        int haveAlreadRound = 0;
                        // The rest point is occupied if any guard of type 201–299 in the rest data
                        // already stands at it.
                        foreach (var data in DataManager.instant.currentRestUnitsData)
                        {
                            if (data.Value.type > 200 && data.Value.type < 300)
                            {
                                if (data.Value.x == restPosX && data.Value.y == restPosY)
                                {
                                    haveAlreadRound = 1;//该驻扎点已有守卫
                                    break;
                                }
                            }
                        }
                        if (unitsChoosed.GetComponent<Gard>() != null && unitsChoosed.GetComponent<Gard>().OnClick == null && haveAlreadRound == 0)
                        {
                            int restCurPosX = 0;
                            int restCurPosY = 0;
                            // A guard coming from the map has its data moved into
                            // currentRestUnitsData with isRest set to 1 and is removed from
                            // currentUnitsData before the same-position check.
                            if (DataManager.instant.currentRestUnitsData.ContainsKey(unitsChoosed.GetComponent<Units>()))
                            {
                                restCurPosX = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].x;
                                restCurPosY = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].y;
                            }
                            else
                            {
                                restCurPosX = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].x;
                                restCurPosY = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].y;

                                DataManager.instant.currentRestUnitsData.Add(unitsChoosed.GetComponent<Gard>(), DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Gard>()]);
                                DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Gard>()].isRest = 1;
                                DataManager.instant.currentUnitsData.Remove(unitsChoosed.GetComponent<Gard>());
                            }
                            if (restPosX == restCurPosX && restPosY == restCurPosY)
                            {
                                return;
                            }
                            isDrag = true;
                            alreadyDrag = true;
                            int m = 0;
                            int n = 1;
                            // For a guard just moved off the map this reads its former map tile,
                            // which is the tile that needs re-spreading.
                            int formerRestPosX = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].x;
                            int formerRestPosY = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].y;
                            DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].x = restPosX;
                            DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].y = restPosY;


                            // The moved guard is no longer in currentUnitsData, so these passes
                            // re-spread only the units left behind on the old tile, skipping type
                            // 403.
                            foreach (var data in DataManager.instant.currentUnitsData)
                            {
                                if (data.Value.type == 403)
                                {
                                    continue;
                                }
                                if (data.Value.x == formerRestPosX && data.Value.y == formerRestPosY)
                                {
                                    m += 1;
                                }
                            }
                            foreach (var data in DataManager.instant.currentUnitsData)
                            {
                                if (data.Value.type == 403)
                                {
                                    continue;
                                }
                                if (data.Value.x == formerRestPosX && data.Value.y == formerRestPosY)
                                {
                                    data.Key.transform.position = new Vector3(formerRestPosX, 0.01f, formerRestPosY) + data.Key.OverlapOffset(m, n++);
                                }
                            }
                            // A guard on a rest point sits exactly at the point's centre, without
                            // an overlap offset.
                            unitsChoosed.transform.position = new Vector3(restPosX, 0.01f, restPosY);

                            if (GameManager.instance.curGuideInfo != null && GameManager.instance.curGuideInfo.dragArrow_from.Length > 0)
                            {
                                UnitsData data = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()];
                                if (data.x == unitsChoosed.GetComponent<Units>().dragDownPositon.x && data.y == unitsChoosed.GetComponent<Units>().dragDownPositon.y)
                                {
                                    GameManager.instance.curDragArrow.SetActive(false);
                                }
                                else
                                {
                                    GameManager.instance.curDragArrow.SetActive(true);
                                }
                            }
                            ShowDangerPoints();
                        }

                    }
                }
            }
            else if (Input.GetMouseButtonUp(0) && !isDrag && (downTime < 1f) && unitsChoosed != null)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, float.PositiveInfinity, 1))
                {
                    if (hit.collider.gameObject != null)
                    {
                        bool isClick = true;
                        if (Singleton<GuideModel>.Instance.showGuide)
                        {
                            // During a guide, a tap counts only if the guide's trigger is
                            // CLICK_GARD and the hit object's name matches trgArg1.
                            if (GameManager.instance.curGuideInfo.trigger != ConfigDataGuideInfo.TRIGGER_TYPE.CLICK_GARD)
                            {
                                isClick = false;
                            }
                            if (GameManager.instance.curGuideInfo.trgArg1.ToString() != hit.collider.gameObject.name)
                            {
                                isClick = false;
                            }
                        }
                        if (isClick)
                        {
                            if (hit.collider.gameObject.GetComponent<Gard>() != null)
                            {
                                // The release must land on the same guard that was picked on
                                // press.
                                if (hit.collider.gameObject == unitsChoosed)
                                {
                                    Gard onClick = hit.collider.gameObject.GetComponent<Units>() as Gard;
                                    if (onClick.OnClick != null)
                                    {
                                        onClick.OnClick();
                                    }
                                    // Each tap turns the guard 90 degrees about y, and the stored
                                    // direction cycles 0 to 3; for example, 2 becomes 3 and 3
                                    // wraps to 0.
                                    unitsChoosed.transform.eulerAngles += new Vector3(0, 90, 0);
                                    if (DataManager.instant.currentRestUnitsData.ContainsKey(unitsChoosed.GetComponent<Gard>()))
                                    {
                                        if (DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Gard>()].direction == 3)
                                        {
                                            DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Gard>()].direction = 0;
                                        }
                                        else
                                        {
                                            DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Gard>()].direction += 1;
                                        }
                                    }
                                    else
                                    {
                                        if (DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Gard>()].direction == 3)
                                        {
                                            DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Gard>()].direction = 0;
                                        }
                                        else
                                        {
                                            DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Gard>()].direction += 1;
                                        }
                                        // The danger display is redrawn only when a guard on the
                                        // map turns, not when a guard on a rest point turns.
                                        ShowDangerPoints();
                                    }

                                }
                            }
                        }
                    }
                }
                // For every tap release, whatever the raycast hit, the marker is hidden, the
                // placement sound is pushed and the selection is cleared.
                Entity unitsChoosedData = unitsChoosed.GetComponent<Units>();
                if (unitsChoosedData.ChooseTag != null)
                {
                    unitsChoosedData.ChooseTag.Pos.SetActive(false);
                }
                Notification.Push(NotificationType.Sounds, SoundsEvent.PlaySound, "editPlace");

                unitsChoosed = null;
            }
            else if (Input.GetMouseButton(0) && unitsChoosed != null && !isDrag && downTime >= 1f && !isLongClick)
            {
                //长按时不处理
            }
            else if (Input.GetMouseButtonUp(0) && unitsChoosed != null)
            {
                // Handles a release after a drag or a long hold, and fires OnDragDown only if the
                // unit ended on its dragDownPositon, read from whichever dictionary holds it.
                Units units = unitsChoosed.GetComponent<Units>();
                if (units != null)
                {
                    if (units.OnDragDown != null)
                    {
                        UnitsData data = DataManager.instant.currentRestUnitsData.ContainsKey(units) ? DataManager.instant.currentRestUnitsData[units] : DataManager.instant.currentUnitsData[units];
                        if (data.x == units.dragDownPositon.x && data.y == units.dragDownPositon.y)
                        {
                            units.OnDragDown();
                        }
                    }
                }
                else
                {
                    Debug.LogError("拖拽的目标上没有挂载GARD");
                }
                Entity unitsChoosedData = unitsChoosed.GetComponent<Units>();
                if (unitsChoosedData.ChooseTag != null)
                {
                    unitsChoosedData.ChooseTag.Pos.SetActive(false);
                }
                // Step damage is recalculated after a drag ends but not after a tap.
                NewMapEdittView.Instance.RefreshStepDamage();
                Notification.Push(NotificationType.Sounds, SoundsEvent.PlaySound, "editPlace");


                unitsChoosed = null;
            }
        }
    }

    /// <summary>
    /// Resolves the entity's data by checking the rest dictionary, then the map dictionary for
    /// Units, or the builds dictionary for Build; it returns without opening anything if none holds
    /// it.
    /// </summary>
    private void ShowUpgradView(Entity data)
    {

        UnitsData cloneData_units = null;
        Units cloneData_units2 = null;
        Build cloneData_build = null;
        if (data is Units)
        {
            cloneData_units2 = data as Units;
        }
        else if (data is Build)
        {
            cloneData_build = data as Build;
        }

        if (cloneData_units2 != null && DataManager.instant.currentRestUnitsData.ContainsKey(cloneData_units2))
        {
            cloneData_units = DataManager.instant.currentRestUnitsData[cloneData_units2];
            DataManager.instant.currentChoosedEntity = new KeyValuePair<Entity, UnitsData>(cloneData_units2, cloneData_units);
        }
        else if (cloneData_units2 != null && DataManager.instant.currentUnitsData.ContainsKey(cloneData_units2))
        {
            cloneData_units = DataManager.instant.currentUnitsData[cloneData_units2];
            DataManager.instant.currentChoosedEntity = new KeyValuePair<Entity, UnitsData>(cloneData_units2, cloneData_units);
        }
        else if (cloneData_build != null && DataManager.instant.currentBuildsData.ContainsKey(cloneData_build))
        {
            DataManager.instant.currentChoosedEntity = new KeyValuePair<Entity, UnitsData>(cloneData_build, DataManager.instant.currentBuildsData[cloneData_build]);
            cloneData_units = DataManager.instant.currentBuildsData[cloneData_build];
        }
        else
        {
            return;
        }
        // Element info is looked up by the data's onlyId, and showHandbook handles the case where
        // no info is returned.
        ElementDataInfo info = Singleton<ElementModel>.Instance.GetElementInfoById(cloneData_units.onlyId);

        // The handbook panel is opened first, then filled by showHandbook, and finally
        // OpenFromUI(false) is called on it.
        Singleton<UIMgr>.Instance.ShowUI(UIPanelName.HandbookView, null, null, true, false);
        showHandbook(info, cloneData_units);
        HandbookView.Instance.OpenFromUI(false);

    }

    /// <summary>
    /// With element info and a positive onlyId the panel is filled from that info; otherwise it
    /// falls back to the guard template for the data's type, a resolved skin, and the info's level
    /// or 1.
    /// </summary>
    private void showHandbook(ElementDataInfo info, UnitsData unitData)
    {
        if (info != null && unitData != null && unitData.onlyId > 0)
        {
            HandbookView.Instance.RefreshPanel(info, unitData.type, false);
        }
        else
        {
            TElement tele = Singleton<TSelfElementMgr>.Instance.GetGuardByActionType(unitData.type, false);
            TSkin skin = GetSkin(tele, unitData);
            int level = info != null ? info.Level : 1;
            HandbookView.Instance.RefreshPanel(tele, skin, level, false);
        }
    }

    /// <summary>
    /// Skin priority: an explicit useSkin above 0, then the default skin for elements with
    /// elementType above 0, then getJiGuanDefaultSkin for the rest.
    /// </summary>
    private TSkin GetSkin(TElement tele, UnitsData unitData)
    {
        TSkin skin = null;
        if (unitData.useSkin > 0)
        {
            skin = Singleton<TSkinManager>.Instance.GetItem(unitData.useSkin, true);
        }
        else if (tele.elementType > 0)
        {
            skin = Singleton<TSelfSkinMgr>.Instance.getDefaultSkin(tele.actionType);
        }
        else//机关
        {
            skin = Singleton<TSelfSkinMgr>.Instance.getJiGuanDefaultSkin(tele.actionType);
        }
        return skin;
    }


    /// <summary>
    /// Turns off the BoxCollider on every type-403 unit in the map data, so layer-0 raycasts in
    /// Control pass through them.
    /// </summary>
    private void EditCloseBoxCollider()
    {
        foreach (var data in DataManager.instant.currentUnitsData)
        {
            if (data.Value.type == 403)
            {
                BoxCollider boxCollider = data.Key.gameObject.GetComponent<BoxCollider>();
                if (boxCollider != null)
                {
                    boxCollider.enabled = false;
                }
            }
        }
    }

}
