/// <summary>
/// 本地存档
/// </summary>
public class LocalData
{
    public int id;
    public string uname;
    public string phoneNum;
    public int token;
    public int time;
    public int ulevel;
    public int umapId;
    /// <summary>
    /// Units are kept as three plain strings, plus separate strings for edit and level-up units.
    /// </summary>
    public string units;
    public string units2;
    public string units3;
    public string editUnits;
    public string levelUpUnits;
    /// <summary>
    /// Gold and stone are stored as double, while diamond and cup are int.
    /// </summary>
    public double gold;
    public double stone;
    public int diamond;
    public int cup;
    public int guideState;
    public int levelUpMapId;
    public int levelUpMapLevel;
    public int editMapLevel;
    public int enabledEditNum;
    public int LocalEnabledEditNum;
    public int upgradeTime;
    public int upgradeNeedTime;
    public int clientUpgradeTime;
    public int lastGetGoldTime;
    public int lastGetStoneTime;
    public int active;
    public string haveOpenBox;
    public string refreshTaskData;
    public int haveTaskAward;
    public int taskFinish;
}

/// <summary>
/// Ladder entry with id, name and cup count; this id is a long, unlike LocalData's int id.
/// </summary>
public class LadderLocalData
{
    public long id;
    public string uname;
    public int cup;
}

/// <summary>
/// Replay save with map id, star level, unit string, attacker name, and the defender's gold loss
/// and cup change.
/// </summary>
public class ReplayLocalData
{
    public int replayMapId;
    public int replayStarLevel;
    public string replayUnits;
    public string attackName;
    public int defendLostGold;
    public int defendChangeCup;
}

/// <summary>
/// Holds only an int finish value.
/// </summary>
public class AttackSaveLocalData
{
    public int finish;
}
