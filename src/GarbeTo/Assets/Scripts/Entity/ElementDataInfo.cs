/*
 * Combines a building's static table row (Table) with the latest server message (_srvMsg) and
 * turns them into level, upgrade, cost and production figures. Create looks up the row by msg.code
 * and returns null if none exists, then UpdateMsg caches ProduceSpeed and Capacity for the
 * building's type and level. Because those two values are cached, UpdateMsg must run again
 * whenever a new message arrives. Time-based results read the current server time and the user's
 * gold (yellow) and crystal (violet) boost windows, so they change as time passes.
 */
using UnityEngine;

public class ElementDataInfo : UnitInfo
{
    //建筑静态数据	
    public TElement Table;
    //服务器传来的数据	
    ElementInfo _srvMsg;
    /// <summary>
    /// 服务器分配的唯一ID
    /// </summary>
    public long OnlyId
    {
        get { return _srvMsg.id; }
    }
    /// <summary>
    /// 使用皮肤
    /// </summary>
    public int UseSkin
    {
        get { return _srvMsg.useSkin; }
    }
    /// <summary>
    /// 当前建筑等级
    /// </summary>
    public int Level
    {
        get { return _srvMsg.lv; }
    }

    /// <summary>
    /// 当前建筑最大可升到的等级(不考虑小屋)
    /// </summary>
    public int MaxLevel
    {
        // Totems stop at 23 and every other type at 24.
        get { return (type == UnitType.Totem ? 23 : 24); }
    }

    /// <summary>
    /// 检验建筑是否可升级
    /// </summary>
    public bool CanUpgrade
    {
        get
        {
            //图腾类建筑不得超过城堡等级
            if (type == UnitType.Totem)
            {
                // A totem needs room under both its own cap and DoorLevel: level 5 with DoorLevel
                // 5 gives false. Other types check only LevelLimit, not MaxLevel.
                return (Level < MaxLevel && Level < Singleton<ElementModel>.Instance.DoorLevel);
            }
            else
            {
                //普通类建筑不超过最大建筑限制值
                return (Level < Singleton<ElementModel>.Instance.LevelLimit);
            }
        }
    }
    /// <summary>
    /// 是否已经是最大等级
    /// </summary>
    public bool IsMaxLevel
    {
        get
        {
            return Level >= MaxLevel ? true : false;
        }
    }

    /// <summary>
    /// 最后一次采集时间
    /// </summary>
    public long LastCollectTime
    {
        get { return _srvMsg.collectStartTime; }
    }

    /// <summary>
    /// 升级开始时间
    /// </summary>
    public long LastUpgradeTime
    {
        get { return _srvMsg.upgradesTime; }
    }

    /// <summary>
    /// 升级结束时间
    /// </summary>
    public long FixedUpgradeTime
    {
        get { return _srvMsg.upgrades; }
    }

    /// <summary>
    /// 升级剩余时间
    /// </summary>
    public long UpgradeLeftTime
    {
        // Times here are in milliseconds. The value goes negative once the end time has passed.
        get { return FixedUpgradeTime - TimeUtility.LastSrvTimeNow(); }
    }

    /// <summary>
    /// 升级剩余时间文本
    /// </summary>
    public string UpgradeLeftTimeText
    {
        get
        { return TimeUtility.TimeToDHMS(UpgradeLeftTime, false); }
    }

    /// <summary>
    /// 元素定义和服务器的交互数据
    /// </summary>
    public ElementInfo DataMsg
    {
        get { return _srvMsg; }
    }

    public UnitType type
    {
        get { return (UnitType)Table.elementType; }
    }

    public string Name
    {
        get { return Table.elementName; }
    }

    public bool IsUpgrade
    {
        // Only a positive upgrade end time counts as upgrading.
        get { return _srvMsg.upgrades > 0; }
    }

    /// <summary>
    /// 领主剑、 宝藏背包显示可视光环
    /// </summary>
    public bool IsVision
    {
        // Code 99 always shows the aura, whatever isVision holds.
        get { return _srvMsg.isVision == 1 || _srvMsg.code == 99; }
    }

    /// <summary>
    /// 是否加速状态
    /// </summary>
    public bool IsSpeedUp
    {
        get
        {
            // Only gold and crystal producers have a boost window, and the window includes both
            // its start and end. Every other type returns false.
            long start = 0;
            long end = 0;
            long now = TimeUtility.LastSrvTimeNow();

            if (type == UnitType.GoldCreator)
            {
                start = Singleton<UserModel>.Instance.UserInfo.yellowStartTime;
                end = Singleton<UserModel>.Instance.UserInfo.yellowEndTime;
            }
            else if (type == UnitType.StoneCreator)
            {
                start = Singleton<UserModel>.Instance.UserInfo.violetStartTime;
                end = Singleton<UserModel>.Instance.UserInfo.violetEndTime;
            }
            else
                return false;
            return !(now < start || now > end);
        }
    }
    /// <summary>
    /// 使用的皮肤
    /// </summary>
    public int useSkin
    {
        get { return _srvMsg.useSkin; }
    }

    /// <summary>
    /// 生产速度(1小时)
    /// </summary>
    public int ProduceSpeed { get; private set; }
    /// <summary>
    /// 元素容量
    /// </summary>
    public int Capacity { get; private set; }
    /// <summary>
    /// 拥有的方向
    /// </summary>
    public int Derection { get; private set; }
    /// <summary>
    /// 加速完成所需水晶
    /// </summary>
    public int FinishUpgradeCostDiamond
    {
        get
        {
            // The config value is the number of minutes bought by one diamond. The remaining
            // milliseconds become minutes and are rounded up, so a partial block costs a full
            // diamond. For example, 100 minutes left at 30 minutes each gives 3.33, which becomes
            // 4.
            TCommonConstantHoriz item = Singleton<TCommonConstantHorizManager>.Instance.GetItem(GameConst.Diamond.diamondTime, true);
            int onMinutes = int.Parse(item.value);
            int cost = (int)Mathf.CeilToInt(UpgradeLeftTime * 1f / 1000 / 60 / onMinutes);
            return cost;
        }
    }
    /// <summary>
    /// 这里的X Y 没有什么用
    /// </summary>
    /// <returns>The create.</returns>
    /// <param name="x">The x coordinate.</param>
    /// <param name="y">The y coordinate.</param>
    public static ElementDataInfo Create(int x, int y, int direction, ElementInfo msg)
    {
        // x, y and direction are not read. This overload works like the one below but does not log
        // a missing code.
        TElement tItem = Singleton<TElementManager>.Instance.GetItem(msg.code, true);
        if (tItem == null)
        {
            return null;
        }

        ElementDataInfo unitInfoData = new ElementDataInfo();
        unitInfoData._srvMsg = msg;
        unitInfoData.Table = tItem;
        // Table must be set before this call, because type, and so the switch in UpdateMsg, reads
        // Table.
        unitInfoData.UpdateMsg(msg);
        return unitInfoData;
    }

    public static ElementDataInfo Create(ElementInfo msg)
    {
        TElement tItem = Singleton<TElementManager>.Instance.GetItem(msg.code, true);
        if (tItem == null)
        {
            Debug.LogError("找不到元素Id = " + msg.code);
            return null;
        }

        ElementDataInfo unitInfoData = new ElementDataInfo();
        unitInfoData._srvMsg = msg;
        unitInfoData.Table = tItem;
        unitInfoData.UpdateMsg(msg);
        return unitInfoData;
    }

    /// <summary>
    /// 根据经过的时间计算生产的资源数
    /// </summary>
    /// <param name="time">Time.</param>
    public long GetProduceRes(long time)
    {
        // This is the hourly speed applied to the elapsed milliseconds, multiplied before dividing
        // to keep precision. At 600 per hour over 30 minutes (1,800,000 ms), c =
        // 600*1,800,000/3,600,000 = 300.
        long c = (long)ProduceSpeed * (time - _srvMsg.collectStartTime) / 1000 / 60 / 60;
        long d = 0;
        long e = 0;
        long f = 0;

        if (type == UnitType.GoldCreator)
        {
            e = Singleton<UserModel>.Instance.UserInfo.yellowStartTime;
            f = Singleton<UserModel>.Instance.UserInfo.yellowEndTime;
        }
        else if (type == UnitType.StoneCreator)
        {
            e = Singleton<UserModel>.Instance.UserInfo.violetStartTime;
            f = Singleton<UserModel>.Instance.UserInfo.violetEndTime;
        }
        // d is the overlap, in ms, between the boost window [e,f] and the span from
        // collectStartTime to time. The branches cover these cases: a window that ends inside the
        // span, one wholly inside it, one starting inside and running past it, and one covering
        // all of it. For other types e and f stay 0, and d stays 0.
        if (e < _srvMsg.collectStartTime && f > _srvMsg.collectStartTime && f < time)
        {
            //产生加速的时候
            d = f - _srvMsg.collectStartTime;
        }
        else if (e > _srvMsg.collectStartTime && f < time)
        {
            //加速过程发生
            d = f - e;
        }
        else if (e > _srvMsg.collectStartTime && f > time && e < time)
        {
            //加速过程发生
            d = time - e;
        }
        else if (e <= _srvMsg.collectStartTime && f >= time)
        {
            //加速过程发生
            d = time - _srvMsg.collectStartTime;
        }
        // The guard skips division when no time has elapsed.
        if (time - _srvMsg.collectStartTime != 0)
        {
            // This doubles production for the boosted share of the span. With c = 300 and 15 of 30
            // minutes boosted, c gains 300*0.5 = 150, giving 450.
            c += c * d / (time - _srvMsg.collectStartTime);
        }
        // Resources already held are added first, and then the total is capped at Capacity.
        c += _srvMsg.tmpResource;
        c = (c >= Capacity ? Capacity : c);

        return c;
    }

    /// <summary>
    /// 当前可采集的资源数
    /// </summary>
    public int ResNum
    {
        get
        {
            return (int)GetProduceRes(TimeUtility.LastSrvTimeNow());
        }
    }
    /// <summary>
    /// 获取收集资源到满资源剩余时间，单位(秒)
    /// </summary>
    /// <returns></returns>
    public int GetLeftTimeByLeftNum(int actionType)
    {
        // The remaining boost time is positive only while the matching boost end is still in the
        // future.
        bool isHaveElf = (getElfTime(actionType) > 0);
        if (!isHaveElf)
        {
            //剩余容量
            int leftNum = Capacity - ResNum;
            // Remaining capacity is divided by the hourly rate to give seconds. For example, 300
            // left at 600 per hour gives 1800 s.
            return Mathf.CeilToInt(leftNum * 3600 / ProduceSpeed);

        }

        return getLeftTimeHaveElf(actionType);
    }

    int getLeftTimeHaveElf(int actionType)
    {
        //actionType == 304 金元素
        bool isYelLef = (actionType == 304);
        //具体到时间
        int elfTime = getElfTime(actionType);
        if (elfTime == 0)
        {
            return elfTime;
        }
        // The boost remainder is converted from ms to seconds.
        elfTime /= 1000;
        //秒
        int secondTime = Mathf.CeilToInt((Capacity - ResNum) * 3600 / (ProduceSpeed * 2));
        if (secondTime <= elfTime)
        {
            return secondTime;
        }
        //正常生产速度剩余收集量
        int leftNum = (Capacity - ResNum) - ProduceSpeed * 2 * elfTime / 3600;
        int resutl = leftNum * 3600 / ProduceSpeed + elfTime;
        return resutl;
    }
    /// <returns>The time.</returns>
    /// <param name="actionType">304为金元素；305为水晶元素</param>
    int getElfTime(int actionType)
    {
        // This returns the ms left until the matching boost ends, which is negative once it has
        // ended. Any other action code gives 0.
        if (actionType == 304)
        {
            return (int)(Singleton<UserModel>.Instance.UserInfo.yellowEndTime - TimeUtility.LastSrvTimeNow());
        }
        if (actionType == 305)
        {
            return (int)(Singleton<UserModel>.Instance.UserInfo.violetEndTime - TimeUtility.LastSrvTimeNow());
        }
        return 0;
    }
    /// <summary>
    /// 更新数据信息
    /// </summary>
    /// <param name="msg">Message.</param>
    public void UpdateMsg(ElementInfo msg)
    {
        // The message is stored first because Level reads it, and the settings lookups are keyed
        // by Level.
        _srvMsg = msg;
        //根据不同建筑类型，设置不同的生产属性
        switch (type)
        {
            case UnitType.GoldCreator:
                {
                    ProduceSpeed = CityInterface.GetNumberSettingValue(NumsettingType.GoldCreatorSpeedAndLevel, Level);
                    Capacity = CityInterface.GetNumberSettingValue(NumsettingType.GoldCreatorCapacityAndLevel, Level);
                    break;
                }
            case UnitType.StoneCreator:
                {
                    ProduceSpeed = CityInterface.GetNumberSettingValue(NumsettingType.StoneCreatorSpeedAndLevel, Level);
                    Capacity = CityInterface.GetNumberSettingValue(NumsettingType.StoneCreatorCapacityAndLevel, Level);
                    break;
                }
            case UnitType.Box:
                {
                    ProduceSpeed = 0;
                    // Storage types have a capacity but produce nothing. Types not listed get zero
                    // for both values.
                    Capacity = CityInterface.GetNumberSettingValue(NumsettingType.BoxCapacityAndLevel, Level);
                    break;
                }
            case UnitType.StoneSaver:
                {
                    ProduceSpeed = 0;
                    Capacity = CityInterface.GetNumberSettingValue(NumsettingType.StoneSavaerCapacityAndLevel, Level);
                    break;
                }
            default:
                {
                    ProduceSpeed = 0;
                    Capacity = 0;
                    break;
                }
        }
    }
    /// <summary>
    /// 获取升级所需的金币
    /// </summary>
    /// <returns>The upgrade cost gold.</returns>
    public int GetUpgradeCostGold()
    {
        // Level + 1 is the target level. Level 0 means the building is not yet built, so the
        // table's build price applies. A negative level gives 0.
        if (Level > 0)
        {
            return Singleton<TSelfElementMgr>.Instance.GetUpgradeGoldCost(Table.ID, Level + 1);
        }
        else if (Level == 0)//建造消耗金币
        {
            return Table.price;
        }
        return 0;
    }
    /// <summary>
    /// 获取升级所耗的时间
    /// </summary>
    /// <returns>The upgrade cost time.</returns>
    public int GetUpgradeCostTime()
    {
        // This follows the same pattern as the gold cost: the next level's time when built, the
        // creation time at level 0, and otherwise 0.
        if (Level > 0)//升级时间
        {
            return Singleton<TSelfElementMgr>.Instance.GetUpgradeTimeCost(Table.ID, Level + 1);

        }
        else if (Level == 0)//建造时间
        {
            return Table.creationTime;
        }
        return 0;
    }
}
