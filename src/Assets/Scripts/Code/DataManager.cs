using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Other scripts reach this component through instant, which is set in Awake, so they must not read
/// it before this component has awoken.
/// </summary>
public class DataManager : MonoBehaviour
{
    /// <summary>
    /// Written only in Awake; if several DataManager components exist, instant returns the last one
    /// to awake.
    /// </summary>
    private static DataManager m_instant;
    /// <summary>
    /// Time.time of the last request start or heartbeat; HeartBeat fires only when at least 10
    /// seconds have passed since this value.
    /// </summary>
    public float heartBeatTime;

    public bool CollectResFlag = false;

    /// <summary>
    /// Returns null until a DataManager has run Awake.
    /// </summary>
    public static DataManager instant
    {
        get
        {
            return m_instant;
        }
    }
    /// <summary>
    /// Live units of the running mode keyed by their scene object; the Take...Data predictors read
    /// it, and the save methods serialise its values in enumeration order.
    /// </summary>
    public Dictionary<Units, UnitsData> currentUnitsData;
    /// <summary>
    /// Prediction of the board after the next move, rebuilt from nothing by each Take...Data
    /// method; AddOneStep reads the cat's predicted square from it, so a prediction must exist
    /// before a check-mode step limit is tested.
    /// </summary>
    public Dictionary<Units, UnitsData> nextUnitsData;
    /// <summary>
    /// Building counterpart of currentUnitsData; EncodeDictionaryBuildDataToString serialises a
    /// dictionary of this shape.
    /// </summary>
    public Dictionary<Build, UnitsData> currentBuildsData;
    /// <summary>
    /// Units standing on rest points; the first IsEmptyRestPos overload treats a rest point as
    /// taken when any entry here shares its square.
    /// </summary>
    public Dictionary<Units, UnitsData> currentRestUnitsData;
    public KeyValuePair<Entity, UnitsData> currentChoosedEntity;
    /// <summary>
    /// Lowered by ReduceLife and AttackModeRestart, both of which clamp it at 0.
    /// </summary>
    public int currentLife
    {
        get;
        set;
    }
    /// <summary>
    /// Reads and writes the private maxHp field.
    /// </summary>
    public int maxLife
    {
        get { return maxHp; }
        set { maxHp = value; }
    }
    public int currentStarLevel
    {
        get;
        set;
    }
    // 通用数据
    public int guideLoadedMapId;
    /// <summary>
    /// Map id whose rail and rest points are currently loaded; each loader sets it together with
    /// loadedRail and loadedRestPoint.
    /// </summary>
    public int loadedMapId;
    /// <summary>
    /// Rail squares packed as x * 100 + y, taken from the map config or from the admin spot list.
    /// </summary>
    public List<int> loadedRail;
    /// <summary>
    /// Rest squares in the same packing; TryUnitsData marks a parsed unit as resting when its
    /// square appears here, so this list must belong to the layout being parsed.
    /// </summary>
    public List<int> loadedRestPoint;
    /// <summary>
    /// Buildings with type codes 303 to 399; also filled by AddUnitToDataManager for types 303 to
    /// 306.
    /// </summary>
    public List<UnitsData> loadedBuilds;
    /// <summary>
    /// Guards that are on the board (isRest 0); the level-up rebuild leaves it empty and seats
    /// every guard on a rest point instead.
    /// </summary>
    public List<UnitsData> loadedGards;
    /// <summary>
    /// Init gives the door, box and cat placeholder objects, so their fields can be read before a
    /// layout is loaded; loaders that find no such unit keep the previous object.
    /// </summary>
    public UnitsData loadedDoor;
    public UnitsData loadedBox;
    public UnitsData loadedCat;
    /// <summary>
    /// Guards with isRest 1, in parse order.
    /// </summary>
    public List<UnitsData> loadedWaitGards;
    /// <summary>
    /// Item units with type codes 401 to 499; Init leaves it null, so a loader must create it
    /// before AddUnitToDataManager adds an item.
    /// </summary>
    public List<UnitsData> loadedItem;
    /// <summary>
    /// Set only by AddUnitToDataManager; while it is null, homeTotemLevel reads the cached
    /// tempTotemLv.
    /// </summary>
    public UnitsData loadedTotem;
    public UnitsData loadedGoldCreater;
    public UnitsData loadedHomeStoneCreater;
    public UnitsData loadedHomeStoneSaver;

    /// <summary>
    /// Parses matcherLocalData.units on every read and counts units whose type lies strictly
    /// between 200 and 300; types 201, 205 and 302 give 2. Only the first layout slot is read, and
    /// an empty or null string gives 0.
    /// </summary>
    public int MatcherGardNum
    {
        get
        {
            int num = 0;
            List<UnitsData> tempList = new List<UnitsData>();
            TryUnitsDataList(matcherLocalData.units, out tempList);
            foreach (UnitsData item in tempList)
            {
                if (item.type > 200 && item.type < 300)
                {
                    num++;
                }
            }
            return num;
        }
    }
    // 本地数据
    public LocalData homeLocalData;

    /// <summary>
    /// Recomputes the home summary from homeLocalData.units only, whichever slot enabledEditNum
    /// selects. The counters and the upgrade flag are cleared first so values from an earlier
    /// record do not survive.
    /// </summary>
    internal void RefreshHomeLocalDataRela()
    {
        homeGardNum = 0;
        for (int i = 0; i < homeGardNumArray.Length; i++)
        {
            homeGardNumArray[i] = 0;
        }
        homeExitUpgrade = false;

        // The out parameter replaces tempList; an empty or null units string gives an empty list,
        // leaving only the cleared counters and the resource snapshot.
        List<UnitsData> tempList = new List<UnitsData>();
        TryUnitsDataList(homeLocalData.units, out tempList);
        foreach (UnitsData item in tempList)
        {
            // A single unit with isUpdate 1 is enough to set the flag, and nothing in the loop
            // clears it again.
            if (item.isUpdate == 1)
            {
                homeExitUpgrade = true;
            }

            // Assigning a level property also writes the level into the matching loaded unit when
            // one exists, so homeBoxLevel = 3 updates loadedBox.level as well as tempBoxLv.
            if (item.type == 101)
            {
                homeCatLevel = item.level;
            }
            else if (item.type == 302)
            {
                homeBoxLevel = item.level;
            }
            else if (item.type == 303)
            {
                homeTotemLevel = item.level;
            }
            else if (item.type == 304)
            {
                homeGoldCreaterLevel = item.level;
            }
            else if (item.type == 305)
            {
                homeStoneCreaterLevel = item.level;
            }
            else if (item.type == 306)
            {
                homeStoneSaverLevel = item.level;
            }
            else if (item.type > 200 && item.type < 300)
            {
                homeGardNum++;
                if (item.type == 201)
                {
                    homeGardNumArray[0]++;
                }
                else if (item.type == 202)
                {
                    homeGardNumArray[1]++;
                }
                else if (item.type == 203)
                {
                    homeGardNumArray[2]++;
                }
                else if (item.type == 204)
                {
                    homeGardNumArray[3]++;
                }
                else if (item.type == 205)
                {
                    homeGardNumArray[4]++;
                }
                else if (item.type == 206)
                {
                    homeGardNumArray[5]++;
                }
                else if (item.type == 207)
                {
                    homeGardNumArray[6]++;
                }
                else if (item.type == 208)
                {
                    homeGardNumArray[7]++;
                }
                else if (item.type == 209)
                {
                    homeGardNumArray[8]++;
                }
                else if (item.type == 210)
                {
                    homeGardNumArray[9]++;
                }
                else if (item.type == 211)
                {
                    homeGardNumArray[10]++;
                }
            }
        }
        // Snapshot of gold and stone taken after the refresh, stored as the before-values named in
        // the field comments below.
        homeBeforeGold = homeLocalData.gold;
        homeBeforeStone = homeLocalData.stone;
    }
    /// <summary>
    /// Opponent record; GetSolutionModeData and MatcherGardNum read it, and FinishGuideEdit
    /// replaces it with a blank LocalData.
    /// </summary>
    public LocalData matcherLocalData;
    /// <summary>
    /// Replaced by GetDefendLogData; GetReplayModeData indexes it with replayIndex, which must be
    /// within its count.
    /// </summary>
    public List<ReplayLocalData> replayLocalDataList;
    /// <summary>
    /// Filled by GetSelfData from every JSON object after the first in its reply.
    /// </summary>
    public List<ReplayLocalData> newReplayLocalDataList;
    public List<LadderLocalData> LadderLocalDataList;
    public AttackSaveLocalData attackSaveLocalData;

    // 通用变量
    public int homeGardNum;                         //巢穴守卫数
    public int[] homeGardNumArray = new int[12];    //各类守卫数
    public bool homeExitUpgrade;                    //是否有升级建筑 如果有则不保存
    public double homeBeforeGold;                   //在巢穴左下角提醒黄金的实际数量
    public double homeBeforeStone;                  //在巢穴左下角提醒钥匙的实际数量
    public double homeGoldDif;                      //主巢穴生长的黄金数量
    public double homeStoneDif;                     //主巢穴生长的钥匙数量

    /// <summary>
    /// Fallback levels returned by the home...Level properties while the matching loaded unit is
    /// null; each setter writes here as well as into the unit.
    /// </summary>
    private int tempTotemLv;
    private int tempBoxLv;
    private int tempGoldCreaterLv;
    private int tempStoneCreaterLv;
    private int tempStoneSaverLv;
    private int tempCatLv;

    /// <summary>
    /// Unlike the other level properties this one has no floor of 1, so it can return 0 or less;
    /// loadedTotem starts null, so the cached value is used until AddUnitToDataManager sets it.
    /// </summary>
    public int homeTotemLevel
    {
        get { return loadedTotem == null ? tempTotemLv : loadedTotem.level; }
        set
        {
            tempTotemLv = value;
            if (loadedTotem != null)
            {
                loadedTotem.level = value;
            }
        }
    }
    /// <summary>
    /// Returns loadedBox.level when loadedBox exists, otherwise the cached value, and never less
    /// than 1. Task rewards look up storage limits with 30200 + this level.
    /// </summary>
    public int homeBoxLevel
    {
        get { return Mathf.Max(1, loadedBox == null ? tempBoxLv : loadedBox.level); }
        set
        {
            tempBoxLv = value;
            if (loadedBox != null)
            {
                loadedBox.level = value;
            }
        }
    }
    /// <summary>
    /// Same pattern as homeBoxLevel, backed by loadedGoldCreater and floored at 1.
    /// </summary>
    public int homeGoldCreaterLevel
    {
        get { return Mathf.Max(1, loadedGoldCreater == null ? tempGoldCreaterLv : loadedGoldCreater.level); }
        set
        {
            tempGoldCreaterLv = value;
            if (loadedGoldCreater != null)
            {
                loadedGoldCreater.level = value;
            }
        }
    }
    /// <summary>
    /// Backed by loadedHomeStoneCreater and floored at 1; RefreshHomeLocalDataRela sets it from
    /// type 305.
    /// </summary>
    public int homeStoneCreaterLevel
    {
        get { return Mathf.Max(1, loadedHomeStoneCreater == null ? tempStoneCreaterLv : loadedHomeStoneCreater.level); }
        set
        {
            tempStoneCreaterLv = value;
            if (loadedHomeStoneCreater != null)
            {
                loadedHomeStoneCreater.level = value;
            }
        }
    }
    /// <summary>
    /// Backed by loadedHomeStoneSaver and floored at 1; the task award methods look up maxSaveStone
    /// with 30600 + this level.
    /// </summary>
    public int homeStoneSaverLevel
    {
        get { return Mathf.Max(1, loadedHomeStoneSaver == null ? tempStoneSaverLv : loadedHomeStoneSaver.level); }
        set
        {
            tempStoneSaverLv = value;
            if (loadedHomeStoneSaver != null)
            {
                loadedHomeStoneSaver.level = value;
            }
        }
    }
    /// <summary>
    /// Backed by loadedCat and floored at 1; StartAttack reads the starting life from the
    /// game-value row 10000 + this level.
    /// </summary>
    public int homeCatLevel
    {
        get { return Mathf.Max(1, loadedCat == null ? tempCatLv : loadedCat.level); }
        set
        {
            tempCatLv = value;
            if (loadedCat != null)
            {
                loadedCat.level = value;
            }
        }
    }
    
    /// <summary>
    /// JSON array of task entries, rebuilt by GetTaskData and by the GetTaskAward coroutine from
    /// every reply element after the first.
    /// </summary>
    public LitJson.JsonData taskInfo;
    /// <summary>
    /// Backing field for maxLife.
    /// </summary>
    private int maxHp;

    // ====================refactoring==============================
    public SafeInt aidkitSpawnPos;
    public SafeInt aidkitCurPos;
    /// <summary>
    /// Output targets for CountCupWithStarLevel when these fields are passed by ref.
    /// </summary>
    public SafeInt getGold;
    public bool toGoldMax;
    public SafeInt getCup;
    public SafeInt matcherGetCup;
    public SafeInt matcherLostGold;
    public int matcherMapLevel;
    // ==============================================================


    public bool GetAwardTipViewTitle = true;
    /// <summary>
    /// Rewards shown by GetAwardTipView; the award callbacks clear and refill it just before
    /// opening that view.
    /// </summary>
    public List<AwardData> awards = new List<AwardData>();
    public bool isEdit;
    /// <summary>
    /// Set by ShowLostConnectionTipView so the disconnection view opens only once; nothing in this
    /// class clears it.
    /// </summary>
    public bool disconnection;
    public bool isLevelUpEdit;
    /// <summary>
    /// Index into replayLocalDataList used by GetReplayModeData.
    /// </summary>
    public int replayIndex;
    /// <summary>
    /// NeedUpdate stores 13 and OnServerClosed stores 16 here, together with the title and texts
    /// below, before opening TipView.
    /// </summary>
    public int tipState;
    public string tipTitle;
    public string tipWord;
    public string tipCommonText;
    public int tipGoldLack;
    public int tipStoneLack;
    public int tipCostDiamond;
    public int tipGoodsType;
    public int attackSaveFinish;
    public bool isBackAttack;
    public int backAttackId;
    public int backAttackReplayId;
    public int uiGoldValue;
    public float uiGoldBarValue;
    public int uiStoneValue;
    public float uiStoneBarValue;
    /// <summary>
    /// Holds the fixed spot list that GetAdminEditMapData parses into loadedRail.
    /// </summary>
    public string defaultAdminEditMapSpotList;

    /// <summary>
    /// Server clock received at login; GetTimeStamp adds the local seconds elapsed since
    /// loginLocalTIme to it.
    /// </summary>
    private long loginServerTime;
    private long loginLocalTIme;
    /// <summary>
    /// realtimeSinceStartup reference for the waiting mask; Update resets it on every frame with
    /// nothing pending, so waitTime counts from the first frame that has pending messages.
    /// </summary>
    private float time = 0f;
    private float waitTime = 1f; //菊花等待时间
    public bool IsInPayment = false;//支付中，请求界面
    private bool isAddListener = true;

    #region 网络请求相关变量
    /// <summary>
    /// Limits the dump of pending message types to one print per waiting period; Update clears it
    /// when the queue empties.
    /// </summary>
    private bool isShowLog = false;
    /// <summary>
    /// Session token copied from the login reply and appended to authenticated requests.
    /// </summary>
    string token;
    public string id;
    public string url;
    /// <summary>
    /// HeartBeat sends nothing while this is true.
    /// </summary>
    public bool serving = false;    //服务器通信忙碌标志
    /// <summary>
    /// Move counter raised by AddOneStep and reset by ToZeroStep.
    /// </summary>
    public int step;
    #endregion

    /// <summary>
    /// Stores the singleton before Init so that anything Init triggers can already reach instant.
    /// </summary>
    void Awake()
    {
        m_instant = this;
        Init();
    }

    /// <summary>
    /// Creates empty containers and placeholder door, box and cat objects, so later code can add to
    /// the lists and read those fields without null checks. nextUnitsData, matcherLocalData,
    /// loadedItem, loadedTotem and the creator and saver units stay null until a loader or
    /// AddUnitToDataManager sets them.
    /// </summary>
    public void Init()
    {
        loadedRail = new List<int>();
        loadedRestPoint = new List<int>();
        loadedBuilds = new List<UnitsData>();
        loadedGards = new List<UnitsData>();
        loadedDoor = new UnitsData();
        loadedBox = new UnitsData();
        loadedCat = new UnitsData();
        loadedWaitGards = new List<UnitsData>();
        currentUnitsData = new Dictionary<Units, UnitsData>();
        currentBuildsData = new Dictionary<Build, UnitsData>();
        currentRestUnitsData = new Dictionary<Units, UnitsData>();
        homeLocalData = new LocalData();
    }
    
    /// <summary>
    /// Loads the home layout for editing. When no draft exists, the current units and level are
    /// copied into editUnits and editMapLevel first; then the map's rail and rest points are read
    /// from ConfigDataMap, which throws KeyNotFoundException for an umapId it does not hold. Rest
    /// points are loaded before any parsing because TryUnitsData uses them to set isRest.
    /// </summary>
    public void GetEditData()
    {
        if (homeLocalData.editUnits == string.Empty || homeLocalData.editUnits == null)
        {
            homeLocalData.editUnits = homeLocalData.units;
            homeLocalData.editMapLevel = homeLocalData.ulevel;
        }

        loadedMapId = homeLocalData.umapId;
        loadedRail = ConfigDataMap.id_mapDic[loadedMapId].spotList;
        loadedRestPoint = ConfigDataMap.id_mapDic[loadedMapId].waitSpotList;

        // Only the lists are recreated; loadedCat, loadedDoor and loadedBox keep their previous
        // objects if the layout lacks those types.
        loadedGards = new List<UnitsData>();
        loadedWaitGards = new List<UnitsData>();
        loadedItem = new List<UnitsData>();
        loadedBuilds = new List<UnitsData>();

        List<UnitsData> result = new List<UnitsData>();
        string resulttext = string.Empty;
        bool localUnitsNotExit = false;
        // Picks the slot text from LocalEnabledEditNum. Any value other than 1 to 3 is replaced
        // with enabledEditNum and the switch runs again with localUnitsNotExit set; enabledEditNum
        // is expected to be 1, 2 or 3, because the loop leaves only through those cases.
        while (true)
        {
            switch (homeLocalData.LocalEnabledEditNum)
            {
                case 1:
                    resulttext = homeLocalData.units;
                    break;
                case 2:
                    resulttext = homeLocalData.units2;
                    break;
                case 3:
                    resulttext = homeLocalData.units3;
                    break;
                default:
                    homeLocalData.LocalEnabledEditNum = homeLocalData.enabledEditNum;
                    localUnitsNotExit = true;
                    continue;
            }
            break;
        }

        // localUnitsNotExit means the slot number had to be repaired, so the saved draft is
        // bypassed and the slot text is used as it is.
        if (isEdit && !localUnitsNotExit)
        {
            resulttext = homeLocalData.editUnits;
        }
        TryUnitsDataList(resulttext, out result);

        // Sorting by type: 101 to loadedCat, 301 to loadedDoor, 302 to loadedBox, 303 to 399 to
        // loadedBuilds, 201 to 299 split by isRest, 401 to 499 to loadedItem. Codes such as 300,
        // 400 or 102 match no branch and are dropped. The cat test stands outside the else-if
        // chain, but 101 falls in none of the later ranges.
        foreach (UnitsData u in result)
        {
            if (u.type == 101)
            {
                loadedCat = u;
            }

            if (u.type == 301)
            {
                loadedDoor = u;
            }
            else if (u.type == 302)
            {
                loadedBox = u;
            }
            else if (u.type > 302 && u.type < 400)
            {
                loadedBuilds.Add(u);
            }
            else if (u.type > 200 && u.type < 300)
            {
                if (u.isRest == 1)
                {
                    loadedWaitGards.Add(u);
                }
                else
                {
                    loadedGards.Add(u);
                }
            }
            else if (u.type > 400 && u.type < 500)
            {
                loadedItem.Add(u);
            }
        }
    }
    /// <summary>
    /// Builds the layout for the next map level. When levelUpMapLevel is not above ulevel, a new
    /// map is drawn and the player's units are moved onto its fixed squares; otherwise the stored
    /// map is reused, and its layout is either rebuilt the same way when levelUpUnits is empty or
    /// parsed from the stored string.
    /// </summary>
    public void GetLevelUpEditData()
    {
        if (homeLocalData.levelUpMapLevel <= homeLocalData.ulevel)
        {
            List<int> mapIdList = new List<int>();
            int mapCount = 0;
            // Integer division sets the target level: cup 650 gives 1 + 2 = 3, and any cup below
            // 300 gives level 1.
            int upMapLevel = (1 + homeLocalData.cup / 300);
            foreach (KeyValuePair<int, ConfigDataMap> item in ConfigDataMap.id_mapDic)
            {
                if (item.Value.mapLevel == upMapLevel)
                {
                    mapIdList.Add(item.Key);
                    mapCount++;
                }
            }
            // Unity's integer Random.Range excludes its maximum, so the index lies between 0 and
            // mapCount - 1. If no configured map has the target level, mapIdList is empty and the
            // lookup below throws ArgumentOutOfRangeException.
            int randMapId = UnityEngine.Random.Range(0, mapCount);
            if (randMapId == mapCount)
            {
                randMapId--;
            }
            int upMapId = mapIdList[randMapId];
            // The chosen map and level are stored in homeLocalData, so the next call takes the
            // else branch and keeps this map.
            homeLocalData.levelUpMapId = upMapId;
            homeLocalData.levelUpMapLevel = upMapLevel;


            loadedMapId = homeLocalData.levelUpMapId;
            loadedRail = ConfigDataMap.id_mapDic[homeLocalData.levelUpMapId].spotList;
            loadedRestPoint = ConfigDataMap.id_mapDic[homeLocalData.levelUpMapId].waitSpotList;
            loadedItem = new List<UnitsData>();

            int catX = 0;
            int catY = 0;
            int doorX = 0;
            int doorY = 0;
            int boxX = 0;
            int boxY = 0;
            int totemX = 0;
            int totemY = 0;
            int goldCreaterX = 0;
            int goldCreaterY = 0;
            int StoneCreaterX = 0;
            int StoneCreaterY = 0;
            int StoneSaverX = 0;
            int StoneSaverY = 0;

            // Collects fixed squares by type from the new map's defaults; a type missing from the
            // defaults keeps (0, 0). Items 401 to 499 come from these defaults as they stand, and
            // the player's own items are not carried over.
            foreach (UnitsData item in ConfigDataMap.id_mapDic[homeLocalData.levelUpMapId].defaultUnits)
            {
                if (item.type == 101)
                {
                    catX = item.x;
                    catY = item.y;
                }

                if (item.type == 301)
                {
                    doorX = item.x;
                    doorY = item.y;
                }
                else if (item.type == 302)
                {
                    boxX = item.x;
                    boxY = item.y;
                }
                else if (item.type == 303)
                {
                    totemX = item.x;
                    totemY = item.y;
                }
                else if (item.type == 304)
                {
                    goldCreaterX = item.x;
                    goldCreaterY = item.y;
                }
                else if (item.type == 305)
                {
                    StoneCreaterX = item.x;
                    StoneCreaterY = item.y;
                }
                else if (item.type == 306)
                {
                    StoneSaverX = item.x;
                    StoneSaverY = item.y;
                }
                else if (item.type > 400 && item.type < 500)
                {
                    loadedItem.Add(item);
                }
            }

            loadedGards = new List<UnitsData>();
            loadedWaitGards = new List<UnitsData>();
            loadedBuilds = new List<UnitsData>();

            // Reads the active slot chosen by enabledEditNum; any other value leaves the text
            // empty, so the loop below adds nothing and only the default items remain.
            List<UnitsData> result = new List<UnitsData>();
            string resulttext = string.Empty;
            switch (homeLocalData.enabledEditNum)
            {
                case 1:
                    resulttext = homeLocalData.units;
                    break;
                case 2:
                    resulttext = homeLocalData.units2;
                    break;
                case 3:
                    resulttext = homeLocalData.units3;
                    break;
            }
            TryUnitsDataList(resulttext, out result);

            // Every guard, active or resting, is seated on the next rest point in list order: a
            // rest value of 1203 gives x 12 and y 3. More guards than rest points makes the
            // indexer throw ArgumentOutOfRangeException.
            int guardCount = 0;
            foreach (UnitsData item in result)
            {
                if (item.type == 101)
                {
                    loadedCat = item;
                    loadedCat.x = catX;
                    loadedCat.y = catY;
                }
                if (item.type == 301)
                {
                    loadedDoor = item;
                    loadedDoor.x = doorX;
                    loadedDoor.y = doorY;
                }
                else if (item.type == 302)
                {
                    loadedBox = item;
                    loadedBox.x = boxX;
                    loadedBox.y = boxY;
                }
                else if (item.type == 303)
                {
                    // UnitsData is a class (TryUnitsData starts its variable as null), so this
                    // alias moves the parsed object itself to the building's square.
                    UnitsData buildUnitsData = item;
                    buildUnitsData.x = totemX;
                    buildUnitsData.y = totemY;
                    loadedBuilds.Add(buildUnitsData);
                }
                else if (item.type == 304)
                {
                    UnitsData buildUnitsData = item;
                    buildUnitsData.x = goldCreaterX;
                    buildUnitsData.y = goldCreaterY;
                    loadedBuilds.Add(buildUnitsData);
                }
                else if (item.type == 305)
                {
                    UnitsData buildUnitsData = item;
                    buildUnitsData.x = StoneCreaterX;
                    buildUnitsData.y = StoneCreaterY;
                    loadedBuilds.Add(buildUnitsData);
                }
                else if (item.type == 306)
                {
                    UnitsData buildUnitsData = item;
                    buildUnitsData.x = StoneSaverX;
                    buildUnitsData.y = StoneSaverY;
                    loadedBuilds.Add(buildUnitsData);
                }
                else if (item.type > 200 & item.type < 300)
                {
                    UnitsData guardUnitsData = item;
                    guardUnitsData.x = loadedRestPoint[guardCount] / 100;
                    guardUnitsData.y = loadedRestPoint[guardCount] % 100;
                    guardUnitsData.isRest = 1;
                    loadedWaitGards.Add(guardUnitsData);
                    guardCount++;
                }
            }
            // Serialises in a fixed order: door, box, active guards (empty on this path),
            // buildings, resting guards, cat, then items. List encoders already end every record
            // with '|', while single records get it added here because EncodeUnitsDataToString
            // writes none.
            homeLocalData.levelUpUnits =
                EncodeUnitsDataToString(loadedDoor) + "|" +
                EncodeUnitsDataToString(loadedBox) + "|" +
                EncodeListUnitsDataToString(loadedGards) +
                EncodeListUnitsDataToString(loadedBuilds) +
                EncodeListUnitsDataToString(loadedWaitGards) +
                EncodeUnitsDataToString(loadedCat) + "|" +
                EncodeListUnitsDataToString(loadedItem);
        }
        else
        {
            // An empty or null levelUpUnits means a map was chosen earlier but no layout was saved
            // for it, so the layout is rebuilt against the stored levelUpMapId.
            if (homeLocalData.levelUpUnits == string.Empty || homeLocalData.levelUpUnits == null)
            {
                loadedMapId = homeLocalData.levelUpMapId;
                loadedRail = ConfigDataMap.id_mapDic[homeLocalData.levelUpMapId].spotList;
                loadedRestPoint = ConfigDataMap.id_mapDic[homeLocalData.levelUpMapId].waitSpotList;
                loadedItem = new List<UnitsData>();

                int catX = 0;
                int catY = 0;
                int doorX = 0;
                int doorY = 0;
                int boxX = 0;
                int boxY = 0;
                int totemX = 0;
                int totemY = 0;
                int goldCreaterX = 0;
                int goldCreaterY = 0;
                int StoneCreaterX = 0;
                int StoneCreaterY = 0;
                int StoneSaverX = 0;
                int StoneSaverY = 0;

                // Same collection of fixed squares as in the first branch, read from the stored
                // level-up map rather than a newly drawn one.
                foreach (UnitsData item in ConfigDataMap.id_mapDic[homeLocalData.levelUpMapId].defaultUnits)
                {
                    if (item.type == 101)
                    {
                        catX = item.x;
                        catY = item.y;
                    }

                    if (item.type == 301)
                    {
                        doorX = item.x;
                        doorY = item.y;
                    }
                    else if (item.type == 302)
                    {
                        boxX = item.x;
                        boxY = item.y;
                    }
                    else if (item.type == 303)
                    {
                        totemX = item.x;
                        totemY = item.y;
                    }
                    else if (item.type == 304)
                    {
                        goldCreaterX = item.x;
                        goldCreaterY = item.y;
                    }
                    else if (item.type == 305)
                    {
                        StoneCreaterX = item.x;
                        StoneCreaterY = item.y;
                    }
                    else if (item.type == 306)
                    {
                        StoneSaverX = item.x;
                        StoneSaverY = item.y;
                    }
                    else if (item.type > 400 && item.type < 500)
                    {
                        loadedItem.Add(item);
                    }
                }

                loadedGards = new List<UnitsData>();
                loadedWaitGards = new List<UnitsData>();
                loadedBuilds = new List<UnitsData>();

                List<UnitsData> result = new List<UnitsData>();

                string resulttext = string.Empty;
                switch (homeLocalData.enabledEditNum)
                {
                    case 1:
                        resulttext = homeLocalData.units;
                        break;
                    case 2:
                        resulttext = homeLocalData.units2;
                        break;
                    case 3:
                        resulttext = homeLocalData.units3;
                        break;
                }
                TryUnitsDataList(resulttext, out result);

                int guardCount = 0;
                foreach (UnitsData item in result)
                {
                    if (item.type == 101)
                    {
                        loadedCat = item;
                        loadedCat.x = catX;
                        loadedCat.y = catY;
                    }
                    if (item.type == 301)
                    {
                        loadedDoor = item;
                        loadedDoor.x = doorX;
                        loadedDoor.y = doorY;
                    }
                    else if (item.type == 302)
                    {
                        loadedBox = item;
                        loadedBox.x = boxX;
                        loadedBox.y = boxY;
                    }
                    else if (item.type == 303)
                    {
                        UnitsData buildUnitsData = item;
                        buildUnitsData.x = totemX;
                        buildUnitsData.y = totemY;
                        loadedBuilds.Add(buildUnitsData);
                    }
                    else if (item.type == 304)
                    {
                        UnitsData buildUnitsData = item;
                        buildUnitsData.x = goldCreaterX;
                        buildUnitsData.y = goldCreaterY;
                        loadedBuilds.Add(buildUnitsData);
                    }
                    else if (item.type == 305)
                    {
                        UnitsData buildUnitsData = item;
                        buildUnitsData.x = StoneCreaterX;
                        buildUnitsData.y = StoneCreaterY;
                        loadedBuilds.Add(buildUnitsData);
                    }
                    else if (item.type == 306)
                    {
                        UnitsData buildUnitsData = item;
                        buildUnitsData.x = StoneSaverX;
                        buildUnitsData.y = StoneSaverY;
                        loadedBuilds.Add(buildUnitsData);
                    }
                    else if (item.type > 200 & item.type < 300)
                    {
                        UnitsData guardUnitsData = item;
                        // The n-th guard takes the n-th rest point, as in the first branch.
                        guardUnitsData.x = loadedRestPoint[guardCount] / 100;
                        guardUnitsData.y = loadedRestPoint[guardCount] % 100;
                        guardUnitsData.isRest = 1;
                        loadedWaitGards.Add(guardUnitsData);
                        guardCount++;
                    }
                }
                // The rebuilt layout is stored, so later calls reach the final branch and parse it
                // instead of rebuilding.
                homeLocalData.levelUpUnits =
                    EncodeUnitsDataToString(loadedDoor) + "|" +
                    EncodeUnitsDataToString(loadedBox) + "|" +
                    EncodeListUnitsDataToString(loadedGards) +
                    EncodeListUnitsDataToString(loadedBuilds) +
                    EncodeListUnitsDataToString(loadedWaitGards) +
                    EncodeUnitsDataToString(loadedCat) + "|" +
                    EncodeListUnitsDataToString(loadedItem);
            }
            else
            {
                // Rail and rest points are loaded before parsing, because isRest is recomputed
                // from loadedRestPoint and must match the level-up map.
                loadedMapId = homeLocalData.levelUpMapId;
                loadedRail = ConfigDataMap.id_mapDic[loadedMapId].spotList;
                loadedRestPoint = ConfigDataMap.id_mapDic[loadedMapId].waitSpotList;

                loadedGards = new List<UnitsData>();
                loadedWaitGards = new List<UnitsData>();
                loadedItem = new List<UnitsData>();
                loadedBuilds = new List<UnitsData>();

                List<UnitsData> result = new List<UnitsData>();
                TryUnitsDataList(homeLocalData.levelUpUnits, out result);

                // Guards here keep the squares saved in levelUpUnits rather than being reseated on
                // rest points.
                foreach (UnitsData u in result)
                {
                    if (u.type == 101)
                    {
                        loadedCat = u;
                    }

                    if (u.type == 301)
                    {
                        loadedDoor = u;
                    }
                    else if (u.type == 302)
                    {
                        loadedBox = u;
                    }
                    else if (u.type > 200 && u.type < 300)
                    {
                        if (u.isRest == 1)
                        {
                            loadedWaitGards.Add(u);
                        }
                        else
                        {
                            loadedGards.Add(u);
                        }
                    }
                    else if (u.type > 302 && u.type < 400)
                    {
                        loadedBuilds.Add(u);
                    }
                    else if (u.type > 400 && u.type < 500)
                    {
                        loadedItem.Add(u);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Loads the edit draft for checking without touching loadedMapId, loadedRail or
    /// loadedRestPoint, so those must already describe the draft's map, as after GetEditData. Only
    /// the lists are recreated.
    /// </summary>
    public void GetCheckData()
    {
        loadedGards = new List<UnitsData>();
        loadedWaitGards = new List<UnitsData>();
        loadedBuilds = new List<UnitsData>();
        loadedItem = new List<UnitsData>();

        List<UnitsData> result = new List<UnitsData>();
        TryUnitsDataList(homeLocalData.editUnits, out result);

        // Here the cat test is part of the else-if chain; the sorting otherwise matches
        // GetEditData.
        foreach (UnitsData u in result)
        {
            if (u.type == 101)
            {
                loadedCat = u;
            }
            else if (u.type == 301)
            {
                loadedDoor = u;
            }
            else if (u.type == 302)
            {
                loadedBox = u;
            }
            else if (u.type > 302 && u.type < 400)
            {
                loadedBuilds.Add(u);
            }
            else if (u.type > 200 & u.type < 300)
            {
                if (u.isRest == 1)
                {
                    loadedWaitGards.Add(u);
                }
                else
                {
                    loadedGards.Add(u);
                }
            }
            else if (u.type > 400 && u.type < 500)
            {
                loadedItem.Add(u);
            }

        }
        // Moves the cat onto the door's square and keeps its other fields: a door at (6, 14)
        // starts the cat at (6, 14). Without a door in the draft, loadedDoor keeps its previous
        // object, and the cat goes to that square.
        loadedCat.Init(loadedDoor.x, loadedDoor.y, loadedCat.direction, loadedCat.type, loadedCat.level, loadedCat.isUpdate, loadedCat.isRest, loadedCat.onlyId, loadedCat.useSkin, false);
    }

    /// <summary>
    /// Same as GetCheckData for levelUpUnits, but it first loads the level-up map's rail and rest
    /// points so that isRest is computed against that map.
    /// </summary>
    public void GetLevelUpCheckData()
    {
        loadedMapId = homeLocalData.levelUpMapId;
        loadedRail = ConfigDataMap.id_mapDic[loadedMapId].spotList;
        loadedRestPoint = ConfigDataMap.id_mapDic[loadedMapId].waitSpotList;

        loadedGards = new List<UnitsData>();
        loadedWaitGards = new List<UnitsData>();
        loadedBuilds = new List<UnitsData>();
        loadedItem = new List<UnitsData>();

        List<UnitsData> result = new List<UnitsData>();
        TryUnitsDataList(homeLocalData.levelUpUnits, out result);

        foreach (UnitsData u in result)
        {
            if (u.type == 101)
            {
                loadedCat = u;
            }
            else if (u.type == 301)
            {
                loadedDoor = u;
            }
            else if (u.type == 302)
            {
                loadedBox = u;
            }
            else if (u.type > 302 && u.type < 400)
            {
                loadedBuilds.Add(u);
            }
            else if (u.type > 200 & u.type < 300)
            {
                if (u.isRest == 1)
                {
                    loadedWaitGards.Add(u);
                }
                else
                {
                    loadedGards.Add(u);
                }
            }
            else if (u.type > 400 && u.type < 500)
            {
                loadedItem.Add(u);
            }

        }
        loadedCat.Init(loadedDoor.x, loadedDoor.y, loadedCat.direction, loadedCat.type, loadedCat.level, loadedCat.isUpdate, loadedCat.isRest, loadedCat.onlyId, loadedCat.useSkin, false);
    }
    /// <summary>
    /// Builds an opponent's layout: door, box, guards and items come from matcherLocalData, whose
    /// slot number falls back to units when it is not 1 to 3, and the opponent's buildings (303 to
    /// 399) are skipped. loadedBuilds is not recreated here and keeps what the previous loader
    /// left.
    /// </summary>
    public void GetSolutionModeData()
    {
        loadedMapId = matcherLocalData.umapId;
        loadedRail = ConfigDataMap.id_mapDic[loadedMapId].spotList;
        loadedRestPoint = ConfigDataMap.id_mapDic[loadedMapId].waitSpotList;

        loadedGards = new List<UnitsData>();
        loadedWaitGards = new List<UnitsData>();
        loadedItem = new List<UnitsData>();

        List<UnitsData> result = new List<UnitsData>();
        string resulttext = string.Empty;
        switch (matcherLocalData.enabledEditNum)
        {
            case 1:
                resulttext = matcherLocalData.units;
                break;
            case 2:
                resulttext = matcherLocalData.units2;
                break;
            case 3:
                resulttext = matcherLocalData.units3;
                break;
            default:
                resulttext = matcherLocalData.units;
                break;
        }
        TryUnitsDataList(resulttext, out result);

        foreach (UnitsData item in result)
        {
            if (item.type == 301)
            {
                loadedDoor = item;
            }
            else if (item.type == 302)
            {
                loadedBox = item;
            }
            else if (item.type > 200 & item.type < 300)
            {
                if (item.isRest == 1)
                {
                    loadedWaitGards.Add(item);
                }
                else
                {
                    loadedGards.Add(item);
                }
            }
            else if (item.type > 400 && item.type < 500)
            {
                loadedItem.Add(item);
            }
        }

        // Only the cat is taken from the player's own active home slot; with no valid slot number
        // or no cat there, loadedCat keeps its previous object.
        List<UnitsData> resultHome = new List<UnitsData>();
        string resulttextHome = string.Empty;
        switch (homeLocalData.enabledEditNum)
        {
            case 1:
                resulttextHome = homeLocalData.units;
                break;
            case 2:
                resulttextHome = homeLocalData.units2;
                break;
            case 3:
                resulttextHome = homeLocalData.units3;
                break;
        }
        TryUnitsDataList(resulttextHome, out resultHome);

        foreach (UnitsData item in resultHome)
        {
            if (item.type == 101)
            {
                loadedCat = item;
            }
        }

    }
    /// <summary>
    /// Loads the replay at replayIndex; the index must be within replayLocalDataList or the first
    /// line throws. Buildings are not loaded, and loadedBuilds keeps its previous content.
    /// </summary>
    public void GetReplayModeData()
    {
        loadedMapId = replayLocalDataList[replayIndex].replayMapId;
        loadedRail = ConfigDataMap.id_mapDic[replayLocalDataList[replayIndex].replayMapId].spotList;
        loadedRestPoint = ConfigDataMap.id_mapDic[replayLocalDataList[replayIndex].replayMapId].waitSpotList;

        loadedGards = new List<UnitsData>();
        loadedWaitGards = new List<UnitsData>();
        loadedItem = new List<UnitsData>();

        List<UnitsData> resultReplay = new List<UnitsData>();

        TryUnitsDataList(replayLocalDataList[replayIndex].replayUnits, out resultReplay);

        foreach (UnitsData item in resultReplay)
        {
            if (item.type == 101)
            {
                loadedCat = item;
            }

            if (item.type == 301)
            {
                loadedDoor = item;
            }
            else if (item.type == 302)
            {
                loadedBox = item;
            }
            else if (item.type > 200 & item.type < 300)
            {
                if (item.isRest == 1)
                {
                    loadedWaitGards.Add(item);
                }
                else
                {
                    loadedGards.Add(item);
                }
            }
            else if (item.type > 400 && item.type < 500)
            {
                loadedItem.Add(item);
            }
        }
    }

    //守门第一次回放数据
    public void GetGuideReplayModeData()
    {
        // Uses the player's own active slot as the layout; with a slot number other than 1 to 3
        // the lists stay empty.
        loadedMapId = homeLocalData.umapId;
        loadedRail = ConfigDataMap.id_mapDic[loadedMapId].spotList;
        loadedRestPoint = ConfigDataMap.id_mapDic[loadedMapId].waitSpotList;

        loadedGards = new List<UnitsData>();
        loadedWaitGards = new List<UnitsData>();
        loadedItem = new List<UnitsData>();

        List<UnitsData> result = new List<UnitsData>();
        string resulttext = string.Empty;
        switch (homeLocalData.enabledEditNum)
        {
            case 1:
                resulttext = homeLocalData.units;
                break;
            case 2:
                resulttext = homeLocalData.units2;
                break;
            case 3:
                resulttext = homeLocalData.units3;
                break;
        }
        TryUnitsDataList(resulttext, out result);

        foreach (UnitsData item in result)
        {
            if (item.type == 101)
            {
                loadedCat = item;
            }
            if (item.type == 301)
            {
                loadedDoor = item;
            }
            else if (item.type == 302)
            {
                loadedBox = item;
            }
            else if (item.type > 200 & item.type < 300)
            {
                if (item.isRest == 1)
                {
                    loadedWaitGards.Add(item);
                }
                else
                {
                    loadedGards.Add(item);
                }
            }
            else if (item.type > 400 && item.type < 500)
            {
                loadedItem.Add(item);
            }
        }
        
    }


    public void GetAdminEditMapData()
    {
        // The fixed spot list is parsed straight into loadedRail; loadedMapId and loadedRestPoint
        // keep whatever values they had.
        defaultAdminEditMapSpotList = "0612|0613|0614|0712|0714|0810|0811|0812|0813|0814|0815|0816|0817|0818|0910|0912|0914|0916|0918|1008|1009|1010|1011|1012|1013|1014|1015|1016|1017|1018|1108|1110|1112|1114|1116|1206|1207|1208|1209|1210|1211|1212|1213|1214|1215|1216|1306|1308|1310|1312|1314|1406|1407|1408|1409|1410|1411|1412|1413|1414|1508|1510|1512|1608|1609|1610|1611|1612|1708|1710|1808|1809|1810|1118|1217|1218|1316|1416|1415|1514|1613|1614|1712|1812|1811|1019|1020|1910|2010|";
        TryParseIntList(defaultAdminEditMapSpotList, out loadedRail);
    }
    /// <summary>
    /// Splits on '|' and skips empty pieces, so a trailing separator is harmless. Null or empty
    /// input returns false with an empty list. After the first piece that fails to parse, result
    /// stays false and every later add is skipped: "1|x|3" yields [1] and false.
    /// </summary>
    public bool TryParseIntList(string text, out List<int> list)
    {
        bool result = true;
        list = new List<int>();  //存储解析后的每条数据
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        string[] strArry = text.Split('|');
        for (int i = 0, len = strArry.Length; i < len; i++)
        {
            if (string.IsNullOrEmpty(strArry[i]))
            {
                continue;
            }
            int t;
            result &= int.TryParse(strArry[i],out t);
            if (result)
            {
                list.Add(t);
            }
        }
        return result;
    }

    // 临时存储架构
    public void SaveCultivateEditUnitsData()
    {

    }

    /// <summary>
    /// Stores the draft as active units, resting units, buildings and the cat. Door, box and items
    /// appear only if they are in currentUnitsData or currentRestUnitsData, since loadedItem is not
    /// written. The final '|' ends the cat record like every other record.
    /// </summary>
    public void SaveEditUnitsDataToHomeLocalData()
    {
        homeLocalData.editUnits = EncodeDictionaryUnitsDataToString(currentUnitsData) + EncodeDictionaryUnitsDataToString(currentRestUnitsData) + EncodeListUnitsDataToString(loadedBuilds) + EncodeUnitsDataToString(loadedCat) + "|";
    }
    public void SaveLevelUpUnitsDataToHomeLocalData()
    {
        // Same serialisation as SaveEditUnitsDataToHomeLocalData, written to levelUpUnits instead.
        homeLocalData.levelUpUnits = EncodeDictionaryUnitsDataToString(currentUnitsData) + EncodeDictionaryUnitsDataToString(currentRestUnitsData) + EncodeListUnitsDataToString(loadedBuilds) + EncodeUnitsDataToString(loadedCat) + "|";
    }

    /// <summary>
    /// Each record is followed by '|', so two units give "a|b|" and an empty list gives an empty
    /// string.
    /// </summary>
    public string EncodeListUnitsDataToString(List<UnitsData> lu)
    {
        string text = string.Empty;
        foreach (UnitsData item in lu)
        {
            text += EncodeUnitsDataToString(item);
            text += '|';
        }
        return text;
    }

    /// <summary>
    /// Writes only the values, each followed by '|', in the dictionary's enumeration order.
    /// </summary>
    public string EncodeDictionaryUnitsDataToString(Dictionary<Units, UnitsData> du)
    {
        string text = string.Empty;
        int index = 0;
        foreach (var item in du)
        {
            index++;
            text += EncodeUnitsDataToString(item.Value);
            text += '|';
        }
        return text;
    }

    /// <summary>
    /// Same output format as EncodeDictionaryUnitsDataToString for a dictionary keyed by Build.
    /// </summary>
    public string EncodeDictionaryBuildDataToString(Dictionary<Build, UnitsData> du)
    {
        string text = string.Empty;
        int index = 0;
        foreach (var item in du)
        {
            index++;
            text += EncodeUnitsDataToString(item.Value);
            text += '|';
        }
        return text;
    }

    /// <summary>
    /// Produces seven comma-separated integers and no trailing separator: x 4, y 8, direction 1,
    /// type 201, level 2, isUpdate 0, isRest 1 give "4,8,1,201,2,0,1". Other fields that Init
    /// accepts are not written.
    /// </summary>
    public string EncodeUnitsDataToString(UnitsData ud)
    {
        // x,y,direction,type,level,isUpdate,isRest
        string text = ud.x + "," +
            ud.y + "," +
            ud.direction + "," +
            ud.type + "," +
            ud.level + "," +
            ud.isUpdate + "," +
            ud.isRest;
        return text;
    }

    /// <summary>
    /// [612, 614] becomes "612|614|"; TryParseIntList skips the trailing empty piece when reading
    /// it back.
    /// </summary>
    public string EncodeListIntToString(List<int> li)
    {
        string text = string.Empty;
        foreach (int item in li)
        {
            text += item;
            text += '|';
        }
        return text;
    }

    /// <summary>
    /// Null or empty text returns true with an empty list, unlike TryParseIntList, which returns
    /// false. Records are parsed left to right; once one fails, result stays false and later
    /// records are not added, so the list holds only the units before the first bad record.
    /// </summary>
    public bool TryUnitsDataList(string text, out List<UnitsData> list)
    {
        bool result = true;
        list = new List<UnitsData>();  //存储解析后的每条数据
        if (text == string.Empty || text == null)
        {
            list.Clear();
            return result;
        }

        string[] strArry = text.Split('|');

        for (int i = 0, len = strArry.Length; i < len; i++)
        {
            if (string.IsNullOrEmpty(strArry[i]))
            {
                continue;
            }
            UnitsData t = null;
            result &= TryUnitsData(strArry[i], out t);
            if (result)
            {
                list.Add(t);
            }

        }
        return result;
    }

    /// <summary>
    /// Reads x, y, direction, type, level and isUpdate from the first six fields. The seventh field
    /// written by the encoder is ignored; isRest is recomputed as 1 when x * 100 + y is in
    /// loadedRestPoint, so (12, 3) is looked up as 1203. loadedRestPoint must be non-null. Fewer
    /// than five fields logs an error and returns false with a blank UnitsData.
    /// </summary>
    public bool TryUnitsData(string text, out UnitsData unitsData)
    {
        bool result = true;
        string[] strArry = text.Split(',');
        unitsData = new UnitsData();  //存储解析后的每条数据
        if (strArry != null && strArry.Length >= 5)
        {
            result &= int.TryParse(strArry[0], out unitsData.x);
            result &= int.TryParse(strArry[1], out unitsData.y);
            result &= int.TryParse(strArry[2], out unitsData.direction);
            result &= int.TryParse(strArry[3], out unitsData.type);
            result &= int.TryParse(strArry[4], out unitsData.level);
            result &= int.TryParse(strArry[5], out unitsData.isUpdate);
            unitsData.isRest = loadedRestPoint.Contains(unitsData.x * 100 + unitsData.y) ? 1 : 0;
        }
        else if (strArry.Length < 5)
        {
            Debug.LogError(string.Format("(strArry.Length < 5) {0}", text));
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Splits a JSON array of objects into one string per object without a JSON parser: the outer
    /// brackets are trimmed, the text is split on '}', the brace is restored, and the separating
    /// comma is trimmed from every piece after the first. "[{"a":1},{"b":2}]" yields {"a":1} and
    /// {"b":2}. Every '}' ends a piece, so each object must be flat, with no nested object and no
    /// '}' inside a string.
    /// </summary>
    public void ParseJsonStringList(string text, out List<string> list)
    {
        text = text.TrimStart('[').TrimEnd(']');

        list = new List<string>();  //存储解析后的每条数据

        string[] strArry = text.Split('}');

        for (int i = 0, len = strArry.Length; i < len; i++)
        {
            if (string.IsNullOrEmpty(strArry[i]))
            {
                continue;
            }
            string t = null;
            t = strArry[i] + '}';
            if (i != 0)
            {
                t = t.TrimStart(',');
            }
            list.Add(t);

        }
    }

    // 存储条件判断

    public bool PointExistGard(int x, int y)
    {
        // Reports whether a guard (type 201 to 299) in currentUnitsData stands on (x, y). A square
        // with both coordinates odd returns false at once, so (3, 5) is never searched while (3,
        // 4) is.
        if (x % 2 != 0 && y % 2 != 0)  //不是中间点位则直接返回false;
        {
            return false;
        }

        foreach (var item in currentUnitsData)
        {
            if (item.Value.type > 200 && item.Value.type < 300 && item.Value.x == x && item.Value.y == y)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Predicts the board after the cat moves. The cat entry (type 101 to 199, whose key must be a
    /// Cat) is replaced by its GoRule result, other entries are copied, and any guard predicted on
    /// the cat's destination is removed. If several cat-range units exist, only the destination of
    /// the last one enumerated is used.
    /// </summary>
    public void TakeAfterGoCatData()
    {
        nextUnitsData = new Dictionary<Units, UnitsData>();
        int gotoX = -1;
        int gotoY = -1;

        foreach (var item in currentUnitsData)
        {
            if (item.Value.type > 100 && item.Value.type < 200)
            {
                UnitsData catData = ((Cat)item.Key).GoRule();
                nextUnitsData.Add(item.Key, catData);
                gotoX = catData.x;
                gotoY = catData.y;
            }
            else
            {
                nextUnitsData.Add(item.Key, item.Value);
            }
        }

        // -1 is the starting value of gotoX and gotoY, so reaching this means no cat-range unit
        // was found; the prediction then keeps every guard.
        if (gotoX == -1 || gotoY == -1)
        {
            DebugManager.Log("没有喵喵，预判位置失败", DebugManager.DEBUG_TYPE.LOG);
            return;
        }

        // Keys are gathered first because a Dictionary cannot be changed while it is being
        // enumerated.
        List<Units> deleteUnitsList = new List<Units>();
        foreach (var item in nextUnitsData)
        {
            if (item.Value.type > 200 && item.Value.type < 300 && item.Value.x == gotoX && item.Value.y == gotoY)
            {
                deleteUnitsList.Add(item.Key);
            }
        }
        foreach (var item in deleteUnitsList)
        {
            nextUnitsData.Remove(item);
        }
    }
    /// <summary>
    /// 预判方案二，得到的预判位置可能有重叠，显示布局时注意用户体验问题
    /// </summary>
    public void TakeAfterAttackGardsData()
    {
        // Each guard's entry is replaced by its AttackRule prediction and everything else is
        // copied. If a predicted guard shares the cat's square, the cat is removed from the
        // prediction.
        nextUnitsData = new Dictionary<Units, UnitsData>();
        Units takePosCat = null;

        foreach (var item in currentUnitsData)
        {
            if (item.Value.type > 200 && item.Value.type < 300)
            {
                nextUnitsData.Add(item.Key, ((Gard)item.Key).AttackRule());
            }
            else
            {
                if (item.Value.type > 100 && item.Value.type < 200)  //猫猫细节处理
                {
                    takePosCat = item.Key;
                }
                nextUnitsData.Add(item.Key, item.Value);
            }
        }

        if (takePosCat != null)
        {
            foreach (var item in nextUnitsData)
            {
                if (item.Value.type > 200 && item.Value.type < 300 && item.Value.x == nextUnitsData[takePosCat].x && item.Value.y == nextUnitsData[takePosCat].y)
                {
                    // The break right after Remove stops the enumeration before it advances over
                    // the changed dictionary.
                    nextUnitsData.Remove(takePosCat);
                    break;
                }
            }
        }

    }

    public void TakeAfterGoGardsData()
    {
        // Predicts the guards' move: a guard with frozenTime above 0 keeps its current data, and a
        // frozen GardF also drops its enemy lock and clears its "warn" animator flag; every other
        // guard takes its GoRule result. Non-guard entries are copied unchanged.
        nextUnitsData = new Dictionary<Units, UnitsData>();

        foreach (var item in currentUnitsData)
        {
            if (item.Value.type > 200 && item.Value.type < 300)
            {
                Units units = item.Key;
                UnitsData newUnitsData = item.Value;

                if (units.frozenTime > 0)
                {

                    if (units is GardF)
                    {
                        GardF gardF = (GardF)units;
                        gardF.isLockEnemy = false;
                        gardF.MainModelAnimator.SetBool("warn", false);
                    }
                }
                else
                {
                    newUnitsData = ((Gard)(item.Key)).GoRule();
                }

                nextUnitsData.Add(item.Key, newUnitsData);
            }
            else
            {
                nextUnitsData.Add(item.Key, item.Value);
            }
        }
    }

    /// <summary>
    /// Counts units on (x, y) in unitsData and the 1-based place of units among them, packed as num
    /// * 100 + rank. Type 403 units and cats in any of the listed special states cancel their own
    /// count. With three counted units where units is the second enumerated, the result is 302; if
    /// units is not on the square, rank stays 0 and the result is 300.
    /// </summary>
    public int PointExistUnitsNumAndRank(int x, int y, Dictionary<Units, UnitsData> unitsData, Units units)
    {
        int num = 0;
        int rank = 0;
        // A square with both coordinates odd returns 0 before any unit is counted.
        if (x % 2 != 0 && y % 2 != 0)  //不是中间点位则直接返回0;
        {
            return 0;
        }

        foreach (var item in unitsData)
        {
            if (item.Value.x == x && item.Value.y == y)
            {
                if (item.Value.type == 403)//猫猫特殊状态修正
                {
                    num--;
                }
                if (item.Value.type > 100 && item.Value.type < 200)
                {
                    if (((Cat)item.Key).afterIsHide || ((Cat)item.Key).isGun || ((Cat)item.Key).isGettingItemD || ((Cat)item.Key).GotTimer || ((Cat)item.Key).GotAid || ((Cat)item.Key).isInCSK)//猫猫特殊状态修正
                    {
                        num--;
                    }
                }

                num++;
                if (item.Key == units)
                {
                    // If the queried unit is itself type 403 the method returns 0 at once,
                    // ignoring units still to be enumerated.
                    if (item.Value.type == 403)//猫猫特殊状态修正
                    {
                        return 0;
                    }
                    else
                    {
                        rank = num;
                    }
                }
            }
        }
        return num * 100 + rank;
    }

    /// <summary>
    /// Estimates server time in seconds: the server clock at login plus the local seconds elapsed
    /// since then. Login at local 1000 with server 1030, read at local 1060, gives 1090. Before any
    /// login both stored values are 0, so the local UTC seconds are returned.
    /// </summary>
    public long GetTimeStamp()
    {
        return GetLocalTimeStamp() - this.loginLocalTIme + this.loginServerTime;
    }

    /// <summary>
    /// Unix seconds from the UTC clock; Convert.ToInt64 rounds the milliseconds to a whole number
    /// before the integer division truncates to seconds.
    /// </summary>
    public long GetLocalTimeStamp()
    {
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        return Convert.ToInt64(ts.TotalMilliseconds) / 1000;
    }
    /// <summary>
    /// 判断守卫区是否有空位
    /// </summary>
    /// <param name="xy">返回该位置(x*100+y)</param>
    /// <returns></returns>
    public bool IsEmptyRestPos(out int xy)
    {
        // Returns the first rest point, in loadedRestPoint order, that no entry of
        // currentRestUnitsData occupies, as x * 100 + y. isExsit ends true when no resting unit
        // shares the square. With every point taken, or no rest points at all, xy is 9999 and the
        // result false.
        int wLenth = loadedRestPoint.Count;
        for (int i = 0; i < wLenth; i++)
        {
            int x = loadedRestPoint[i] / 100;
            int y = loadedRestPoint[i] % 100;
            bool isExsit = true;
            int uLenth = currentRestUnitsData.Count;
            foreach (var item in currentRestUnitsData)
            {
                if (item.Value.x == x && item.Value.y == y)
                {
                    isExsit = false;
                    break;
                }
                else
                {
                    isExsit = true;
                }
            }
            if (isExsit)
            {
                xy = x * 100 + y;
                return true;
            }
        }

        xy = 9999;
        return false;
    }
    /// <summary>
    /// 判断守卫区是否有空位
    /// </summary>
    /// <param name="xy">返回该位置(x*100+y)</param>
    /// <returns></returns>
    public bool IsEmptyRestPos(out int xy, string unitsData)
    {
        // Same search, but occupancy comes from parsing the given layout string, which is parsed
        // anew for each rest point; parsing sets isRest but does not change the squares compared
        // here.
        int wLenth = loadedRestPoint.Count;
        for (int i = 0; i < wLenth; i++)
        {
            int x = loadedRestPoint[i] / 100;
            int y = loadedRestPoint[i] % 100;
            bool isExsit = true;
            List<UnitsData> tempList = new List<UnitsData>();
            TryUnitsDataList(unitsData, out tempList);
            foreach (var item in tempList)
            {
                if (item.x == x && item.y == y)
                {
                    isExsit = false;
                    break;
                }
                else
                {
                    isExsit = true;
                }
            }
            if (isExsit)
            {
                xy = x * 100 + y;
                return true;
            }
        }

        xy = 9999;
        return false;
    }

    /// <summary>
    /// Formats a duration with at most two non-zero units, largest first: days, hours, minutes,
    /// seconds, labelled through StrUtil.GetText. 3725 s gives hours and minutes; 59 s gives
    /// seconds only; 0 gives an empty string. A zero unit is skipped without counting, so 86405 s
    /// gives the day part followed by the seconds part.
    /// </summary>
    public string SecondIntToDateStr(int second)
    {
        int balance = 0;

        string str = string.Empty;
        if (second / (24 * 3600) != 0)
        {
            balance++;
            str += (second / (24 * 3600)) + StrUtil.GetText("天");
        }
        second = second % (24 * 3600);
        if (second / (3600) != 0)
        {
            balance++;
            str += (second / (3600)) + StrUtil.GetText("小时");
        }
        second = second % (3600);
        if (balance >= 2)
        {
            return str;
        }
        if (second / (60) != 0)
        {
            balance++;
            str += (second / (60)) + StrUtil.GetText("分");
        }
        second = second % (60);
        if (balance >= 2)
        {
            return str;
        }
        str += (second != 0 ? (second + StrUtil.GetText("秒")) : string.Empty);
        return str;
    }
    /// <summary>
    /// Same as the overload above, except that with showSecond false seconds are never appended: 45
    /// s gives an empty string and 86405 s gives only the day part.
    /// </summary>
    public string SecondIntToDateStr(int second,bool showSecond)
    {
        int balance = 0;

        string str = string.Empty;
        if (second / (24 * 3600) != 0)
        {
            balance++;
            str += (second / (24 * 3600)) + StrUtil.GetText("天");
        }
        second = second % (24 * 3600);
        if (second / (3600) != 0)
        {
            balance++;
            str += (second / (3600)) + StrUtil.GetText("小时");
        }
        second = second % (3600);
        if (balance >= 2)
        {
            return str;
        }
        if (second / (60) != 0)
        {
            balance++;
            str += (second / (60)) + StrUtil.GetText("分");
        }
        second = second % (60);
        if (showSecond)
        {
            if (balance >= 2)
            {
                return str;
            }
            str += (second != 0 ? (second + StrUtil.GetText("秒")) : string.Empty);
        }
        return str;
    }
    
    /// <summary>
    /// Gold share applied by CountCupWithStarLevel: 1 gives 0.01, 2 gives 0.05, 3 gives 0.3; 0 and
    /// any other value give 0.
    /// </summary>
    public float DiscountForStarLevel(int starLevel)
    {
        switch (starLevel)
        {
            case 0:
                return 0;
            case 1:
                return 0.01f;
            case 2:
                return 0.05f;
            case 3:
                return 0.3f;
        }
        return 0;
    }

    // 开启菊花条件
    public bool canShowFlower{get { return GameManager.instance.IsConnect && !WXLoginView.Instance.IsOpen; }}
    /// <summary>
    /// Drives the waiting mask every frame. While disconnected, the timer is reset and the mask
    /// closed. When tracked messages are pending or a payment is in progress and canShowFlower
    /// holds, the pending message types are logged once and the mask opens after waitTime of
    /// continuous waiting, or at once during payment. Otherwise the log flag and timer reset and
    /// the mask closes.
    /// </summary>
    void Update()
    {
        if (GameManager.instance.IsConnect == false)
        {
            time = Time.realtimeSinceStartup;
            Singleton<UIMgr>.Instance.CloseUI(UIPanelName.ConnetMaskView);
            return;
        }
        if ((NetMsgControl.MsgTypeTempDict.Count > 0 || IsInPayment) && canShowFlower)
        {
            if (isShowLog == false)
            {
                DebugManager.Log("====菊花消息发出表====", DebugManager.DEBUG_TYPE.LOG);
                foreach (var item in NetMsgControl.MsgTypeTempDict)
                {
                    DebugManager.Log("<==  " + item.Key, DebugManager.DEBUG_TYPE.LOG);
                }
                DebugManager.Log("=====================", DebugManager.DEBUG_TYPE.LOG);
                isShowLog = true;
            }
            float t = Time.realtimeSinceStartup - time;
            if ((Time.realtimeSinceStartup - time >= waitTime) || IsInPayment)
            {
                if (!ConnetMaskView.Instance.IsOpen)
                {
                    Singleton<UIMgr>.Instance.ShowUI(UIPanelName.ConnetMaskView);
                }
            }
        }
        else
        {
            isShowLog = false;
            time = Time.realtimeSinceStartup;
            Singleton<UIMgr>.Instance.CloseUI(UIPanelName.ConnetMaskView);
        }
    }
    /// <summary>
    /// Marks a request in flight and moves heartBeatTime forward, so the next beat comes at least
    /// 10 seconds after the request starts; HeartBeat sends nothing until ServingFinish clears
    /// serving.
    /// </summary>
    private void ServingStart()
    {
        DebugManager.Log("开始通信", DebugManager.DEBUG_TYPE.LOG);
        serving = true;
        heartBeatTime = Time.time;
    }

    private void ServingFinish()
    {
        DebugManager.Log("通信结束", DebugManager.DEBUG_TYPE.LOG);
        serving = false;
    }

	/// <summary>
	/// Public form of ServingStart with the same effect on serving and heartBeatTime.
	/// </summary>
	public void NewServingStart()
    {
        DebugManager.Log("开始通信", DebugManager.DEBUG_TYPE.LOG);
        serving = true;
        heartBeatTime = Time.time;
    }

    /// <summary>
    /// Public form of ServingFinish.
    /// </summary>
    public void NewServingFinish()
    {
        DebugManager.Log("通信结束", DebugManager.DEBUG_TYPE.LOG);
        serving = false;
    }

    /// <summary>
    /// Sends one guest registration request built from a fixed layout string, Base64 encoded, and
    /// logs the outcome or opens the disconnection view on a network error; apart from the serving
    /// flag it changes no state.
    /// </summary>
    public IEnumerator BaiduTest()
    {
        ServingStart();
        string encodeUnits = Base64Encode("6,14,2,301,1,0,0|12,6,2,302,1,0,0|8,8,2,303,1,0,0|9,7,2,304,1,0,0|7,9,2,305,1,0,0|6,10,2,306,1,0,0|10,6,2,101,1,0,0|12,8,3,201,1,0,0|10,10,3,201,1,0,0|4,12,3,202,1,0,1|");
        print(encodeUnits);
        string requestStr = "http://203.0.113.10:6080/guestRegisterAndLogin?upwd=PASSWORD_PLACEHOLDER&umapId=3&units=" + encodeUnits;
        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            DebugManager.Log(www.error, DebugManager.DEBUG_TYPE.LOG);
            ShowLostConnectionTipView();
        }
        else
        {
            DebugManager.Log("测试成功", DebugManager.DEBUG_TYPE.LOG);
        }
    }


    /// <summary>
    /// UTF-8 bytes to Base64, so "ab" becomes "YWI="; null input prints a notice and returns null.
    /// </summary>
    public static string Base64Encode(string message)  
    {
        if (message == null)
        {
            MonoBehaviour.print("Message is null");
            return null;
        }
        MonoBehaviour.print("Base64Encode");
        byte[] bytes = Encoding.GetEncoding("utf-8").GetBytes(message);
        return Convert.ToBase64String(bytes);
    }
    /// <summary>
    /// Inverse of Base64Encode; Convert.FromBase64String throws FormatException on text that is not
    /// valid Base64, so the success log appears only after a good decode.
    /// </summary>
    public static string DecodeBase64(string message)
    {
        Encoding encode = Encoding.GetEncoding("utf-8");
        byte[] bytes = Convert.FromBase64String(message);
        Debug.Log("解密成功");
        return encode.GetString(bytes);
    }

    /// <summary>
    /// Draws four bytes from the system cryptographic generator, reads them as an unsigned int and
    /// maps it into [min, max) by remainder; min 0 and max 99999999 give 0 to 99999998. max must
    /// exceed min, since a zero range divides by zero.
    /// </summary>
    private static int SecureRandomRange(int min, int max)
    {
        byte[] bytes = new byte[4];
        using (var rng = new System.Security.Cryptography.RNGCryptoServiceProvider())
        {
            rng.GetBytes(bytes);
        }
        uint value = BitConverter.ToUInt32(bytes, 0);
        return min + (int)(value % (uint)(max - min));
    }

    #region OldUserCode
    /// <summary>
    /// Asks whether the server is open: a reply of "1" calls SuccessCb, and any other text is shown
    /// through OnServerClosed with no callback. Of the error callbacks only ErrorServerCb is
    /// called.
    /// </summary>
    public IEnumerator GuestVerificationOpenTime(System.Action SuccessCb, System.Action ErrorServerCb, System.Action ErrorDataBaseCb, System.Action ErrorIdCb, System.Action ErrorPasswordCb)
    {
        ServingStart();
        string requestStr = url + "/guestVerificationOpenTime";
        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            DebugManager.Log(www.error, DebugManager.DEBUG_TYPE.LOG);
            ErrorServerCb();
        }
        else
        {
            if (www.text != "1")
            {
                OnServerClosed(www.text);
            }
            else
            {
                SuccessCb();
            }
        }

    }

    /// <summary>
    /// Registers a guest account. A random numeric password is kept in PlayerPrefs under
    /// GuestPassWord and sent as its MD5 digest, along with the default units of the chosen map and
    /// the phone details. Each negative reply code picks an error callback, and -99 shows the
    /// update prompt.
    /// </summary>
    public IEnumerator guestRegisterAndLogin(string phoneNumber,string phoneCode,System.Action SuccessCb, System.Action ErrorServerCb, System.Action ErrorDataBaseCb, System.Action ErrorIdCb, System.Action ErrorPasswordCb)
    {
        ServingStart();

        string pwd = SecureRandomRange(0, 99999999).ToString();
        string encrypt = Md5.Md5Sum(pwd);

        // The plain password is written before the request, so it is stored even when registration
        // fails.
        PlayerPrefs.SetString("GuestPassWord", pwd);

        int count = 0;
        foreach (var item in ConfigDataMap.id_mapDic)
        {
            if (item.Value.mapLevel == 1)
            {
                count++;
            }
        }
        int randMapId = 1;
        if (randMapId == count + 1)
        {
            randMapId--;
        }
        List<UnitsData> lu = new List<UnitsData>();
        lu = ConfigDataMap.id_mapDic[randMapId].defaultUnits;
        string units = EncodeListUnitsDataToString(lu);//外层游客名测试用
        string requestStr = url + "/guestRegisterAndLogin?upwd=" + encrypt + "&umapId=" + randMapId + "&units=" + Base64Encode(units) + "&version=1.0.7" + "&phoneNumber=" + phoneNumber + "&phoneCode=" + phoneCode;
        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            DebugManager.Log(www.error, DebugManager.DEBUG_TYPE.LOG);
            ErrorServerCb();
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorDataBaseCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-2")
        {
            DebugManager.Log("密码错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorPasswordCb();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
        }
        else if (www.text == "-8")
        {
            DebugManager.Log("手机号不合法", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
        }
        else if (www.text == "-9")
        {
            DebugManager.Log("短信验证码错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
        }
        else if (www.text == "-10")
        {
            DebugManager.Log("手机号已被注册", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
        }
        else if (www.text == "-11")
        {
            DebugManager.Log("太遗憾了，2000人测试名额已满。", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
        }
        else if (www.text == "-99")
        {
            DebugManager.Log("客户端版本需要更新", DebugManager.DEBUG_TYPE.ERROR);
            NeedUpdate();
        }
        else
        {
            DebugManager.Log("游戏登录成功", DebugManager.DEBUG_TYPE.SUCCESS);
            string decode = DecodeBase64(((System.Object)www.text).ToString());
            List<string> result = new List<string>();

            ParseJsonStringList(decode, out result);

            homeLocalData = LitJson.JsonMapper.ToObject<LocalData>(result[0]);
            // Runs after homeLocalData is replaced so the derived home fields describe the new
            // record.
            RefreshHomeLocalDataRela();
            attackSaveLocalData = LitJson.JsonMapper.ToObject<AttackSaveLocalData>(result[1]);
            attackSaveFinish = attackSaveLocalData.finish;
            token = homeLocalData.token.ToString();
            id = homeLocalData.id.ToString();

            PlayerPrefs.SetString("kGuestId", id);
            PlayerPrefs.SetString("kPhoneNum", phoneNumber);
            // Recording both clocks here anchors GetTimeStamp to the server time of this login.
            loginLocalTIme = GetLocalTimeStamp();
            loginServerTime = homeLocalData.time;
            // HeartBeat loops until this GameObject is deactivated or destroyed.
            Coroutine cor = StartCoroutine(HeartBeat());

            SuccessCb();
            yield break;

        }
    }
    //给测试喵账号名用
    public IEnumerator GuestEnterName(string uname, System.Action SuccessCb, System.Action ErrorServerCb, System.Action ErrorDataBaseCb, System.Action ErrorIdCb, System.Action ErrorTokenCb)
    {
        // Sends a display name, URL-escaped as UTF-8, with id and token. A successful reply is
        // plain JSON for LocalData, not Base64; it replaces homeLocalData and re-anchors the
        // server clock.
        ServingStart();
        string utfUname = WWW.EscapeURL(uname, System.Text.Encoding.UTF8);
        string requestStr = url + "/guestEnterName?id=" + id + "&token=" + token + "&uname=" + utfUname;
        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            DebugManager.Log(www.error, DebugManager.DEBUG_TYPE.LOG);
            ErrorServerCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorDataBaseCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorTokenCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
            ErrorTokenCb();
            ShowLostConnectionTipView();
        }
        else
        {
            DebugManager.Log("用户输入名字成功", DebugManager.DEBUG_TYPE.SUCCESS);
            string fakeStr = ((System.Object)www.text).ToString();
            homeLocalData = LitJson.JsonMapper.ToObject<LocalData>(fakeStr);
            RefreshHomeLocalDataRela();
            loginLocalTIme = GetLocalTimeStamp();
            loginServerTime = homeLocalData.time;

            SuccessCb();

            yield break;
        }
    }
    #endregion
    #region UnUseCode
    /// <summary>
    /// Registers a named account on a random level-1 map: Random.Range(1, count + 1) yields 1 to
    /// count, and that id must be a key of ConfigDataMap.id_mapDic. A reply of 0 or more is the new
    /// id; a reply that is not an integer makes int.Parse throw. ServingFinish runs only after the
    /// reply has been handled.
    /// </summary>
    public IEnumerator Register(string uname, string upwd, System.Action SuccessCb, System.Action ErrorServerCb, System.Action ErrorDataBaseCb)
    {
        ServingStart();
        string encrypt = Md5.Md5Sum(upwd);
        int count = 0;
        foreach (var item in ConfigDataMap.id_mapDic)
        {
            if (item.Value.mapLevel == 1)
            {
                count++;
            }
        }
        int randMapId = UnityEngine.Random.Range(1, count + 1);
        if (randMapId == count + 1)
        {
            randMapId--;
        }
        List<UnitsData> lu = new List<UnitsData>();
        lu = ConfigDataMap.id_mapDic[randMapId].defaultUnits;
        string units = EncodeListUnitsDataToString(lu);

        string requestStr = url + "/register?uname=" + uname + "&upwd=" + encrypt + "&umapId=" + randMapId + "&units=" + Base64Encode(units) + "&version=1.0.7";

        WWW www = new WWW(requestStr);
        yield return www;
        if (www.error != null)
        {
            DebugManager.Log(www.error, DebugManager.DEBUG_TYPE.LOG);
            ErrorServerCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库异常", DebugManager.DEBUG_TYPE.ERROR);
            ErrorDataBaseCb();
            ShowLostConnectionTipView();
        }
        else if (int.Parse(www.text) >= 0)
        {
            DebugManager.Log("注册成功，你的ID号为:" + www.text, DebugManager.DEBUG_TYPE.SUCCESS);
            SuccessCb();
        }

        ServingFinish();
    }

    /// <summary>
    /// Logs in with the id and the MD5 of the password. Success handling matches
    /// guestRegisterAndLogin, and a third JSON object configures the system message banner.
    /// </summary>
    public IEnumerator Login(string id, string upwd, string phoneNumber, System.Action SuccessCb, System.Action ErrorServerCb, System.Action ErrorDataBaseCb, System.Action ErrorIdCb, System.Action ErrorPasswordCb)
    {
        ServingStart();
        DebugManager.Log("准备加密", DebugManager.DEBUG_TYPE.LOG);
        string encrypt = Md5.Md5Sum(upwd);
        DebugManager.Log("加密完成，准备发出请求", DebugManager.DEBUG_TYPE.LOG);
        string requestStr = url + "/login?id=" + id + "&upwd=" + encrypt + "&version=1.0.7" + "&phoneNumber=" + phoneNumber;
        WWW www = new WWW(requestStr);
        DebugManager.Log("已发出请求等待返回", DebugManager.DEBUG_TYPE.LOG);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            DebugManager.Log(www.error, DebugManager.DEBUG_TYPE.ERROR);
            ErrorServerCb();
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorDataBaseCb();
        }
        else if (www.text == "-2")
        {
            DebugManager.Log("密码错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorPasswordCb();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
        }
        else if (www.text == "-8")
        {
            DebugManager.Log("手机号不合法", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
        }
        else if (www.text == "-9")
        {
            DebugManager.Log("短信验证码错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
        }
        else if (www.text == "-10")
        {
            DebugManager.Log("手机号已被注册", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
        }
        else if (www.text == "-11")
        {
            DebugManager.Log("太遗憾了，2000人测试名额已满。", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
        }
        else if (www.text == "-99")
        {
            DebugManager.Log("客户端版本需要更新", DebugManager.DEBUG_TYPE.ERROR);
            NeedUpdate();
        }
        else
        {
            string decode = DecodeBase64(((System.Object)www.text).ToString());
            List<string> result = new List<string>();
            ParseJsonStringList(decode, out result);

            homeLocalData = LitJson.JsonMapper.ToObject<LocalData>(result[0]);
            RefreshHomeLocalDataRela();
            attackSaveLocalData = LitJson.JsonMapper.ToObject<AttackSaveLocalData>(result[1]);
            attackSaveFinish = attackSaveLocalData.finish;
            token = homeLocalData.token.ToString();
            // The parameter shadows the field, so this. is needed to store the id.
            this.id = id;

            loginLocalTIme = GetLocalTimeStamp();
            loginServerTime = homeLocalData.time;

            Destroy(GameObject.Find("sysMsg"));
            // Any existing "sysMsg" banner is destroyed first, and a new one is built from the
            // SystemMessage prefab with content, count and interval read from the third object; it
            // is active only when showSystemMsg is set.
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(result[2]);
            GameObject m_systemMessage = GameObject.Instantiate(Resources.Load("Prefabs/UI/SystemMessage")) as GameObject;
            m_systemMessage.name = "sysMsg";
            m_systemMessage.GetComponent<UILabel>().text = (string)jd["content"];
            var script = m_systemMessage.GetComponent<SystemMessageCtrl>();
            script.count = (int)jd["count"];
            script.interval = (int)jd["interval"];
            m_systemMessage.SetActive(GameManager.instance.showSystemMsg);

            Coroutine cor = StartCoroutine(HeartBeat());

            SuccessCb();
            yield break;
        }
    }
    #region Old Award Code
    /// <summary>
    /// Requests an SMS code only while TitleView is the current view; otherwise it logs a warning
    /// and stops. Time.time appended to the query makes each request URL distinct. The reply is not
    /// examined and SuccessCb is not invoked.
    /// </summary>
    public IEnumerator GetVerificationCode(string phoneNumber, System.Action SuccessCb)
    {
        ServingStart();
        if (!(ViewManager.instance.curView is TitleView))
        {
            DebugManager.Log("当前不处于标题界面" + Time.time, DebugManager.DEBUG_TYPE.WARNING);
            yield break;
        }

        string requestStr = url + "/getVerificationCode?version=1.0.7" + "&phoneNumber=" + phoneNumber + "&time=" + Time.time;

        using (UnityWebRequest www = UnityWebRequest.Get(requestStr))
        {
            yield return www.Send();
            ServingFinish();
        }
    }

    /// <summary>
    /// Uploads a map's spot list and only logs the outcome. A reply that is none of the listed
    /// codes and not an integer makes int.Parse throw FormatException.
    /// </summary>
    public IEnumerator UploadMap(string mapId, string mapLevel, string spotList)
    {
        ServingStart();

        WWW www = new WWW(url + "/uploadMap?id=" + this.id + "&token=" + token + "&mapId=" + mapId + "&mapLevel=" + mapLevel + "&spotList=" + spotList);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.LOG);
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.LOG);
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.LOG);
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.LOG);
        }
        else if(www.text == "noAdmin")
        {
            DebugManager.Log("你不是高级用户", DebugManager.DEBUG_TYPE.LOG);
        }
        else if (int.Parse(www.text) > 0)
        {
            DebugManager.Log("上传成功", DebugManager.DEBUG_TYPE.LOG);
        }
        ServingFinish();
    }

    /// <summary>
    /// Sends the edit and level-up drafts and, on success, replaces homeLocalData with the first
    /// JSON object, stores the remaining objects in newReplayLocalDataList, loads the home map's
    /// rail and rest points, and sorts the active slot's units into the loaded fields before
    /// calling cb. The reply is plain JSON, not Base64.
    /// </summary>
    public IEnumerator GetSelfData(System.Action cb)
    {
        ServingStart();
        // Base64Encode returns null for a null draft, and string concatenation turns that null
        // into an empty parameter value.
        string requestStr = url + "/getSelfData?id=" + id + "&token=" + token + "&editMapId=" + homeLocalData.umapId + "&editMapLevel=" + homeLocalData.editMapLevel + "&editUnits=" + Base64Encode(homeLocalData.editUnits)
            + "&levelUpMapId=" + homeLocalData.levelUpMapId + "&levelUpMapLevel=" + homeLocalData.levelUpMapLevel + "&levelUpUnits=" + Base64Encode(homeLocalData.levelUpUnits);

        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            Debug.Log(www.error);
            ShowLostConnectionTipView();
            yield break;
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else
        {
            DebugManager.Log("获取自己数据成功", DebugManager.DEBUG_TYPE.SUCCESS);
            LocalData loadedLocalData = new LocalData();
            string result = ((System.Object)www.text).ToString();
            List<string> results = new List<string>();
            ParseJsonStringList(result, out results);
            loadedLocalData = LitJson.JsonMapper.ToObject<LocalData>(results[0]);
            newReplayLocalDataList = new List<ReplayLocalData>();
            for (int i = 1, ilen = results.Count; i < ilen; i++)
            {
                newReplayLocalDataList.Add(LitJson.JsonMapper.ToObject<ReplayLocalData>(results[i]));
            }

            homeLocalData = loadedLocalData;
            RefreshHomeLocalDataRela();
            int mapId = loadedLocalData.umapId;
            loadedMapId = mapId;
            loadedRail = ConfigDataMap.id_mapDic[mapId].spotList;
            loadedRestPoint = ConfigDataMap.id_mapDic[mapId].waitSpotList;

            loadedGards = new List<UnitsData>();
            loadedWaitGards = new List<UnitsData>();
            loadedBuilds = new List<UnitsData>();
            // loadedCat is reset to a blank unit here while loadedDoor and loadedBox are not, so a
            // layout without a door or box leaves the previous objects in place.
            loadedCat = new UnitsData();
            loadedItem = new List<UnitsData>();

            List<UnitsData> resultGGData = new List<UnitsData>();
            string resulttext = string.Empty;
            switch (loadedLocalData.enabledEditNum)
            {
                case 1:
                    resulttext = loadedLocalData.units;
                    break;
                case 2:
                    resulttext = loadedLocalData.units2;
                    break;
                case 3:
                    resulttext = loadedLocalData.units3;
                    break;
            }
            TryUnitsDataList(resulttext, out resultGGData);

            foreach (UnitsData item in resultGGData)
            {
                if (item.type == 101)
                {
                    loadedCat = item;
                }
                if (item.type == 301)
                {
                    loadedDoor = item;
                }
                else if (item.type == 302)
                {
                    loadedBox = item;
                }
                else if (item.type > 200 & item.type < 300)
                {
                    if (item.isRest == 1)
                    {
                        loadedWaitGards.Add(item);
                    }
                    else
                    {
                        loadedGards.Add(item);
                    }
                }
                else if (item.type > 302 && item.type < 400)
                {
                    loadedBuilds.Add(item);
                }
                else if (item.type > 400 && item.type < 500)
                {
                    loadedItem.Add(item);
                }
            }

            if (cb != null)
            {
                cb();
            }
            DebugManager.Log("获取巢穴完成", DebugManager.DEBUG_TYPE.SUCCESS);
            yield break;
        }
    }

    /// <summary>
    /// Starts an attack. The door in currentUnitsData is switched to animator state 1 before the
    /// request, so a type-301 unit must be present or the animator call throws
    /// NullReferenceException. The starting life sent is maxLife from the game-value row 10000 +
    /// homeCatLevel. A successful reply replaces homeLocalData.
    /// </summary>
    public IEnumerator StartAttack(int costStone, int costDiamond, System.Action SuccessCb, System.Action ErrorServerCb, System.Action ErrorDataBaseCb, System.Action ErrorIdCb, System.Action ErrorTokenCb)
    {
        Entity door = null;
        foreach (var item in currentUnitsData)
        {
            if (item.Value.type == 301)
            {
                door = item.Key;
                break;
            }
        }
        door.MainModelAnimator.SetInteger("targetState", 1);

        ServingStart();
        string requestStr = url + "/startAttack?id=" + id + "&token=" + token + "&costStone=" + costStone + "&costDiamond=" + costDiamond + "&matcherId=" + matcherLocalData.id + "&attackLeftLife=" + ConfigDataGameValue.id_gameValueDic[10000 + homeCatLevel].maxLife;
        WWW www = new WWW(requestStr);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
            ErrorServerCb();
            ShowLostConnectionTipView();
            yield break;
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorDataBaseCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorTokenCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
            ErrorTokenCb();
            ShowLostConnectionTipView();
        }
        else
        {
            LocalData loadedLocalData = new LocalData();
            string result = ((System.Object)www.text).ToString();
            DebugManager.Log("发起进攻成功", DebugManager.DEBUG_TYPE.SUCCESS);
            loadedLocalData = LitJson.JsonMapper.ToObject<LocalData>(result);
            homeLocalData = loadedLocalData;
            RefreshHomeLocalDataRela();
            Vector2 tempPos = GetItemFPos();

            SuccessCb();
            yield break;
        }
    }

    /// <summary>
    /// Chooses a random rail square for an item: only squares with both coordinates even are kept,
    /// squares holding an item (401 to 499), the door, the box or four or more guards are removed,
    /// and one of the rest is returned as (x, y). If none remain, random.Next(0, 0) returns 0 and
    /// indexing the empty list throws.
    /// </summary>
    public Vector2 GetItemFPos()
    {
        var data = currentUnitsData;
        // A rail value of 1012 splits into x 10 and y 12 and is kept; 1013 is dropped because 13
        // is odd.
        List<int> loadedRailList = new List<int>();  //只保留偶数点位
        for (int i = 0; i < loadedRail.Count; i++)
        {
            int x = loadedRail[i] / 100;
            int y = loadedRail[i] % 100;
            if (x % 2 == 0 && y % 2 == 0)
            {
                loadedRailList.Add(loadedRail[i]);
            }
        }

        for (int i = 0; i < loadedRailList.Count; i++)  //依次判断
        {
            int x = loadedRailList[i] / 100;
            int y = loadedRailList[i] % 100;
            int gardNum = 0;
            bool isExRestPos = false;
            bool isExItem = false;
            bool isExAidkit = false;

            // An item, door or box on the square is enough to reject it, so those branches end the
            // scan; guards must be counted over the whole dictionary.
            foreach (var item in DataManager.instant.currentUnitsData)
            {
                if (item.Value.type > 400 && item.Value.type < 500) //药箱或照妖镜
                {
                    if (item.Value.x == x && item.Value.y == y)
                    {
                        isExAidkit = true;
                        break;
                    }
                }
                else if (item.Value.type == 301)
                {
                    if (item.Value.x == x && item.Value.y == y)
                    {
                        isExRestPos = true;
                        break;
                    }
                }
                else if (item.Value.type == 302)
                {
                    if (item.Value.x == x && item.Value.y == y)
                    {
                        isExItem = true;
                        break;
                    }
                }
                else if (item.Value.type > 200 && item.Value.type < 300)
                {
                    if (item.Value.x == x && item.Value.y == y)
                    {
                        gardNum++;
                    }
                }
            }

            if (gardNum >= 4 || isExRestPos || isExItem || isExAidkit)
            {
                // Stepping i back after RemoveAt keeps the loop from skipping the element that
                // moves into slot i.
                loadedRailList.RemoveAt(i);
                i--;
            }
        }

        string lastLoadedRail = string.Empty;
        for (int i = 0; i < loadedRailList.Count; i++)
        {
            lastLoadedRail = lastLoadedRail + loadedRailList[i] + "|";
        }

        System.Random random = new System.Random();
        int rRandom = random.Next(0, loadedRailList.Count);
        int rx = loadedRailList[rRandom] / 100;
        int ry = loadedRailList[rRandom] % 100;

        return new Vector2(rx, ry);
    }

    /// <summary>
    /// Creates a type-406 unit facing direction 2 at level 1 through the current mode, and stores x
    /// * 100 + y as both the spawn and the current item square.
    /// </summary>
    public Units SpawnItemF(int x, int y)
    {
        UnitsData itemData = new UnitsData();
        itemData.Init(x, y, 2, 406, 1, 0, 0, -1, 0, false);
        aidkitCurPos = aidkitSpawnPos = x * 100 + y;

        return ModeManager.instant.currentMode.CreatSingleItem(itemData);
    }

    /// <summary>
    /// Requests an upgrade, sending the unit data Base64 encoded and the server-aligned clock from
    /// GetTimeStamp truncated to int; a successful reply replaces homeLocalData.
    /// </summary>
    public IEnumerator Upgrade(int costGold, int upgradeNeedTime, int costDiamond, string upgradeUnitsData, System.Action SuccessCb, System.Action ErrorServerCb, System.Action ErrorDataBaseCb, System.Action ErrorIdCb, System.Action ErrorTokenCb)
    {
        ServingStart();
        string requestStr = url + "/upgrade?id=" + id + "&token=" + token + "&costGold=" + costGold + "&upgradeNeedTime=" + upgradeNeedTime + "&costDiamond=" + costDiamond + "&upgradeUnitsData=" + Base64Encode(upgradeUnitsData) + "&clientUpgradeTime=" + (int)GetTimeStamp();
        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            Debug.Log(www.error);
            ErrorServerCb();
            ShowLostConnectionTipView();
            yield break;
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorDataBaseCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorTokenCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
            ErrorTokenCb();
            ShowLostConnectionTipView();
        }
        else
        {
            LocalData loadedLocalData = new LocalData();
            string result = ((System.Object)www.text).ToString();
            DebugManager.Log("请求升级成功", DebugManager.DEBUG_TYPE.SUCCESS);
            loadedLocalData = LitJson.JsonMapper.ToObject<LocalData>(result);
            homeLocalData = loadedLocalData;
            RefreshHomeLocalDataRela();

            SuccessCb();
            yield break;
        }
    }

    /// <summary>
    /// Requests a layout copy into the given slot and map. -6 means the server has none to copy and
    /// calls disQuickEditCb. On success only SuccessCb runs; homeLocalData is not updated from the
    /// reply.
    /// </summary>
    public IEnumerator QuickEdit(int costDiamond, int enabledEditNum, int umapId, int ulevel, System.Action SuccessCb, System.Action disQuickEditCb, System.Action ErrorServerCb, System.Action ErrorDataBaseCb, System.Action ErrorIdCb, System.Action ErrorTokenCb)
    {
        ServingStart();
        string requestStr = url + "/QuickEdit?id=" + id + "&token=" + token + "&costDiamond=" + costDiamond + "&enabledEditNum=" + enabledEditNum + "&umapId=" + umapId + "&ulevel=" + ulevel;
        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            Debug.Log(www.error);
            ErrorServerCb();
            ShowLostConnectionTipView();
            yield break;
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorDataBaseCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorTokenCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
            ErrorTokenCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-6")
        {
            DebugManager.Log("没有参考的布局", DebugManager.DEBUG_TYPE.WARNING);
            disQuickEditCb();
        }
        else
        {
            string result = ((System.Object)www.text).ToString();
            DebugManager.Log("快速布局请求完成", DebugManager.DEBUG_TYPE.SUCCESS);
            SuccessCb();
            yield break;
        }
    }

    /// <summary>
    /// Reports a paid speed-up of the running upgrade; a successful reply replaces homeLocalData.
    /// </summary>
    public IEnumerator AccelerateUpgrade(int costGold, int reduceUpgradeTime, System.Action SuccessCb, System.Action ErrorServerCb, System.Action ErrorDataBaseCb, System.Action ErrorIdCb, System.Action ErrorTokenCb)
    {
        ServingStart();
        string requestStr = url + "/accelerateUpgrade?id=" + id + "&token=" + token + "&costGold=" + costGold + "&reduceUpgradeTime=" + reduceUpgradeTime;
        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            Debug.Log(www.error);
            ErrorServerCb();
            ShowLostConnectionTipView();
            yield break;
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorDataBaseCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorTokenCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
            ErrorTokenCb();
            ShowLostConnectionTipView();
        }
        else
        {
            LocalData loadedLocalData = new LocalData();
            string result = ((System.Object)www.text).ToString();
            DebugManager.Log("通知加速升级成功", DebugManager.DEBUG_TYPE.SUCCESS);
            loadedLocalData = LitJson.JsonMapper.ToObject<LocalData>(result);
            homeLocalData = loadedLocalData;
            RefreshHomeLocalDataRela();

            SuccessCb();
            yield break;
        }
    }

    /// <summary>
    /// Reports a cancelled upgrade with the gold to return and the storage cap; a successful reply
    /// replaces homeLocalData.
    /// </summary>
    public IEnumerator CancelUpgrade(int returnGold, int maxGold, System.Action SuccessCb, System.Action ErrorServerCb, System.Action ErrorDataBaseCb, System.Action ErrorIdCb, System.Action ErrorTokenCb)
    {
        ServingStart();
        string requestStr = url + "/cancelUpgrade?id=" + id + "&token=" + token + "&returnGold=" + returnGold + "&maxGold=" + maxGold;
        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            Debug.Log(www.error);
            ErrorServerCb();
            ShowLostConnectionTipView();
            yield break;
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorDataBaseCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorIdCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
            ErrorTokenCb();
            ShowLostConnectionTipView();
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
            ErrorTokenCb();
            ShowLostConnectionTipView();
        }
        else
        {
            LocalData loadedLocalData = new LocalData();
            string result = ((System.Object)www.text).ToString();
            DebugManager.Log("通知取消升级成功", DebugManager.DEBUG_TYPE.SUCCESS);
            loadedLocalData = LitJson.JsonMapper.ToObject<LocalData>(result);
            homeLocalData = loadedLocalData;
            RefreshHomeLocalDataRela();
            SuccessCb();
            yield break;
        }
    }

    /// <summary>
    /// Computes trophy and gold changes for both sides from the star level reached. The gap term d
    /// is |PlayerModel cup - UserModel cup| / 10, capped at 30. A star level outside 0 to 3 matches
    /// no case and leaves all four outputs as they were passed in.
    /// </summary>
    public void CountCupWithStarLevel(ref SafeInt getCup, ref SafeInt matcherGetCup, ref SafeInt getGold, ref SafeInt matcherLostGold, int _currentStarLevel, bool isResult = false)
    {
        // All cups are read from the shared models at call time; oldCup keeps the UserModel cup
        // without the ResultView adjustment below.
        int currentResultCup = Singleton<UserModel>.Instance.Cup; //失败者 当前的奖杯数
        int oldCup = Singleton<UserModel>.Instance.Cup; //对手的奖杯数
        int cup = Singleton<PlayerModel>.Instance.Cup; //中骗一方进攻之前的奖杯数
        int growGold = Singleton<PlayerModel>.Instance.GrowGold; //中骗地图默认黄金数
        int mapLevel = Singleton<PlayerModel>.Instance.MapLevel; //中骗地图等级

        // In ResultView the number shown in canGetCupLabel is subtracted first, so the gap is
        // measured from the earlier cup; that label text must parse as an int.
        if (ViewManager.instance.curView is ResultView)
        {
            currentResultCup = currentResultCup - int.Parse(AttackingView.instance.canGetCupLabel.text); //战斗结束后显示有问题
        }

        int cupWithZengfu = Mathf.Abs(cup - currentResultCup) / 10; //成功者所加的的奖杯数的赠与量

        // With the cap, 30 - cupWithZengfu never goes below 0.
        if (cupWithZengfu > 30)
        {
            cupWithZengfu = 30;
        }
        // True only when the UserModel cup is strictly higher; equal cups take the else branches.
        bool isVaccu = currentResultCup > cup;
        switch (_currentStarLevel) //赢家游戏过程中队伍残血量
        {
            // Zero stars: no gold moves. getCup falls by 30 + d when isVaccu and by 30 - d
            // otherwise, and matcherGetCup rises by the same amount. getCup alone is then cut to
            // 10% when oldCup is below 300 and to 50% from 300 to 599; (int) truncates toward
            // zero, so -33 becomes -3.
            case 0:
                {
                    getGold = 0;
                    matcherLostGold = 0;
                    if (isVaccu)
                    {
                        getCup = -(30 + cupWithZengfu);
                        matcherGetCup = 30 + cupWithZengfu;
                    }
                    else
                    {
                        getCup = -(30 - cupWithZengfu);
                        matcherGetCup = 30 - cupWithZengfu;
                    }
                    //失败方是新手
                    if (oldCup < 300)
                    {
                        getCup = (int)(getCup * 0.1);
                    }
                    else if (oldCup >= 300 && oldCup < 600)
                    {
                        getCup = (int)(getCup * 0.5);
                    }
                    break;
                }
            // One star: no trophies change. getGold is (growGold × (1 - d/30), or 1 + d/30 when
            // not isVaccu, plus matchCostGold × 100 from the game-value row 60000 + mapLevel) ×
            // 0.01, and matcherLostGold is the growGold part alone times 0.01. matcherLostGold is
            // then cut to 10% when the PlayerModel cup is below 300 and to 50% from 300 to 599.
            case 1:
                {
                    getCup = 0;
                    matcherGetCup = 0;
                    if (isVaccu)
                    {
                        getGold = (int)((growGold * (1 - cupWithZengfu / 30f) + ConfigDataGameValue.id_gameValueDic[60000 + mapLevel].matchCostGold * 100) * DiscountForStarLevel(_currentStarLevel));
                        matcherLostGold = (int)(growGold * (1 - cupWithZengfu / 30f) * DiscountForStarLevel(_currentStarLevel));
                    }
                    else
                    {
                        getGold = (int)((growGold * (1 + cupWithZengfu / 30f) + ConfigDataGameValue.id_gameValueDic[60000 + mapLevel].matchCostGold * 100) * DiscountForStarLevel(_currentStarLevel));
                        matcherLostGold = (int)(growGold * (1 + cupWithZengfu / 30f) * DiscountForStarLevel(_currentStarLevel));
                    }
                    if (cup < 300)//本方是新手
                    {
                        matcherLostGold = (int)(matcherLostGold * 0.1);
                    }
                    else if (cup >= 300 && cup < 600)
                    {
                        matcherLostGold = (int)(matcherLostGold * 0.5);
                    }
                    break;
                }
            // Two stars: getCup is (30 - d) / 3 when isVaccu and (30 + d) / 3 otherwise, with
            // integer division, and matcherGetCup is its negative; d 20 with isVaccu gives 3 and
            // -3. Gold follows the one-star formula with factor 0.05, and the PlayerModel cup cuts
            // apply to both matcher values.
            case 2:
                {
                    if (isVaccu)
                    {
                        getCup = (30 - cupWithZengfu) / 3;
                        matcherGetCup = -(30 - cupWithZengfu) / 3;
                        getGold = (int)((growGold * (1 - cupWithZengfu / 30f) + ConfigDataGameValue.id_gameValueDic[60000 + mapLevel].matchCostGold * 100) * DiscountForStarLevel(_currentStarLevel));
                        matcherLostGold = (int)(growGold * (1 - cupWithZengfu / 30f) * DiscountForStarLevel(_currentStarLevel));
                    }
                    else
                    {
                        getCup = (30 + cupWithZengfu) / 3;
                        matcherGetCup = -(30 + cupWithZengfu) / 3;
                        getGold = (int)((growGold * (1 + cupWithZengfu / 30f) + ConfigDataGameValue.id_gameValueDic[60000 + mapLevel].matchCostGold * 100) * DiscountForStarLevel(_currentStarLevel));
                        matcherLostGold = (int)(growGold * (1 + cupWithZengfu / 30f) * DiscountForStarLevel(_currentStarLevel));
                    }
                    if (cup < 300)//本方是新手
                    {
                        matcherGetCup = (int)(matcherGetCup * 0.1);
                        matcherLostGold = (int)(matcherLostGold * 0.1);
                    }
                    else if (cup >= 300 && cup < 600)
                    {
                        matcherGetCup = (int)(matcherGetCup * 0.5);
                        matcherLostGold = (int)(matcherLostGold * 0.5);
                    }
                    break;
                }
            // Three stars: the full 30 - d or 30 + d trophies and gold factor 0.3. With growGold
            // 5000, d 0, matchCostGold 10 and isVaccu false: getCup 30, matcherGetCup -30, getGold
            // (5000 + 1000) × 0.3 = 1800, matcherLostGold 1500; with a PlayerModel cup below 300
            // the matcher values become -3 and 150.
            case 3:
                {
                    if (isVaccu)
                    {
                        getCup = 30 - cupWithZengfu;
                        matcherGetCup = -(30 - cupWithZengfu);
                        // 影响到属性面板
                        getGold = (int)((growGold * (1 - cupWithZengfu / 30f) + ConfigDataGameValue.id_gameValueDic[60000 + mapLevel].matchCostGold * 100) * DiscountForStarLevel(_currentStarLevel));
                        matcherLostGold = (int)(growGold * (1 - cupWithZengfu / 30f) * DiscountForStarLevel(_currentStarLevel));
                    }
                    else
                    {
                        getCup = 30 + cupWithZengfu;
                        matcherGetCup = -(30 + cupWithZengfu);
                        getGold = (int)((growGold * (1 + cupWithZengfu / 30f) + ConfigDataGameValue.id_gameValueDic[60000 + mapLevel].matchCostGold * 100) * DiscountForStarLevel(_currentStarLevel));
                        matcherLostGold = (int)(growGold * (1 + cupWithZengfu / 30f) * DiscountForStarLevel(_currentStarLevel));
                    }
                    if (cup < 300)//本方是新手
                    {
                        matcherGetCup = (int)(matcherGetCup * 0.1);
                        matcherLostGold = (int)(matcherLostGold * 0.1);
                    }
                    else if (cup >= 300 && cup < 600)
                    {
                        matcherGetCup = (int)(matcherGetCup * 0.5);
                        matcherLostGold = (int)(matcherLostGold * 0.5);
                    }
                    break;
                }
        }
    }


    #endregion

    #region 防里日志
    /// <summary>
    /// On success every JSON object in the reply becomes a ReplayLocalData in a new
    /// replayLocalDataList, then cb runs; error codes return without calling cb.
    /// </summary>
    public IEnumerator GetDefendLogData(System.Action cb)
    {
        ServingStart();
        string requestStr = url + "/getDefendLogData?id=" + id + "&token=" + token;
        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            Debug.Log(www.error);

            ShowLostConnectionTipView();
            yield break;
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else
        {
            DebugManager.Log("获取防守日志数据成功", DebugManager.DEBUG_TYPE.SUCCESS);
            string result = ((System.Object)www.text).ToString();

            List<string> results = new List<string>();
            ParseJsonStringList(result, out results);

            replayLocalDataList = new List<ReplayLocalData>();
            for (int i = 0, ilen = results.Count; i < ilen; i++)
            {
                replayLocalDataList.Add(LitJson.JsonMapper.ToObject<ReplayLocalData>(results[i]));
            }
            cb();
            yield break;
        }
    }
    #endregion

    #region 守门引导
    /// <summary>
    /// Reports completion of a guide stage by sending currentGuideState + 1, and does nothing at
    /// all when guideShutDownFlag is set. On success the reply replaces homeLocalData and cb runs;
    /// every error path returns without cb.
    /// </summary>
    public IEnumerator FinishGuideState(int currentGuideState, System.Action cb)
    {
        if(GameManager.instance.guideShutDownFlag)
        {
            
            yield break;
        }

        ServingStart();
        int NextState = currentGuideState + 1;
        string requestStr = url + "/finishGuideState?id=" + id + "&token=" + token + "&guideState=" + NextState;
        using (UnityWebRequest www = UnityWebRequest.Get(requestStr))
        {
            yield return www.Send();
            ServingFinish();
            // The reply text is read before the error check; on a network error it is not used.
            string result = www.downloadHandler.text;
            if (www.error != null)
            {
                Debug.Log(www.error);

                ShowLostConnectionTipView();
                yield break;
            }
            else if (result == "-1")
            {
                DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
                ShowLostConnectionTipView();
                yield break;
            }
            else if (result == "-3")
            {
                DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
                ShowLostConnectionTipView();
                yield break;
            }
            else if (result == "-4")
            {
                DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
                ShowLostConnectionTipView();
                yield break;
            }
            else if (result == "-5")
            {
                DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
                ShowLostConnectionTipView();
                yield break;
            }
            else
            {
                DebugManager.Log("通知服务器完成某个引导阶段成功", DebugManager.DEBUG_TYPE.SUCCESS);
                homeLocalData = LitJson.JsonMapper.ToObject<LocalData>(result);
                RefreshHomeLocalDataRela();
                cb();
                yield break;
            }
        }
    }

    /// <summary>
    /// Sends the current layout (active units, resting units, buildings, items, then the cat) and
    /// replaces homeLocalData with the reply. matcherLocalData becomes a blank record before the
    /// request, whatever the outcome.
    /// </summary>
    public IEnumerator FinishGuideEdit(System.Action cb)
    {
        ServingStart();
        matcherLocalData = new LocalData();
        string units = EncodeDictionaryUnitsDataToString(currentUnitsData) + EncodeDictionaryUnitsDataToString(currentRestUnitsData) + EncodeListUnitsDataToString(loadedBuilds) + EncodeListUnitsDataToString(loadedItem) + EncodeUnitsDataToString(loadedCat) + "|";
        string requestStr = url + "/finishGuideEdit?id=" + id + "&token=" + token + "&units=" + Base64Encode(units);
        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            Debug.Log(www.error);

            ShowLostConnectionTipView();
            yield break;
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else
        {
            DebugManager.Log("通知服务器完成某个引导阶段成功", DebugManager.DEBUG_TYPE.SUCCESS);
            string result = ((System.Object)www.text).ToString();
            homeLocalData = LitJson.JsonMapper.ToObject<LocalData>(result);
            RefreshHomeLocalDataRela();
            cb();
            yield break;
        }
    }

    #endregion

    #region 跳过引导
    /// <summary>
    /// On success only guideState is set to 0 locally; the rest of homeLocalData is not refreshed
    /// from the server.
    /// </summary>
    public IEnumerator SkipGuide(System.Action cb)
    {
        ServingStart();
        string requestStr = url + "/skipGuide?id=" + id + "&token=" + token;
        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            Debug.Log(www.error);

            ShowLostConnectionTipView();
            yield break;
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else
        {
            DebugManager.Log("通知服务器跳过引导成功", DebugManager.DEBUG_TYPE.SUCCESS);
            homeLocalData.guideState = 0;
            cb();
            yield break;
        }
    }
    #endregion

    #region 新任务系统
    /// <summary>
    /// The reply is a JSON array: element 0 is the LocalData, which replaces homeLocalData and
    /// refreshes the home view, and elements 1 onward become taskInfo. Error codes return without
    /// calling cb.
    /// </summary>
    public IEnumerator GetTaskData(System.Action cb)
    {
        ServingStart();
        string requestStr = url + "/getTaskData?id=" + id + "&token=" + token;
        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            Debug.Log(www.error);
            ShowLostConnectionTipView();
            yield break;
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else
        {
            //任务信息测试 请勿删除
            Debug.Log("打印任务信息: " + www.text);

            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(www.text);
            LocalData loadedLocalData = new LocalData();
            loadedLocalData = LitJson.JsonMapper.ToObject<LocalData>(jd[0].ToJson());
            homeLocalData = loadedLocalData;
            RefreshHomeLocalDataRela();
            //更新任务数据
            HomeView.instance.GetAllUiData();
            // Starting from an empty JsonData and calling Add builds taskInfo as an array of the
            // task entries.
            taskInfo = new LitJson.JsonData();
            for (int i = 1; i < jd.Count; i++)
            {
                taskInfo.Add(jd[i]);
            }
            DebugManager.Log("获取任务信息成功", DebugManager.DEBUG_TYPE.SUCCESS);
            cb();
            yield break;
        }
    }

    /// <summary>
    /// Claims a task reward by sending the amounts and the storage caps. -7 returns the player to
    /// HomeView without calling cb; a successful reply is handled like GetTaskData.
    /// </summary>
    public IEnumerator GetTaskAward(string refreshTaskData, int taskType, int addGold, int maxGold, int addStone, int maxStone, int addDiamond, int addActive, System.Action cb)
    {
        ServingStart();

        refreshTaskData = Base64Encode(refreshTaskData);
        string requestStr = url + "/GetTaskAward?id=" + id + "&token=" + token + "&refreshTaskData=" + refreshTaskData + "&taskType=" + taskType + "&addGold=" + addGold + "&maxGold=" + maxGold
            + "&addStone=" + addStone + "&maxStone=" + maxStone + "&addDiamond=" + addDiamond + "&addActive=" + addActive;

        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            Debug.Log(www.error);
            ShowLostConnectionTipView();
            yield break;
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-7")
        {
            DebugManager.Log("刷新任务数据", DebugManager.DEBUG_TYPE.ERROR);
            ViewManager.instance.ShowView(ViewType.HomeView);
            yield break;
        }
        else
        {
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(www.text);
            LocalData loadedLocalData = new LocalData();
            loadedLocalData = LitJson.JsonMapper.ToObject<LocalData>(jd[0].ToJson());
            homeLocalData = loadedLocalData;
            RefreshHomeLocalDataRela();

            //更新任务数据
            HomeView.instance.GetAllUiData();

            taskInfo = new LitJson.JsonData();
            for (int i = 1; i < jd.Count; i++)
            {
                taskInfo.Add(jd[i]);
            }
            cb();
            DebugManager.Log("领取任务奖励成功", DebugManager.DEBUG_TYPE.SUCCESS);
            yield break;
        }
    }

    /// <summary>
    /// Same flow for a task box, except that the whole reply is a single LocalData object rather
    /// than an array, and taskInfo is left unchanged.
    /// </summary>
    public IEnumerator GetTaskBoxAward(string refreshTaskData, int taskBoxIndex, int addGold, int maxGold, int addStone, int maxStone, int addDiamond, System.Action cb)
    {
        ServingStart();

        refreshTaskData = Base64Encode(refreshTaskData);
        string requestStr = url + "/getTaskBoxAward?id=" + id + "&token=" + token + "&refreshTaskData=" + refreshTaskData + "&taskBoxIndex=" + taskBoxIndex + "&addGold=" + addGold + "&maxGold=" + maxGold + "&addStone=" + addStone + "&maxStone=" + maxStone + "&addDiamond=" + addDiamond;

        WWW www = new WWW(requestStr);
        yield return www;
        ServingFinish();
        if (www.error != null)
        {
            Debug.Log(www.error);
            ShowLostConnectionTipView();
            yield break;
        }
        else if (www.text == "-1")
        {
            DebugManager.Log("数据库错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-3")
        {
            DebugManager.Log("账号错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-4")
        {
            DebugManager.Log("token验证错误", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-5")
        {
            DebugManager.Log("token超时", DebugManager.DEBUG_TYPE.ERROR);
            ShowLostConnectionTipView();
        }
        else if (www.text == "-7")
        {
            DebugManager.Log("刷新任务数据", DebugManager.DEBUG_TYPE.ERROR);
            ViewManager.instance.ShowView(ViewType.HomeView);
            yield break;
        }
        else
        {
            LitJson.JsonData jd = LitJson.JsonMapper.ToObject(www.text);
            LocalData loadedLocalData = new LocalData();
            loadedLocalData = LitJson.JsonMapper.ToObject<LocalData>(jd.ToJson());
            homeLocalData = loadedLocalData;
            RefreshHomeLocalDataRela();
            //更新任务数据
            HomeView.instance.GetAllUiData();
            cb();
            DebugManager.Log("领取宝箱奖励成功", DebugManager.DEBUG_TYPE.SUCCESS);
            yield break;
        }
    }

    /// <summary>
    /// Gathers the bar's reward values and the storage caps for the current box and stone-saver
    /// levels, then starts the claim. The callback lists exactly two awards: the first non-zero of
    /// gold, stone or diamond, checked in that order, and the active points. If all three are zero,
    /// the first AwardData is added without Init.
    /// </summary>
    public void GetTaskAward(TaskBar bar)
    {
        string dataStr = homeLocalData.refreshTaskData;
        int taskType = bar.id;
        int addGold = bar.addGold;
        int maxGold = ConfigDataGameValue.id_gameValueDic[30200 + homeBoxLevel].maxSaveGold;
        int addStone = bar.addStone;
        int maxStone = ConfigDataGameValue.id_gameValueDic[30600 + homeStoneSaverLevel].maxSaveStone;
        int addDiamond = bar.addDiamond;
        int addActive = bar.addActive;
        StartCoroutine(GetTaskAward(dataStr, taskType, addGold, maxGold, addStone, maxStone, addDiamond, addActive, () =>
        {
            bar.parentView.GetAllUiData();
            awards.Clear();

            AwardData award = new AwardData();
            if (addGold != 0)
            {
                award.Init(AwardData.AwardType.common_coin_icon, addGold);
            }
            else if (addStone != 0)
            {
                award.Init(AwardData.AwardType.common_key_icon, addStone);
            }
            else if (addDiamond != 0)
            {
                award.Init(AwardData.AwardType.common_diamond_icon, addDiamond);
            }

            awards.Add(award);

            AwardData award2 = new AwardData();
            award2.Init(AwardData.AwardType.common_active_icon, addActive);
            awards.Add(award2);


            GetAwardTipViewTitle = true;
            ViewManager.instance.ShowChildView(ViewType.GetAwardTipView, true);
        }));

    }

    public void GetTaskBoxAward(int boxIndex)
    {
        // Box index i uses task id 20000 + i + 1, so index 0 reads task 20001.
        int taskId = 20000 + boxIndex + 1;
        string dataStr = homeLocalData.refreshTaskData;
        int addGold = 0;
        int minGold = 0;
        int maxGold = 0;

        int maxSaveGold = ConfigDataGameValue.id_gameValueDic[30200 + homeBoxLevel].maxSaveGold;

        int addStone = 0;
        int minStone = 0;
        int maxStone = 0;
        int maxSaveStone = ConfigDataGameValue.id_gameValueDic[30600 + homeStoneSaverLevel].maxSaveStone;

        int addDiamond = 0;
        int minDiamond = 0;
        int maxDiamond = 0;

        // Each resource whose configured maximum is set gets a random amount from min to max
        // inclusive; System.Random.Next excludes its upper bound, hence the + 1.
        System.Random ran = new System.Random();

        if (ConfigDataTask.id_taskDic[taskId].Gold_max != null)
        {
            minGold = TaskDataManager.instance.GetMinGold(taskId);
            maxGold = TaskDataManager.instance.GetMaxGold(taskId);
            addGold = ran.Next(minGold,maxGold+1); //随机范围（min， max）
        }

        if (ConfigDataTask.id_taskDic[taskId].Stone_max != null)
        {
            minStone = TaskDataManager.instance.GetMinStone(taskId);
            maxStone = TaskDataManager.instance.GetMaxStone(taskId);
            addStone = ran.Next(minStone, maxStone+1); //随机范围（min， max）
        }

        if (ConfigDataTask.id_taskDic[taskId].Diamond_max != null)
        {
            minDiamond = TaskDataManager.instance.GetMinDiamond(taskId);
            maxDiamond = TaskDataManager.instance.GetMaxDiamond(taskId);
            addDiamond = ran.Next(minDiamond, maxDiamond+1); //随机范围（min， max）
        }
        // The callback lists only non-zero amounts, so a box that yields nothing opens the award
        // view with an empty list.
        StartCoroutine(GetTaskBoxAward(dataStr, boxIndex, addGold, maxSaveGold, addStone,maxSaveStone,addDiamond, () =>
        {
            TaskView.instance.GetAllUiData();
            awards.Clear();
            if (addGold != 0)
            {
                AwardData award = new AwardData();
                award.Init(AwardData.AwardType.common_coin_icon, addGold);
                awards.Add(award);
            }
            if (addStone != 0)
            {
                AwardData award = new AwardData();
                award.Init(AwardData.AwardType.common_key_icon, addStone);
                awards.Add(award);
            }
            if (addDiamond != 0)
            {
                AwardData award = new AwardData();
                award.Init(AwardData.AwardType.common_diamond_icon, addDiamond);
                awards.Add(award);
            }
            GetAwardTipViewTitle = true;
            ViewManager.instance.ShowChildView(ViewType.GetAwardTipView, true);
        }));
    }

    #endregion
    #endregion
    
    #region 公共方法
    /// <summary>
    /// Advances the step counter in modes with a step label and writes it there; other modes leave
    /// step unchanged. In check mode, once step reaches the limit from constant item 58, the cat's
    /// predicted square in nextUnitsData is compared with the box, and if they differ the
    /// step-limit view opens and the label keeps the previous count while step has already risen.
    /// </summary>
    public void AddOneStep()
    {
        UILabel labelTemp = null;
        switch (ModeManager.instant.currentMode.modeType)
        {
            case ModeType.attackMode:
                labelTemp = NewAttackingView.Instance.Label_Steps;
                break;
            case ModeType.editMode:
                break;
            case ModeType.checkMode:
                labelTemp = NewCheckView.Instance.Cat_step;
                break;
            case ModeType.homeMode:
                break;
            case ModeType.solutionMode:
                labelTemp = NewSolutionView.Instance.CatStep;
                break;
            case ModeType.replayMode:
                labelTemp = NewReplayView.Instance.catLabel;
                break;
            case ModeType.guideAttackMode:
                break;
            case ModeType.admiEditMapMode:
                break;
            default:
                break;

        }
        if (labelTemp == null)
        {
            return;
        }
        step++;
        if (ModeManager.instant.currentMode is CheckMode && step >= int.Parse(Singleton<TCommonConstantHorizManager>.Instance.GetItem(58).value))
        {
            UnitsData Cat=null;
            UnitsData Box=null;
            foreach (var item in currentUnitsData)
            {
                if (item.Value.type == 302)
                {
                    Box = item.Value;
                }
                if(item.Value.type == 101)
                {
                    // The cat's key must already be in nextUnitsData, so a Take...Data prediction
                    // has to run before this check or the indexer throws KeyNotFoundException.
                    Cat = nextUnitsData[item.Key];
                }

            }

            //当守门里的猫不在箱子上
            if (Cat != null && Box != null && (Cat.x != Box.x || Cat.y != Box.y)) {
                Singleton<UIMgr>.Instance.ShowUI(UIPanelName.LimitStepView);
                return;
            }



        }
        labelTemp.text = step.ToString();
    }

    public void ToZeroStep(UILabel uiLabel)
    {
        // The label is optional; a null one only resets the counter.
        step = 0;
        if (uiLabel != null)
        {
            uiLabel.text = step.ToString();
        }
    }

    /// <summary>
    /// currentLife减少value并更新ui,最小值为0
    /// </summary>
    /// <param name="value"></param>
    /// <param name="lifeLabel"></param>
    /// <param name="lifeScrollBar"></param>
    public void ReduceLife(int value, UILabel lifeLabel = null, UIProgressBar lifeScrollBar = null, bool setTag = true)
    {
        currentLife = Mathf.Max(0, currentLife - value);
        // After lowering life, the star level is recomputed through PlayerModel and pushed to
        // whichever of the replay and attack views is open.
        int _currentStarLevel = Singleton<PlayerModel>.Instance.RefreshBattleInfos();
        if (NewReplayView.Instance.IsOpen)
        {
            NewReplayView.Instance.SetData();
        }
        if (NewAttackingView.Instance.IsOpen)
        {
            NewAttackingView.Instance.Item_Star.Refrush(_currentStarLevel);
            NewAttackingView.Instance.RefreshBattleInfos();
        }
    }

    public void TitleToHome()
    {
        // A UserModel guideState of 0 opens the story view; otherwise, with guides enabled and
        // homeLocalData.guideState from 1 up to the number of guide entries, the guide loads. Any
        // other state does nothing here.
        if (Singleton<UserModel>.Instance.UserInfo.guideState == 0)
        {
            ViewManager.instance.ShowView(ViewType.GuideStoryView);
        }
        else if (GameManager.instance.showGuide && homeLocalData.guideState >= 1 && homeLocalData.guideState <= ConfigDataGuideInfo.type_guideDic.Count)
        {
            GameManager.instance.LoadGuide();
        }
    }

    /// <summary>
    /// Checks once per frame: when 10 seconds have passed since heartBeatTime and no request is in
    /// flight, a beat request is fired without waiting for its reply and the 10-second window
    /// restarts.
    /// </summary>
    public IEnumerator HeartBeat()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            if (Time.time - heartBeatTime >= 10f && !this.serving)
            {
                string heartbeatUrl = this.url + "beat?id=" + id;
                WWW www = new WWW(heartbeatUrl);
                Debug.Log("噗通");
                heartBeatTime = Time.time;
            }
        }
    }
    #endregion



    /// <summary>
    /// 格式化部分地图等级差引起的属性加成差异
    /// </summary>
    /// <param name="level">地图等级</param>
    /// <returns>格式化后的等级</returns>
    public int FormatLevel(int level)
    {
        // Levels 1 to 3 give 0, 4 to 6 give 1, 7 to 9 give 2, and 10 or more give 3; zero and
        // negative levels give 0.
        int resultLevel = 0;
        if (level >= 4)
        {
            resultLevel = 1;
        }

        if (level >= 7)
        {
            resultLevel = 2;
        }

        if (level >= 10)
        {
            resultLevel = 3;
        }

        return resultLevel;
    }

    public void NeedUpdate()
    {
        // TipView reads these fields when it opens, so they are filled before ShowChildView.
        instant.tipState = 13; //直接退出游戏
        instant.tipTitle = "需要更新";
        instant.tipWord = "客户端版本太低，请点击按钮下载新客户端\n(请覆盖安装，以免丢失数据)";
        instant.tipCommonText = "下载";
        ViewManager.instance.ShowChildView(ViewType.TipView);
    }

    public void OnServerClosed(string msg)
    {
        // Shows the server's own text, such as the reply from GuestVerificationOpenTime, as the
        // tip body.
        instant.tipState = 16;
        instant.tipTitle = "提示";
        instant.tipWord = msg;
        instant.tipCommonText = "确定";
        ViewManager.instance.ShowChildView(ViewType.TipView);
    }

    public void ShowLostConnectionTipView()
    {
        // One-shot: repeated failures open the view only once until disconnection is cleared
        // elsewhere.
        if (!disconnection)
        {
            disconnection = true;
            ViewManager.instance.ShowChildView(ViewType.DisconnectionView, true);
        }
    }

    /// <summary>
    /// Sums the level-up rewards of every level above homeLocalData.ulevel up to and including
    /// level: ulevel 3 and level 5 add rows 4 and 5. A level not above ulevel gives zeros, and a
    /// missing row throws KeyNotFoundException.
    /// </summary>
    public void GetLevelUpAward(int level, out int gold, out int stone, out int diamond)
    {
        int upgradeGold = 0;
        int upgradeStone = 0;
        int upgradeDiamond = 0;
        for (int i = homeLocalData.ulevel + 1; i <= level; i++)
        {
            upgradeGold += ConfigLevelUpInfo.id_taskDic[i].Gold;
            upgradeStone += ConfigLevelUpInfo.id_taskDic[i].Stone;
            upgradeDiamond += ConfigLevelUpInfo.id_taskDic[i].Diamond;
        }
        gold = upgradeGold;
        stone = upgradeStone;
        diamond = upgradeDiamond;
    }

    /// <summary>
    /// Recursively collects guards unlocked at each later level: for each guard type 201 to 211 it
    /// compares the counts in the next level's GardList with the current one and adds one BtnBean
    /// per extra unit, tagged with that next level. Current [201, 201] and next [201, 201, 201,
    /// 203] add one 201 and one 203. Recursion stops when the next level has no row or exceeds
    /// maxLevel; a negative maxLevel sets no limit.
    /// </summary>
    public void CheckUnlcok(int curULevel,int maxLevel, ref List<Shop_GardView.BtnBean> unlockGards)
    {
        int nextULevel = curULevel + 1;
        List<int> currentGards = ConfigLevelUpInfo.id_taskDic[curULevel].GardList;
        if (ConfigLevelUpInfo.id_taskDic.ContainsKey(nextULevel))
        {
            if (maxLevel >= 0 && nextULevel>maxLevel)
            {
                return;
            }
            List<int> states = ConfigLevelUpInfo.id_taskDic[nextULevel].GardList;
            // Eleven slots cover guard types 201 to 211; a type outside that range indexes past
            // the arrays and throws IndexOutOfRangeException.
            int[] currentStates = new int[11];
            int[] nextStates = new int[11];
            for (int i = 0; i < currentGards.Count; i++)
            {
                currentStates[(int)currentGards[i] - (int)201]++;
            }
            for (int i = 0; i < states.Count; i++)
            {
                nextStates[(int)states[i] - (int)201]++;
            }
            for (int i = 0; i < nextStates.Length; i++)
            {
                for (int j = 0; j < nextStates[i] - currentStates[i]; j++)
                {
                    Shop_GardView.BtnBean bean;
                    bean = new Shop_GardView.BtnBean();
                    bean.type = (EntityType)(+(int)201 + i);
                    bean.level = nextULevel;
                    unlockGards.Add(bean);
                }
            }
            CheckUnlcok(nextULevel, maxLevel, ref unlockGards);
        }
    }
    /// <summary>
    /// 猫猫拉门动画
    /// </summary>
    public void PlayCatOutAnim()
    {
        // currentUnitsData must hold a type-301 unit; otherwise door stays null and the animator
        // call throws NullReferenceException.
        Entity door = null;
        foreach (var item in DataManager.instant.currentUnitsData)
        {
            if (item.Value.type == 301)
            {
                door = (Entity)item.Key;
                break;
            }
        }
        door.MainModelAnimator.SetInteger("targetState", 2);
    }

    public void AttackModeRestart()
    {
        // Charges the restart cost: with at least one active guard in loadedGards, the consume
        // value of setting 13 at the highest guard level (at least 1) is taken from currentLife,
        // clamped at 0. Resting guards are not considered, and with no active guards nothing is
        // charged.
        int maxGardLevel = 1;
        foreach (UnitsData item in loadedGards)
        {
            if (item.level > maxGardLevel)
            {
                maxGardLevel = item.level;
            }
        }
        int costFood = 0;
        if (loadedGards.Count > 0)
        {
            costFood = System.Convert.ToInt32(Singleton<TSelfNumberSettingMgr>.Instance.GetItem(13, maxGardLevel).consume);
        }
        currentLife = Mathf.Max(0, currentLife - costFood);
    }


    #region MyRegion

    /// <summary>
    /// Routes one unit into the loaded fields by type: 101, 301 and 302 replace the single slots;
    /// 303 to 306 set their own field and also go into loadedBuilds; guard types 201 to 214 go to
    /// the waiting or active list by isRest, and any other isRest value to neither; items 401 to
    /// 407 go to loadedItem. Unlisted types are ignored.
    /// </summary>
    public void AddUnitToDataManager(UnitsData unit, bool isAdd = true)
    {
        switch (unit.type)
        {
            case 101:
                instant.loadedCat = unit;

                break;
            case 301:
                instant.loadedDoor = unit;

                break;
            case 302:
                instant.loadedBox = unit;

                break;
            case 303:
                instant.loadedTotem = unit;
                AddUnitValue(ref instant.loadedBuilds, unit, isAdd);
                break;
            case 304:
                instant.loadedGoldCreater = unit;
                AddUnitValue(ref instant.loadedBuilds, unit, isAdd);
                break;
            case 305:
                instant.loadedHomeStoneCreater = unit;
                AddUnitValue(ref instant.loadedBuilds, unit, isAdd);
                break;
            case 306:
                instant.loadedHomeStoneSaver = unit;
                AddUnitValue(ref instant.loadedBuilds, unit, isAdd);
                break;
            case 201:
            case 202:
            case 203:
            case 204:
            case 205:
            case 206:
            case 207:
            case 208:
            case 209:
            case 210:
            case 211:
            case 212:
            case 213:
            case 214:
                // homeGardNum rises for every guard passed in, even when isAdd is false and the
                // unit replaces an existing entry.
                instant.homeGardNum++;
                if(unit.isRest == 1)
                {
                    AddUnitValue(ref instant.loadedWaitGards, unit, isAdd);
                }
                else if (unit.isRest == 0)
                {
                    AddUnitValue(ref instant.loadedGards, unit, isAdd);
                }
                break;
            case 401://// 药箱
            case 402://// 道具-加农炮
            case 403://// 道具-时钟
            case 404://// 道具-加血钥匙
            case 405://// 道具-猫薄荷
            case 406://// 道具-照妖镜
            case 407://// 香肠
                AddUnitValue(ref instant.loadedItem, unit, isAdd);
                break;
        }
    }

    /// <summary>
    /// isAdd true appends. Otherwise the first entry on the same (x, y) is overwritten, or the unit
    /// is appended when none exists, so updating (4, 6) twice leaves a single entry there.
    /// </summary>
    public void AddUnitValue(ref List<UnitsData> list, UnitsData unit, bool isAdd)
    {
        if (isAdd)
        {
            list.Add(unit);
        }
        else
        {
            int index = list.FindIndex(t => t.x == unit.x && t.y == unit.y);
            if (index < 0)
            {
                list.Add(unit);
            }
            else
            {
                list[index] = unit;
            }
        }
    }
    #endregion




    #region 模式切换管理
    /// <summary>
    /// Starts the asynchronous load of the target mode and its panel through LoadingView; admin map
    /// editing uses the view-based loader and the other cases the panel-based one. An unlisted type
    /// does nothing.
    /// </summary>
    public void TransformMode(TransformModeType type)
    {
        switch (type)
        {
            case TransformModeType.ToEditMode:
                StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(ModeType.editMode, UIPanelName.EditView));
                break;
            case TransformModeType.ToHomeMode:
                // Before returning home, the cultivate view origin and the edit-map return flag
                // are reset, and an existing CultivateEditMode is pointed back to Home, so these
                // are set before the load starts.
                Singleton<CultivateModel>.Instance.openFrom = CheckViewOpenFrom.other;
                NewMapEdittView.editmapreturn = false;
                if (CultivateEditMode.instant != null)
                {
                    CultivateEditMode.instant.fc = FromCultivate.Home;
                }
                StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(ModeType.homeMode, UIPanelName.NewHomeView, NewHomeView.Instance.PlayHomeName));
                break;
            case TransformModeType.ToNormalAttackMode:
                StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(ModeType.attackMode, UIPanelName.NewAttackView));
                break;
            case TransformModeType.ToReplayMode:
                StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(ModeType.replayMode, UIPanelName.NewReplayView));
                break;
            case TransformModeType.ToAdmiEditMode:
                StartCoroutine(LoadingView.instance.AsynLoadModeAndView(ModeType.admiEditMapMode, ViewType.AdminEditMapView));
                break;
            case TransformModeType.ToCultivateEditMode:
                StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(ModeType.cultivateEditMode, UIPanelName.CultivateEditView,false));
                break;
            case TransformModeType.ToWatchResulut:
                StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(ModeType.solutionMode, UIPanelName.NewSolutonView));
                break;
            case TransformModeType.ToCheckMode:
                StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(ModeType.checkMode, UIPanelName.NewCheckView));
                break;
            case TransformModeType.ToMapEditMode:
                StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(ModeType.MapEditMode, UIPanelName.ChangeMap));
                break;
        }
    }

    public void GuideTransformMode(ModeType type, string uiPanelName, System.Action cb = null)
    {
        // Panel-based load of any mode with an optional callback, as used by TransformMode.
        StartCoroutine(LoadingView.instance.AsynLoadModeAndNewView(type, uiPanelName, cb));
    }

    public void GuideTransformMode(ModeType type, ViewType viewType, System.Action cb = null)
    {
        // View-based load of any mode with an optional callback.
        StartCoroutine(LoadingView.instance.AsynLoadModeAndView(type, viewType, cb));
    }

    public void InitBattleCatInfo()
    {
        // Moves the cat onto the door's square before a battle; if either unit is null it logs an
        // error and leaves the cat unchanged.
        if (instant.loadedDoor == null || instant.loadedCat == null)
        {
            Debug.LogError("门不存在");
            return;
        }
        instant.loadedCat.x = instant.loadedDoor.x;
        instant.loadedCat.y = instant.loadedDoor.y;
    }
    #endregion
    #region 公共延时函数
    public void DelayFuncHandle(float time, System.Action callback)
    {
        // Runs callback after time seconds of scaled game time, via a coroutine on this component;
        // if the GameObject is deactivated or destroyed first, the callback does not run.
        DelayFuncHandle(DelayFuncHandleEvent, time, callback);
    }
    public void DelayFuncHandle(System.Func<float, System.Action, IEnumerator> func, float num, System.Action act)
    {
        // Starts the coroutine produced by func with the given arguments on this component.
        StartCoroutine(func(num, act));
    }

    public void DelayFuncHandle(System.Func<int, IEnumerator> func, int num)
    {
        StartCoroutine(func(num));
    }
    private IEnumerator DelayFuncHandleEvent(float time, System.Action callback)
    {
        yield return new WaitForSeconds(time);
        callback();
    }
    #endregion

    #region 封装下载动态资源IEnumerator
    public void UpdateRes(System.Func<string, UpdateResultBytes, IEnumerator> func, string url, UpdateResultBytes data)
    {
        // Starts the download coroutine produced by func on this component, passing url and the
        // result holder.
        StartCoroutine(func(url, data));
    }
    #endregion



    #region 下载联机头像
    /// <summary>
    /// 下载联机头像
    /// </summary>
    /// <param name="url">头像链接地址</param>
    /// <param name="callback">回调函数，返回Texture对象</param>
    /// 有游客的WXData.head存的是头像名字
    public void DownLoadHead(string url, System.Action<Texture> callback)
    {
        Debug.Log("头像URL = " + url);
        // A non-empty url shorter than 10 characters is treated as a local head name and loaded
        // from Resources as RobotHead/AiHead plus that name; longer or empty values go to the
        // download coroutine. A null url throws NullReferenceException at url.Length.
        if (url.Length < 10 && url.Length > 0)
        {
            callback(Resources.Load<Texture>("RobotHead/AiHead" + url));
            return;
        }
        StartCoroutine(BeginDownHead(url, callback));
    }

    private IEnumerator BeginDownHead(string url, System.Action<Texture> callback)
    {

        // An empty url reports null to the callback; only this path checks callback for null, so
        // the download path needs a non-null callback.
        if (string.IsNullOrEmpty(url))
        {
            if (callback != null)
            {
                callback.Invoke(null);
            }
            yield break;
        }
        WWW www = new WWW(url);
        yield return www;
        if (www.isDone)
        {
            callback(www.texture);
        }
    }

    #endregion




}
