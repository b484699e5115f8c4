/*
 * Runs a guided editing mode in which a three-state machine (none, load, edit) moves forward
 * according to targetState, and the edit state turns mouse or touch input into selecting, dragging
 * and rotating gard units. Update ticks the machine only while not paused, so FSMinit must have
 * built it before the first unpaused frame. Loading ends when GetData fetches edit data, rebuilds
 * every entity and sets targetState to edit. During editing, Control moves each gard's UnitsData
 * between DataManager's currentUnitsData (tagged "point" spots) and currentRestUnitsData (tagged
 * "restPoint" spots) and re-lays out stacked units. While a guide is shown, it accepts only the
 * object whose name matches the current guide step's trgArg1.
 */
using System.Collections.Generic;
using UnityEngine;
using FSM;

///
/// 引导模式的编辑模块
/// 


public class GuideEditMode : ModeBase
{
    /// <summary>
    /// Static backing field for instant; Awake overwrites it, so the most recently awakened
    /// component wins.
    /// </summary>
    private static GuideEditMode m_instant;

    /// <summary>
    /// Built only in FSMinit; it stays null until then, and Update would throw if it ran unpaused
    /// before FSMinit.
    /// </summary>
    private LTStateMachine fsm;
    private LTState none;
    private LTTransition none_load;
    private LTState load;
    private LTTransition load_edit;
    private LTState edit;

    /// <summary>
    /// Drives every transition: each transition check only compares this value, so writing it is
    /// how the mode asks to move to the next state.
    /// </summary>
    public GuideEditModeState targetState = GuideEditModeState.none;

    /// <summary>
    /// Gard currently picked by a press; null means no selection, and the drag, click and release
    /// branches of Control all require it.
    /// </summary>
    private GameObject unitsChoosed;
    /// <summary>
    /// Set once a drag actually moves the gard; it stops the release from being treated as a click
    /// that rotates.
    /// </summary>
    private bool isDrag = false;
    /// <summary>
    /// Makes the long-press branch run at most once per press; it is cleared on the next press.
    /// </summary>
    private bool isLongClick = false;

    /// <summary>
    /// Seconds since the last press. It grows every edit frame and is zeroed on press; the
    /// one-second threshold separates click and drag from long press.
    /// </summary>
    private float downTime = 0;

    public static GuideEditMode instant
    {
        get
        {
            return m_instant;
        }

    }

    /// <summary>
    /// Registers the singleton and tags the mode type as soon as the component wakes.
    /// </summary>
    private void Awake()
    {
        m_instant = this;
        modeType = ModeType.guideEditMode;
    }

    private void Start()
    {

    }

    private void Update()
    {
        // When paused, no state logic or input handling runs at all, because Control is only
        // reached through the edit state's update.
        if (!pause)
        {
            fsm.UpdateCallback(Time.deltaTime);
        }
    }

    /// <summary>
    /// Builds the machine none → load → edit. Each transition fires once its check sees the
    /// matching targetState value, and nothing leads back from edit.
    /// </summary>
    public override void FSMinit()
    {
        none = new LTState();
        none.OnEnter += (FSM.IState state) =>
        {
        };
        // Leaving none needs no outside request: the first update that finds targetState still
        // none sets it to load, so the none → load check passes afterwards.
        none.OnUpdate += (float deltaTime) =>
        {
            if (targetState == GuideEditModeState.none)
            {
                DebugManager.Log("进入停用状态", DebugManager.DEBUG_TYPE.LOG);

                targetState = GuideEditModeState.load;
            }
        };

        load = new LTState();
        // Entering load starts the mode's Load; the machine then stays in load until something
        // sets targetState to edit, as GetData does.
        load.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入加载状态", DebugManager.DEBUG_TYPE.LOG);
            Load();
        };
        // The loading view is told this mode has finished loading only when load is left, that is,
        // once edit has been requested.
        load.OnExit += (FSM.IState state) =>
        {
            DebugManager.Log("离开加载状态", DebugManager.DEBUG_TYPE.LOG);
            LoadingView.instance.modeLoadFinish = true;
        };

        edit = new LTState();
        edit.OnEnter += (FSM.IState state) =>
        {
            DebugManager.Log("进入编辑状态", DebugManager.DEBUG_TYPE.LOG);
        };
        // Input is handled only in edit and only while canControl is true; otherwise presses and
        // drags are ignored for that frame.
        edit.OnUpdate += (float deltaTime) =>
        {
            if (canControl)
            {
                Control(deltaTime);
            }

        };

        none_load = new LTTransition(none, load);
        none_load.OnCheck += () =>
        {
            return targetState == GuideEditModeState.load;
        };
        none.AddTransition(none_load);

        load_edit = new LTTransition(load, edit);
        load_edit.OnCheck += () =>
        {
            return targetState == GuideEditModeState.edit;
        };
        load.AddTransition(load_edit);

        // none is the start state; load and edit are added separately.
        fsm = new LTStateMachine(none);
        fsm.AddState(load);
        fsm.AddState(edit);
    }

    /// <summary>
    /// Putting targetState back to none makes the none state request load again on its next update.
    /// </summary>
    public override void ResetParam()
    {
        base.ResetParam();
        targetState = GuideEditModeState.none;
    }

    public override void Load()
    {
        base.Load();
    }

    /// <summary>
    /// Order matters: edit data is fetched before the entities are deleted and recreated from it,
    /// and only then is edit requested, which lets the load → edit transition fire.
    /// </summary>
    public override void GetData()
    {
        DataManager.instant.GetEditData();
        DeleteAllEntity();
        CreatAllEntity();
        targetState = GuideEditModeState.edit;
    }

    public override void DeleteAllEntity()
    {
        base.DeleteAllEntity();
    }

    /// <summary>
    /// After the base entities, each kind is built from DataManager's loaded lists. The overlap
    /// offsets are applied last, once every unit that may share a spot exists.
    /// </summary>
    public override void CreatAllEntity()
    {
        base.CreatAllEntity();
        CreatRail(DataManager.instant.loadedRail);
        CreatRestPoint(DataManager.instant.loadedRestPoint);
        CreatDoor(DataManager.instant.loadedDoor, 0);
        CreatBox(DataManager.instant.loadedBox);
        CreatGards(DataManager.instant.loadedGards,0);
        CreatWaitGards(DataManager.instant.loadedWaitGards,0);
        CreatItem(DataManager.instant.loadedItem);
        AllOverlapOffset();
    }

    /// <summary>
    /// Only one branch of the else-if chain runs per frame, checked in this order: press, drag
    /// while held, short click release, long press, other release.
    /// </summary>
    void Control(float deltaTime)
    {
        // Accumulated before the branches so that the held-button checks see the time since the
        // press.
        downTime += deltaTime;
        //左键或手指按下
        if (Input.GetMouseButtonDown(0))
        {
            isDrag = false;
            isLongClick = false;
            downTime = 0;
            // Layer mask 1 limits the ray to layer 0. When nothing is hit, the selection is left
            // as it was.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, 1))
            {
                bool canChoosed = true;
                // With a guide showing, a press selects only an object whose name equals the guide
                // step's trgArg1 as text.
                if(Singleton<GuideModel>.Instance.showGuide && GameManager.instance.curGuideInfo.trgArg1.ToString() != hitInfo.collider.gameObject.name)
                {
                    canChoosed = false;
                }
                if (canChoosed && hitInfo.collider.gameObject.GetComponent<Gard>())
                {
                    // Only objects carrying a Gard component can be selected; the choose marker is
                    // shown on them.
                    unitsChoosed = hitInfo.collider.gameObject;
                    unitsChoosed.GetComponent<Units>().ChooseTag.Pos.SetActive(true);
                }
                else
                {
                    unitsChoosed = null;
                    return;
                }
            }

        }
        else if (Input.GetMouseButton(0) && unitsChoosed != null && (isDrag || downTime < 1))
        {
            //左键或手指拖动
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Every hit along the ray is examined, so a gard or other collider over a spot does
            // not hide the "point" or "restPoint" collider beneath it.
            RaycastHit[] hitInfos = Physics.RaycastAll(ray, Mathf.Infinity, 1);

            foreach (RaycastHit hit in hitInfos)
            {
                if (hit.collider.gameObject == null)
                {
                    continue;
                }

                if (hit.collider.gameObject.tag == "point")
                {
                    // Spot coordinates are the collider's world x and z rounded to whole numbers;
                    // z is stored as the data's y.
                    int hitPosX = Mathf.RoundToInt(hit.collider.gameObject.transform.position.x);
                    int hitPosY = Mathf.RoundToInt(hit.collider.gameObject.transform.position.z);

                    //获取选中点上目标原来的位置
                    int choosePosX;
                    int choosePosY;
                    // The gard's current coordinates come from the rest dictionary if it sits on a
                    // rest spot, otherwise from the board dictionary.
                    if (DataManager.instant.currentRestUnitsData.ContainsKey(unitsChoosed.GetComponent<Units>()))
                    {
                        choosePosX = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].x;
                        choosePosY = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].y;
                    }
                    else
                    {
                        choosePosX = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].x;
                        choosePosY = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].y;
                    }

                    // Hovering the gard's own spot leaves Control for this frame entirely,
                    // skipping any remaining hits.
                    if (hitPosX == choosePosX && hitPosY == choosePosY)
                    {
                        return;
                    }
                    isDrag = true;

                    int gardCount = 0;
                    bool doorFind = false;
                    bool boxFind = false;

                    // Type codes 201–299 are counted as gards on the target spot; 301 and 302 set
                    // doorFind or boxFind and end the scan early.
                    foreach (var item in DataManager.instant.currentUnitsData)
                    {
                        if (item.Value.type > 200 && item.Value.type < 300)
                        {
                            if (item.Value.x == hitPosX && item.Value.y == hitPosY)
                            {
                                gardCount++; //统计选中点上有几个gard
                            }
                        }
                        else if (item.Value.type == 301)
                        {
                            if (item.Value.x == hitPosX && item.Value.y == hitPosY)
                            {
                                doorFind = true;
                                break;
                            }
                        }
                        else if (item.Value.type == 302)
                        {
                            if (item.Value.x == hitPosX && item.Value.y == hitPosY)
                            {
                                boxFind = true;
                                break;
                            }
                        }
                    }

                    // A move onto a point is refused if a 301 or 302 unit is there or four gards
                    // already are. For example, 3 gards there gives gardCount 3 < 4, so the move
                    // makes 4; with 4 it is refused.
                    if (unitsChoosed.GetComponent<Gard>() && !doorFind && !boxFind && gardCount < 4)//如果选中门或箱子则不允许拖动，点上gard数不能超过4个
                    {
                        // A gard coming from a rest spot has its data moved into the board
                        // dictionary with isRest 0 before its coordinates are changed, so the
                        // lookups below find it.
                        if (DataManager.instant.currentRestUnitsData.ContainsKey(unitsChoosed.GetComponent<Units>()))
                        {
                            DataManager.instant.currentUnitsData.Add(unitsChoosed.GetComponent<Gard>(), DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Gard>()]);
                            DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Gard>()].isRest = 0;
                            DataManager.instant.currentRestUnitsData.Remove(unitsChoosed.GetComponent<Gard>());
                        }
                        // The old coordinates are read before they are overwritten; for a gard
                        // that came from rest, they are its rest spot.
                        int last_choosePosX = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].x;
                        int last_choosePosY = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].y;
                        int last_count = 0;
                        int last_index = 1;
                        DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].x = hitPosX;
                        DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].y = hitPosY;
                        gardCount++;
                        int count = 0;
                        int index = 1;
                        // Counts the non-403 units at the new spot (the moved gard now included)
                        // and at the old spot (it now excluded). The else-if counts each unit
                        // once.
                        foreach (var item in DataManager.instant.currentUnitsData)//刷新选中gard点上的位置和原来gard点上的位置
                        {
                            if (item.Value.type == 403)
                            {
                                continue;
                            }
                            if (item.Value.x == hitPosX && item.Value.y == hitPosY)
                            {
                                count++;
                            }
                            else if (item.Value.x == last_choosePosX && item.Value.y == last_choosePosY)
                            {
                                last_count++;
                            }
                        }
                        // Lays out both spots again with 1-based indexes. For example, joining one
                        // gard gives count 2, indexes 1 and 2; leaving two gards behind gives
                        // last_count 1, index 1.
                        foreach (var item in DataManager.instant.currentUnitsData)
                        {
                            if (item.Value.type == 403)
                            {
                                continue;
                            }
                            if (item.Value.x == hitPosX && item.Value.y == hitPosY)
                            {
                                // Units sit at height 0.01 above the spot centre, shifted by
                                // OverlapOffset so that stacked units do not overlap.
                                item.Key.transform.position = new Vector3(hitPosX, 0.01f, hitPosY) + item.Key.OverlapOffset(count, index++);
                            }
                            if (item.Value.x == last_choosePosX && item.Value.y == last_choosePosY)
                            {
                                item.Key.transform.position = new Vector3(last_choosePosX, 0.01f, last_choosePosY) + item.Key.OverlapOffset(last_count, last_index++);
                            }
                        }

                        // With a guide step that defines a drag arrow, the arrow is hidden once
                        // the gard stands on its dragDownPositon and shown again anywhere else.
                        if (GameManager.instance.curGuideInfo != null && GameManager.instance.curGuideInfo.dragArrow_from.Length > 0)
                        {
                            UnitsData result = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()];
                            if (result.x == unitsChoosed.GetComponent<Units>().dragDownPositon.x && result.y == unitsChoosed.GetComponent<Units>().dragDownPositon.y)
                            {
                                GameManager.instance.curDragArrow.SetActive(false);
                            }
                            else
                            {
                                GameManager.instance.curDragArrow.SetActive(true);
                            }
                        }
                        
                    }
                }
                else if (hit.collider.gameObject.tag == "restPoint")
                {
                    int hitPosX = Mathf.RoundToInt(hit.collider.gameObject.transform.position.x);
                    int hitPosY = Mathf.RoundToInt(hit.collider.gameObject.transform.position.z);

                    int choosePosX, choosePosY;
                    if (DataManager.instant.currentRestUnitsData.ContainsKey(unitsChoosed.GetComponent<Units>()))
                    {
                        choosePosX = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].x;
                        choosePosY = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].y;
                    }
                    else
                    {
                        choosePosX = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].x;
                        choosePosY = DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Units>()].y;
                    }

                    if (hitPosX == choosePosX && hitPosY == choosePosY)
                    {
                        return;
                    }
                    isDrag = true;

                    bool gardFind = false;

                    // Only gard-type units already in the rest dictionary block the spot, so each
                    // rest spot holds at most one gard.
                    foreach (var item in DataManager.instant.currentRestUnitsData)
                    {
                        if (item.Value.type > 200 && item.Value.type < 300)
                        {
                            if (item.Value.x == hitPosX && item.Value.y == hitPosY)
                            {
                                gardFind = true;
                                break;
                            }
                        }
                    }

                    if (unitsChoosed.GetComponent<Gard>() && !gardFind)
                    {
                        // A gard coming from the board has its data moved into the rest dictionary
                        // with isRest 1 and removed from the board dictionary, so it is no longer
                        // counted there.
                        if (!DataManager.instant.currentRestUnitsData.ContainsKey(unitsChoosed.GetComponent<Units>()))
                        {
                            DataManager.instant.currentRestUnitsData.Add(unitsChoosed.GetComponent<Gard>(), DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Gard>()]);
                            DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Gard>()].isRest = 1;
                            DataManager.instant.currentUnitsData.Remove(unitsChoosed.GetComponent<Gard>());
                        }
                        int last_count = 0;
                        int last_index = 1;
                        int last_choosePosX = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].x;
                        int last_choosePosY = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].y;
                        DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].x = hitPosX;
                        DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()].y = hitPosY;
                        // Re-lays out the units left at the old coordinates using the board
                        // dictionary only. The moved gard is absent from it now, so it is not
                        // among them.
                        foreach (var item in DataManager.instant.currentUnitsData)
                        {
                            if (item.Value.type == 403)
                            {
                                continue;
                            }
                            if (item.Value.x == last_choosePosX && item.Value.y == last_choosePosY)
                            {
                                last_count++;
                            }
                        }
                        foreach (var item in DataManager.instant.currentUnitsData)
                        {
                            if (item.Value.type == 403)
                            {
                                continue;
                            }
                            if (item.Value.x == last_choosePosX && item.Value.y == last_choosePosY)
                            {
                                item.Key.transform.position = new Vector3(last_choosePosX, 0.01f, last_choosePosY) + item.Key.OverlapOffset(last_count, last_index++);
                            }
                        }

                        // On a rest spot the gard is placed at the spot centre with no overlap
                        // offset, since it is alone there.
                        unitsChoosed.transform.position = new Vector3(hitPosX, 0.01f, hitPosY);

                        if (GameManager.instance.curGuideInfo != null && GameManager.instance.curGuideInfo.dragArrow_from.Length > 0)
                        {
                            UnitsData result = DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Units>()];
                            if (result.x == unitsChoosed.GetComponent<Units>().dragDownPositon.x && result.y == unitsChoosed.GetComponent<Units>().dragDownPositon.y)
                            {
                                GameManager.instance.curDragArrow.SetActive(false);
                            }
                            else
                            {
                                GameManager.instance.curDragArrow.SetActive(true);
                            }
                        }
                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0) && !isDrag && downTime < 1 && unitsChoosed != null)
        {
            //左键或手指弹起
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, Mathf.Infinity, 1))
            {
                if (hitInfo.collider.gameObject != null)
                {
                    bool canChoosed = true;
                    // With a guide showing, a click is accepted only when the step's trigger is
                    // CLICK_GARD and the clicked object's name matches trgArg1.
                    if(Singleton<GuideModel>.Instance.showGuide)
                    {
                        if (GameManager.instance.curGuideInfo.trigger != ConfigDataGuideInfo.TRIGGER_TYPE.CLICK_GARD)
                        {
                            canChoosed = false;
                        }
                        else
                        {
                            if (GameManager.instance.curGuideInfo.trgArg1.ToString() != hitInfo.collider.gameObject.name)
                            {
                                canChoosed = false;
                            }
                        }                        
                    }

                    // The release must land on the same gard that was pressed; releasing over
                    // anything else only clears the selection.
                    if (canChoosed&&hitInfo.collider.gameObject.GetComponent<Gard>() && hitInfo.collider.gameObject == unitsChoosed)
                    {
                        Gard thisGard = hitInfo.collider.gameObject.GetComponent<Units>() as Gard;
                        if (thisGard.OnClick != null)
                        {
                            thisGard.OnClick();
                        }
                        // Each accepted click turns the gard 90° about the vertical axis, and
                        // direction cycles 0→1→2→3→0 to match, for example 3 becomes 0.
                        unitsChoosed.transform.eulerAngles = unitsChoosed.transform.eulerAngles + new Vector3(0, 90, 0);
                        if (DataManager.instant.currentRestUnitsData.ContainsKey(unitsChoosed.GetComponent<Gard>()))
                        {
                            if (DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Gard>()].direction == 3)
                            {
                                DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Gard>()].direction = 0;
                            }
                            else
                            {
                                DataManager.instant.currentRestUnitsData[unitsChoosed.GetComponent<Gard>()].direction++;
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
                                DataManager.instant.currentUnitsData[unitsChoosed.GetComponent<Gard>()].direction++;
                            }
                            // Danger points are shown again only after rotating a gard on the
                            // board, not one on a rest spot.
                            ShowDangerPoints();
                        }
                    }
                }
            }
            // The selection is cleared on every short release, whether or not the click was
            // accepted.
            unitsChoosed.GetComponent<Units>().ChooseTag.Pos.SetActive(false);
            unitsChoosed = null;
        }
        else if (Input.GetMouseButton(0) && unitsChoosed != null && !isDrag && downTime >= 1 && isLongClick == false)
        {
            isLongClick = true;
            DebugManager.Log("长按", DebugManager.DEBUG_TYPE.LOG);
            unitsChoosed.GetComponent<Units>().ChooseTag.Pos.SetActive(false);
            unitsChoosed = null;
        }
        else if (Input.GetMouseButtonUp(0) && unitsChoosed != null)
        {
            Units units = unitsChoosed.GetComponent<Units>();
            if (units != null)
            {
                if (units.OnDragDown != null)
                {
                    // The gard's data is looked up in whichever dictionary holds it. OnDragDown
                    // runs only if the drop spot equals dragDownPositon.
                    UnitsData result = DataManager.instant.currentRestUnitsData.ContainsKey(units) ? DataManager.instant.currentRestUnitsData[units] : DataManager.instant.currentUnitsData[units];
                    if (result.x == units.dragDownPositon.x && result.y == units.dragDownPositon.y)
                    {
                        units.OnDragDown();
                    }
                }
            }
            else
            {
                Debug.LogError("拖拽的目标上没有挂载GARD");
            }
            unitsChoosed.GetComponent<Units>().ChooseTag.Pos.SetActive(false);
            unitsChoosed = null;
        }
    }
}
