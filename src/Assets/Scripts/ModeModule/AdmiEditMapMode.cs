/*
 * Runs an editor mode for laying out a grid of points and rails through a state machine that goes
 * from none to load to edit. The none state sets the target to load, and the load state calls Load
 * on entry. GetData fetches the map data, rebuilds the entities and sets the target to edit, which
 * lets the load-to-edit transition fire. In edit, left clicks on rail objects tagged "canEditRail"
 * toggle their first child and add or remove their code in currentAdmiEditMapSpotList. Clicks that
 * hit no collider are projected onto the y = 0 plane and spawn a point or line there. The list is
 * a string of four-digit codes x*100+z, each followed by '|'.
 */
using System.Collections.Generic;
using System.Text;
using FSM;
using UnityEngine;
/// <summary>
/// PV1地图设置模式
/// </summary>
public class AdmiEditMapMode : ModeBase
{

    /// <summary>
    /// Set in Awake, so it refers to the most recently awoken instance.
    /// </summary>
    private static AdmiEditMapMode m_instant = null;

    /// <summary>
    /// PV1地图设置模式
    /// </summary>
    public static AdmiEditMapMode instant { get { return m_instant; } }

    /// <summary>
    /// FSM,状态机
    /// </summary>
    private LTStateMachine fsm;
    LTState none;
    LTTransition none_load;

    LTState load;
    LTTransition load_edit;

    LTState edit;

    /// <summary>
    /// 目标状态
    /// </summary>
    public AdmiEditMapModeState targetState = AdmiEditMapModeState.none;

    /// <summary>
    /// 选中的路线图
    /// </summary>
    private GameObject railChoosed;

    /// <summary>
    /// 图片
    /// </summary>
    private GameObject child;

    /// <summary>
    ///当前的地图物资设置列表 
    /// </summary>
    public string currentAdmiEditMapSpotList;


    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        // Publishes this instance through the static instant property.
        m_instant = this;

        modeType = ModeType.admiEditMapMode;

    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // 状态机自动更新,必须在ModeBase这个方法里面过滤掉暂停
        if (!pause)
        {
            //每一帧更新状态机
            fsm.UpdateCallback(Time.deltaTime);
        }
    }


    /// <summary>
    /// 初始化状态机
    /// </summary>
    public override void FSMinit()
    {

        // The none state does nothing on entry; its update only moves the target on.
        none = new LTState();
        none.OnEnter += delegate (IState state)
        {

        };

        none.OnUpdate += delegate (float deltaTime)
        {
            // After ResetParam sets the target to none, the next update sets it to load, and the
            // none_load check then fires.
            if (targetState == AdmiEditMapModeState.none)
            {

                DebugManager.Log("进入停用状态", DebugManager.DEBUG_TYPE.LOG);
                targetState = AdmiEditMapModeState.load;
            }
        };


        // 加载状态
        load = new LTState();
        load.OnEnter += delegate (IState state)
        {
            DebugManager.Log("进入加载状态", DebugManager.DEBUG_TYPE.LOG);
            Load();
        };
        load.OnExit += delegate (IState state) {
            DebugManager.Log("离开加载状态", DebugManager.DEBUG_TYPE.LOG);
            // Runs when load gives way to edit, which happens only after GetData has set the
            // target to edit.
            LoadingView.instance.modeLoadFinish = true;

        };


        //jinru编辑状态
        edit = new LTState();
        edit.OnEnter += delegate (IState state)
        {
            DebugManager.Log("进入编辑状态", DebugManager.DEBUG_TYPE.LOG);
        };
        edit.OnUpdate += delegate (float deltaTime)
        {
            // canControl comes from ModeBase and gates all mouse editing.
            if (canControl)
            {
                Control(deltaTime);
            }
            //通过鼠标控制操作
        };





        //none 到load
        none_load = new LTTransition(none, load);
        none_load.OnCheck += delegate ()
        {

            return targetState == AdmiEditMapModeState.load;
        };
        none.AddTransition(none_load);

        load_edit = new LTTransition(load, edit);

        load_edit.OnCheck += delegate ()
        {
            return targetState == AdmiEditMapModeState.edit;
        };
        load.AddTransition(load_edit);



        // The machine starts in none. FSMinit must run before the first unpaused Update, because
        // Update calls into fsm.
        fsm = new LTStateMachine(none);

        fsm.AddState(load);
        fsm.AddState(edit);

    }



    /// <summary>
    /// 重置数据,防止经常重复使用会出现的错误
    /// </summary>
    public override void ResetParam()
    {
        base.ResetParam();
        // Setting the target back to none makes a reused mode pass through none and load again.
        targetState = AdmiEditMapModeState.none;
    }


    /// <summary>
    /// 开始加载
    /// </summary>
    public override void Load()
    {
        base.Load();
    }
    /// <summary>
    /// 获取数据
    /// </summary>
    public override void GetData()
    {
        DataManager.instant.GetAdminEditMapData();
        // The default list becomes the working string that clicks edit in place.
        currentAdmiEditMapSpotList = DataManager.instant.defaultAdminEditMapSpotList;

        //生成实体
        DeleteAllEntity();
        CreatAllEntity();
        targetState = AdmiEditMapModeState.edit;
    }

    /// <summary>
    /// 删除实体
    /// </summary>
    public override void DeleteAllEntity()
    {
        base.DeleteAllEntity();
    }


    /// <summary>
    /// 生成模式下的所有实体
    /// </summary>
    public override void CreatAllEntity()
    {
        base.CreatAllEntity();

        CreatCanEditRail(DataManager.instant.loadedRail);

    }

    /// <summary>
    /// 控制模式下的所有实体
    /// </summary>
    private void Control(float deltaTime)
    {
        if (Input.GetMouseButtonDown(0)) //检测有无点击
        {
            Vector3 mousePos = Input.mousePosition;

            Ray ray = Camera.main.ScreenPointToRay(mousePos);
            RaycastHit hit;
            // Only colliders on the Default layer count. A miss falls through to the plane
            // projection below.
            if (Physics.Raycast(ray, out hit, Mathf.Infinity, LayerMask.GetMask("Default"))) //每一个点必须有碰撞器
            {
                if (hit.collider.gameObject == null)
                {
                    railChoosed = null;
                    return;

                }
                if (hit.collider.tag == "canEditRail")
                {
                    railChoosed = hit.collider.gameObject;
                    //启用隐藏的图片
                    child = railChoosed.transform.GetChild(0).gameObject;
                    // The rounded world x and z are packed as x*100+z; for example, x=3 and z=4
                    // give 304, which becomes "0304|".
                    int tempInt = Mathf.RoundToInt(railChoosed.transform.position.x) * 100 + Mathf.RoundToInt(railChoosed.transform.position.z);
                    string tempStr;
                    if (tempInt < 1000)
                    {
                        // Padding to four digits makes the text match the entries that
                        // SpawnNewPoint writes.
                        tempStr = tempInt.ToString("0000") + "|";
                    }
                    else
                    {
                        tempStr = tempInt.ToString() + "|";

                    }



                    if (child.activeSelf)
                    {
                        child.SetActive(false);
                        // Removes the code together with its separator, so the remaining entries
                        // stay '|'-terminated.
                        currentAdmiEditMapSpotList = currentAdmiEditMapSpotList.Replace(tempStr, string.Empty);
                        LogString(currentAdmiEditMapSpotList);
                        //统计点与线的数字
                        string[] tempArr = currentAdmiEditMapSpotList.Split('|');
                        int ponitInt = 0;
                        int lineInt = 0;
                        for (int i = 0, length = tempArr.Length; i < length - 1; i++)
                        {
                            int tempSpot = int.Parse(tempArr[i]);
                            int tempRow = tempSpot / 100;
                            int tempColun = tempSpot % 100;
                            if (tempRow % 2 == 0 && tempColun % 2 == 0)
                            {
                                ponitInt++;
                            }
                            else { lineInt++; }
                        }
                        DebugManager.Log(ponitInt.ToString(), DebugManager.DEBUG_TYPE.LOG);
                        DebugManager.Log(lineInt.ToString(), DebugManager.DEBUG_TYPE.LOG);
                    }
                    else
                    {
                        child.SetActive(true);
                        // Adding mirrors removal: the code is appended with its trailing
                        // separator, and the same point and line counts are logged.
                        currentAdmiEditMapSpotList = currentAdmiEditMapSpotList + tempStr;
                        LogString(currentAdmiEditMapSpotList);
                        string[] tempArr = currentAdmiEditMapSpotList.Split('|');
                        int ponitInt = 0;
                        int lineInt = 0;
                        for (int i = 0, length = tempArr.Length; i < length - 1; i++)
                        {
                            int tempSpot = int.Parse(tempArr[i]);
                            int tempRow = tempSpot / 100;
                            int tempColun = tempSpot % 100;
                            if (tempRow % 2 == 0 && tempColun % 2 == 0)
                            {
                                ponitInt++;
                            }
                            else { lineInt++; }
                        }
                        DebugManager.Log(ponitInt.ToString(), DebugManager.DEBUG_TYPE.LOG);
                        DebugManager.Log(lineInt.ToString(), DebugManager.DEBUG_TYPE.LOG);
                    }


                }
                else
                {
                    railChoosed = null;
                    return;
                }
            }
            else
            {
                //计算鼠标点击下面对应的点

                float cameraRayToMapAngle = Vector3.Angle(ray.direction, Vector3.down);   //求出视线与地图xOz平面的角度

                float arfaAngleYLength = ray.origin.y;//求得直角三角形中a角的对边，也就是镜头Y轴
                float arfaAngleHypotenuseLength = Mathf.Sin(Mathf.Deg2Rad * (90 - cameraRayToMapAngle));//求出a角，然后求出a角的正弦值
                float cDistance = arfaAngleYLength / arfaAngleHypotenuseLength;//除之得到斜边距离
                Vector3 point = ray.GetPoint(cDistance);
                Debug.Log($"angle:{cameraRayToMapAngle}|a:{arfaAngleYLength}|c:{cDistance}|pos:{point.ToString()}");
                float px = Mathf.Round(point.x);
                float pz = Mathf.Round(point.z);
                // Both coordinates odd marks a cell centre, where neither a point nor a rail can
                // go. Negative odd values give -1 here, which still counts as odd.
                if (px % 2 != 0 && pz % 2 != 0)
                {

                    Debug.LogWarning("这个位置无法创建点或路线");
                    return;
                }
                SpawnNewPoint((int)px, (int)pz);
                LogString(currentAdmiEditMapSpotList);




            }



        }

    }
    /// <summary>
    /// 打印捆索
    /// </summary>
    /// <param name="str"></param>
    private void LogString(string str)
    {
        // Prints each four-digit code as "xx,zz"; for example, "0304|1002|" logs as "03,04|10,02".
        // Entries of any other length are skipped.
        if (string.IsNullOrEmpty(str)) { return; }
        string[] stringArr = str.Split('|');
        StringBuilder tempSb = new StringBuilder(string.Empty);
        for (int i = 0; i < stringArr.Length; i++)
        {
            if (stringArr[i].Length != 4) { continue; }
            tempSb.Append(stringArr[i].Insert(2, ","));
            tempSb.Append("|");
        }

        // Drops the separator left after the last printed entry.
        if (tempSb.Length > 0 && tempSb[tempSb.Length - 1] == '|')
        {
            tempSb = tempSb.Remove(tempSb.Length - 1, 1);
        }

        Debug.Log(tempSb);

    }

    
    /// <summary>
    /// 生成新的点位置
    /// </summary>
    public void SpawnNewPoint(int x, int y)
    {
        // Uses the same x*100+y packing as the click handler, so spawned entries match clicked
        // ones.
        int tempInt = x * 100 + y;
        GameObject go = null;
        GameObject temppoint = (GameObject)Singleton<ResourcesManager>.Instance.Load(EntityDefine.entityDefineDic[EntityType.CanEditPoint]);
        GameObject tempLine = (GameObject)Singleton<ResourcesManager>.Instance.Load(EntityDefine.entityDefineDic[EntityType.CanEditLine]);
        // Parity picks the prefab: even and even gives a point, odd x gives a line, and odd y
        // gives a line turned 90° about Y. The code is appended in every branch.
        if (x % 2 == 0 && y % 2 == 0)
        {


            go = Instantiate(temppoint, this.transform);

            go.transform.position = new Vector3(x, 0f, y);
        }
        else if (x % 2 != 0 && y % 2 == 0)
        {
            go = Instantiate(tempLine, this.transform);
            go.transform.position = new Vector3(x, 0f, y);

        }
        else if (x % 2 == 0 && y % 2 != 0)
        {

            go = Instantiate(tempLine, this.transform);
            go.transform.position = new Vector3(x, 0f, y);
            go.transform.eulerAngles = new Vector3(0, 90, 0);
        }
        else
        {

            DebugManager.Log(x + "行" + y + "列数据录入错误", DebugManager.DEBUG_TYPE.LOG);
        }
        currentAdmiEditMapSpotList = currentAdmiEditMapSpotList + tempInt.ToString("0000") + "|";
    }


}
