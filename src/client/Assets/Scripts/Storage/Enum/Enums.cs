//战斗状态: AttackMode、CheckMode与ReplayMode共用
global using AttackModeState = ReplayModeState;
global using CheckModeState = ReplayModeState;
using System;

public enum ModeType
{
    None,
    attackMode,
    editMode,
    checkMode,
    homeMode,
    solutionMode,
    replayMode,
    guideAttackMode,
    guideReplayMode,
    guideEditMode,
    admiEditMapMode,
    cultivateEditMode,
    MapEditMode,
}


//实体类型
public enum EntityType
{
    None,
    Point,
    Line,
    RestPoint,
    CanEditPoint,
    CanEditLine,
    DangerPoint,
    LockPoint,

    /// <summary>
    /// Explicit starting values split entity kinds into bands of one hundred, and each following
    /// member counts up by one from them. Cats are 101–102, GardA through GardN are 201–214, Door
    /// through StoneSaver are 301–306, and ItemA through ItemG are 401–407.
    /// </summary>
    CatA = 101,
    CatB = 102,

    GardA = 201,
    GardB,
    GardC,
    GardD,
    GardE,
    GardF,
    GardG,
    GardH,
    GardI,
    GardJ,
    GardK,
    GardL,
    GardM,
    GardN,

    Door = 301,
    Box,
    Totem,
    GoldCreater,
    StoneCreater,
    StoneSaver,


    ItemA = 401,
    ItemB,
    ItemC,
    ItemD,
    ItemE,
    ItemF,
    ItemG,

    /// <summary>
    /// Each art-scene row restarts at an explicit base. ArtScene01–05 are 601–605, ArtScene11–15
    /// are 611–615, ArtScene31–34 are 631–634, and ArtScene41 and ArtScene51 each stand alone at
    /// 641 and 651.
    /// </summary>
    ArtScene01 = 601,
    ArtScene02,
    ArtScene03,
    ArtScene04,
    ArtScene05,
    ArtScene11 = 611,
    ArtScene12,
    ArtScene13,
    ArtScene14,
    ArtScene15,
    ArtScene21 = 621,
    ArtScene22,
    ArtScene23,
    ArtScene24,
    ArtScene25,
    ArtScene31 = 631,
    ArtScene32,
    ArtScene33,
    ArtScene34,
    ArtScene41 = 641,
    ArtScene51 = 651,

    /// <summary>
    /// This row starts at 1601, so ArtScene1001 through ArtScene1005 hold 1601 through 1605. The
    /// digits in these names do not equal their values.
    /// </summary>
    ArtScene1001 = 1601,
    ArtScene1002,
    ArtScene1003,
    ArtScene1004,
    ArtScene1005,
}

//实体事件类型
public enum EntityEvent
{
    Create,
    EnterWater,
    Die,
    DieToTellEntityManager,
    Destroy,
    DieByAttack,
    OnDrag,
    OnDragMove,
    EnterDisappear,
    MoneyStartFlicker,
}

//资源类型
public enum ResProducerType
{
    /// <summary>
    /// GoldCreater is 1 here but 304 in EntityType, so casting a value between the two enums does
    /// not keep the meaning. No member is 0, so default(ResProducerType) has no name.
    /// </summary>
    GoldCreater = 1,
    StoneCreater,
}

//规则编辑界面中卡牌表现类型
public enum GuardType
{
    None,
    BasisGuard,
    AdvanceGuard,
}

//发现类型
public enum UncoverEntity
{
    //卡牌建筑
    GoldCreater,
    /// <summary>
    /// Values here are implicit from 0 and follow a different order from EntityType. GoldCreater is
    /// 0, GardA is 5, BuffWater is 19 and BoomWeapon is 32. Inserting a member shifts every value
    /// after it.
    /// </summary>
    StoneCreater,
    Door,
    Box,
    Totem,
    GardA,
    GardB,
    GardC,
    GardD,
    GardE,
    GardF,
    GardG,
    GardH,
    GardI,
    GardJ,
    GardK,
    GardL,
    GardM,
    GardN,

    //地图其他炮台
    BuffWater,
    BuildTurret,
    BirdHouse,
    SandPit,
    DirtyWater,
    QuickSandPit,
    IceTower,
    BuringTower,

    //道具
    PowerUpWeapon,
    FreezeTime,
    Umbrella,
    PowerUpWaterGun,
    ReduceWaterLose,
    BoomWeapon,
}

//导航事件
public enum NotificationEvent
{
    None = 0,
    Game_Account_Update,
    /// <summary>
    /// End is fixed at 100, so new events placed after Game_Account_Update take 2, 3 and so on and
    /// stay below End until 99.
    /// </summary>
    End = 100,
}

//导航类型
public enum NotificationType
{
    None = 0,

    Sounds,
    BattleView,
    Battle,
    Entity,
    UserModel,
    
    SelectMapView,

    GuideEvent,

    MapTask,

    MapLogic,
    InputController,

    Card,

    TitleViewEvent,

    DevelopMapView,

    ExchangeFishView,

    UpPetView,

    FriendView,

    LobbyTeQuanView,

    BlueDiamondsView,

    YellowDiamondsView,

    RankView,

    /// <summary>
    /// End is implicit at 21, one more than RankView. Adding a member before it moves End up by
    /// one.
    /// </summary>
    End,
}
//语言类型
public enum LanguageType
{
    none,
    china,
    english,
    zhtw,
    japan,
    /// <summary>
    /// NONE is an alias sharing 0 with none. Both names parse to the same value, but ToString on 0
    /// returns only one of the two names.
    /// </summary>
    NONE = none,
}

public enum LocalLoadType
{
    texture,
    audio,
    text,
    assetbundle,
}

//操作类型
public enum PlayerOrder
{
    up,
    right,
    down,
    left,
    click,
    heal,
    died,
    WAITING,
    /// <summary>
    /// beAttack is pinned to 8, which only matches its implicit position while WAITING stays at 7.
    /// Inserting a member above it would make two names share 8.
    /// </summary>
    beAttack = 8,
    PULL,
    PUSH,
}

public enum TimeType                    //类型
{
    None,
    WorldCup,
    WorldGetGold,
    WorldLostGold,
    UnionCup,
}

public enum SeniorityType
{
    None,
    Cup,
    GetGold,
    LostGold,
}

public enum RedPointType
{
    Log,
    Shop,
    Task,
    AchieveTask,
    Email,
    Active,
    Recharge,
    Friend,
    UnionCheck,
    UnionBox,
    PveBox,
    LevelUp,

    /// <summary>
    /// After LevelUp (11), each later point type sits on its own multiple of 1000, from Lottery at
    /// 1000 up to MonthVip at 7000.
    /// </summary>
    Lottery = 1000,

    FishShop = 2000,

    DayRecharge = 3000,

    SevenDay = 4000,

    EveryDay = 5000,

    Share = 6000,

    MonthVip = 7000,


}

//先新手引导的设置
public enum GuideViewType
{
    BlankView,
    GuideAttackView,
    HomeView,
    EditView,
    CheckView,
    AttackingView,
    
    ShopView,
}

//新手引导状态
public enum GuideEditModeState
{
    none,
    load,
    edit,
}

public enum GuideReplayModeState
{
    /// <summary>
    /// GuideAttackModeState below has the same members in the same order, so the two share values
    /// one for one.
    /// </summary>
    none,
    load,
    waitDecision,
    waitOrder,
    catGo,
    fastItem,
    gardAttack,
    gardGo,
    slowItem,
    failReload,
    success,
}

public enum GuideAttackModeState
{
    none,
    load,
    waitDecision,
    waitOrder,
    catGo,
    fastItem,
    gardAttack,
    gardGo,
    slowItem,
    failReload,
    success,
}

//自由模式状态
public enum ReplayModeState
{
    /// <summary>
    /// Through the global aliases at the top of the file, AttackModeState and CheckModeState both
    /// name this type, so any change here changes all three. It has gardSkill at 6 where the guide
    /// state enums have gardAttack, so gardAttack is 7 here but 6 there, and the same value means
    /// different steps across them.
    /// </summary>
    none,
    load,
    waitDecision,
    waitOrder,
    catGo,
    fastItem,
    gardSkill,
    gardAttack,
    gardGo,
    slowItem,
    failReload,
    success,
    lose,
}

//正常战斗状态
public enum SolutionModeState
{
    /// <summary>
    /// This is the same list as ReplayModeState without lose, so the two agree value for value from
    /// none (0) through success (11).
    /// </summary>
    none,
    load,
    waitDecision,
    waitOrder,
    catGo,
    fastItem,
    gardSkill,
    gardAttack,
    gardGo,
    slowItem,
    failReload,
    success,
}

//规制编辑状态
public enum HomeModeState
{
    none,
    load,
    manage,
}

//徽章类型
public enum ResType
{
    Map,
    Build,
    other,
}

public enum ShareType
{
    WXShare = 1,
    FBShare,
}

//物理判定类型
public enum CollisionTag
{
    Entity = 1,
}

public enum ReturnType
{
    Check,
    MapOrLevUp,
    Edit,
}
public enum NumsettingType
{
    /// <summary>
    /// Explicit values run from 3 to 20 and then jump to 22. No member has 1, 2 or 21.
    /// </summary>
    DoorCostAndLevel = 3,
    BoxCapacityAndLevel = 4,
    GoldCreatorCapacityAndLevel = 5,
    GoldCreatorSpeedAndLevel = 6,
    StoneCreatorCapacityAndLevel = 7,
    StoneCreatorSpeedAndLevel = 8,
    StoneSavaerCapacityAndLevel = 9,
    CreateGuardCostTimeAndNums = 10,
    CreateGuardCostGoldAndNums = 11,
    GuardCostAndLevel = 12,
    GuardAttackAndLevel = 13,
    CatHpAndLevel = 14,
    MapCostAndLevel = 15,
    MapLevelUpReward = 16,
    TotemCapacityAndLevel = 17,
    TotemLimitAndLevel = 18,
    HealCostAndDoorLevel = 19,

    MapLevelNeedCup = 20,

    ProtectedGoldAndLevel = 22,
}

public enum MaterialType
{
    CatA1 = 100,
    /// <summary>
    /// The CatA pairs differ by 900 (100→1000, 103→1003), while the CatB pair differs by 1
    /// (200→201). No single offset turns a base value into its _Add value.
    /// </summary>
    CatA1_Add = 1000,

   CatA2 = 101,
    CatA2_Add = 1001,

   CatA3 = 102,
    CatA3_Add = 1002,

   CatA4 = 103,
    CatA4_Add = 1003,

   CatB1 = 200,
    CatB1_Add = 201,

}

public enum RichIconType
{
    Cup = 1,
    Hp = 2,
}

//兑换鱼界面事件
public enum ExchangeFishViewEvent
{
    BuySuccess,
    SellSucess,
}

public enum SelectMapViewEvent
{
    ClickMapNode,
}

//新手引导事件
public enum GuideEvent
{
    ClickMask,
    ClickBtnEvent,
    EntityDie,
    EntityHungry,
    EntityStave,
    EntityProduce,
    EnterBattle,
    EntityStaveToDie,
    EntityHittedToDie,
    CoinChanged,
    MonsterAppearWarning,
    CardCdTimeOut,
    SlideScreen,
    ClickScreen,
    EntityEnterMap,

    /// <summary>
    /// Guide events fall into three numbered bands: ClickMask to EntityEnterMap are 0–14, OpenView
    /// to BattleTimerTrigger are 30–35, and BattleResultView_BtnsShowOutFinish to
    /// LotteryPetResponse are 80–87. New members go at the end of a band to avoid running into the
    /// next.
    /// </summary>
    OpenView = 30,
    ClickViewBtn,
    EntityEnterWanderState,
    BattleUIView_Mask,
    MoneyFirstTimeFlicker,
    BattleTimerTrigger,

    BattleResultView_BtnsShowOutFinish = 80,
    DispatchPetToDevelopMap,
    OpenDevelopChest,
    UpPetLevelResponse,
    BuyFishSuccess,
    DevelopViewRightTagHideFinish,
    MoneyReachCollector,
    LotteryPetResponse,
}

public enum PressAny
{
    None = 0,
    Boom = 1,
    Switch = 2,
}

public enum InputControllerEvent
{
    TouchDown,
    TouchUp,

    KeyDown,
}

public enum ShopType
{
    none = 0,
    libao = 1,
    baozan = 2,
    ziyuan = 3,
    jingling = 4,
    pifu = 5,
    shouwei = 6,
    special=7,
    hudun=8,
}
public enum PackageType
{
    First = 1,
    Angel = 2,
    Vision = 3,
}
public enum PaymentType
{
    None = 0,

    weixin = 1,

    zhifubao = 2,

    ios = 3,

    google = 4,

    /// <summary>
    /// none is an alias sharing 0 with None, so both spellings give the same stored value.
    /// </summary>
    none = None,
}
public enum ShieldType
{
    TwoHours = 1,

    OneDay = 2,

    TwoDay = 3,

    OneWeek = 4,
}
public enum ReLoginType
{
    None = 0,
    PCLogin = 1,
    QQLogin = 2,
    WxLogin = 3,
    UUID = 4,
    MPhone = 5,
    FaceBook = 6,
}
public enum ResourceOpen
{
    Normal = 0,
    SystemGold,
    Stone,
    /// <summary>
    /// GrowGold jumps to 11 after Stone (2), so values 3–10 have no name here.
    /// </summary>
    GrowGold = 11,
}
//编辑方式
public enum EnterEditTpye
{
    None = 0,
    Home,
    Check,

}
public enum FromCultivate
{
    Home = 0,
    Check,
}
//地图编辑器状态
public enum MapEditModeState
{
    none,
    load,
    edit,
}
public enum NewMapEditMode
{
    None = 0,
    Map,
    LevelUp,
}
public enum AdmiEditMapModeState
{
    none,
    load,
    edit,
    testWave,
}
public enum MapLogicEvent
{
    Win,
}
public enum MapTaskEvent
{
    TaskComplete,     
    TaskUnComplete,   
    TaskUpdateProgressInt, 
    TaskUpdateProgressFloat,
}
//活动奖励领取或购买统计
public enum RewardFrom
{
    Get=0,
    Buy,
    Recharge,
    Convert,
    RewardList,
    Show,
}
//购买月卡来源
public enum PayType
{
    SDK=1,
    IOS,
}
//中奖提示
public enum AprizeTipsType
{
    None = 0,
    //月度积分排名
    MonthPointRank = 1,
    //日充值
    Day = 2,
    //月卡
    Month = 3,
    //年卡
    Year = 4,
    /// <summary>
    /// Count (5) and End (6) follow the four tip kinds 1–4, so Count is one more than the last real
    /// kind.
    /// </summary>
    Count = 5,
    End = 6,
}

public enum RankListType
{
    None,
    World,
    Union,
}
public enum GoodsType
{
    None,

    GROWUPGOLD = 1 ,
    SYSTEMGOLD = 2,
    DIAMOND = 3 ,
    STONE = 4 ,
    CUP = 5 ,
    SKIN = 6 ,
    PURPLESPIRIT = 7 ,
    VISIONSPRIT = 8 ,
    YELLOWSPIRIT = 9 ,  
    SHIELD = 10 ,
    BLUESPIRIT = 11 ,
    DOUBLECAD = 12 ,
    SMALLFISH = 13 ,
    BIGFISH = 14 ,
    GUARD = 15 ,
    LOTTERY = 16 ,

    /// <summary>
    /// GOLD shares 1 with GROWUPGOLD and KYARA shares 10 with SHIELD. Each alias is the same value,
    /// not a new goods kind.
    /// </summary>
    GOLD = GROWUPGOLD,
    KYARA = SHIELD,
}

//地图成就任务（ta配置）
public enum AchiTaskType
{
    /// <summary>
    /// Values start at 9 and then run 11–29 with no 10. GuardNet (14) sits between GuardNet3 and
    /// GuardNet5 in the numbering.
    /// </summary>
    Normal=9,//猫   龙出完
    GuardNet1=11,//用单次抽签抽马
    GuardNet2=12,//用gg马
    GuardNet3=13,//用抽签点金
    GuardNet=14,//抽签点金 总抽奖
    GuardNet5=15,//掀翻皇冠
    GuardNet6=16,//玩抽签池累积90累
    Lottery=17,//连续10此抽到小v
    Collector=18,//单关卡损失金币小于2500参加大奖赛第二关
    GuardNet7=19,//第一关用金头雪豹
    GuardNet8=20,//第3关用黑骑
    GuardNet9=21,//小龙碰金头雪豹，三次
    GuardNet10=22,//小龙吞噬幸运水滴
    GuardNet11=23,//变小龙
    GuardNet12=24,//最终部破11
    GuardNet13=25,//最终部破20
    GuardNet14=26,//金头雪豹一次吃掉两只小龙
    GuardNet15=27,//三狗绊住小龙，跳跳碰小龙
    GuardNet16=28,//用两只跳跳对战小怪
    GuardNet17=29,//跳跳拉王八
}

//物品来源
public enum SkinGetType
{
    IsHave=1,
    Diamond,
    GiftGet,
    ActiveGet,
    Lottery,
}
public enum LadderPageType
{
    None= 0,
    Ladder,
    Competition,
}
public enum SearchType
{
    NormalSearch = 1,
    BackAttack = 2,
    DirectMatch = 3,
}
public enum ResultMode
{
    None=0,
    Search,
    ManualMatch,
    /// <summary>
    /// PlayerResultView and ResultView are aliases holding 2 and 1, the same values as ManualMatch
    /// and Search.
    /// </summary>
    PlayerResultView = ManualMatch,
    ResultView = Search,
}

public enum LastRankType
{
    /// <summary>
    /// Values 1–4 line up with TimeType's WorldCup, WorldGetGold, WorldLostGold and UnionCup, so
    /// the two convert numerically.
    /// </summary>
    WorldCup = 1,
    WorldGetGold,
    WorldLostGold,
    union,
}

//抽卡信物类型
public enum TGetType
{
    Buy,
    Recharge,
}

public enum LotteryType
{
    Once = 1,
    Ten,
}

public enum RechargeType
{
    Treasure = 1,    //寻宝鸭
    Gifts = 2,       //限时礼包
    DayRecharge = 3, //日充
    MonthCard = 4,   //月卡
    YearCard = 5,    //年卡
}

//精灵购买状态
public enum GuardBuyType
{
    UnBuy,//未购买
    Raffle,//抽签
    Diamond,//钻石
    Gold,//金币
}
public enum LackResType
{
    Gold=1,
    Stone,
    Diamond,
    BJCard,
    /// <summary>
    /// GrowGold is an alias of Gold at 1.
    /// </summary>
    GrowGold = Gold,
}

//按钮盒子公用的协议
public enum PopupType
{
    ChangeCDR = 1,
    PersonalInfo,
    Attack,

    QuitUnion,
    KickedUnion,
    AppointVice,
    RemovalOffice,
    UnionInfo,
    RemoveFriend,
    CheckMessage,
}

//邮件状态
public enum MailStatus
{
    NotRead,
    HasRead,
    HasReceive,
}

//邮件类型
public enum MailType
{
    Normal = 1,
    Accessory,
}

public enum MailRightItemShowType
{
    Normal,
    None,
    NoSelect,
}


//盟战状态
public enum UnionState
{
    None,
    Prepare,
    Start,
    Settle,
}

public enum FriendViewEvent
{
    AddFriend,
    GiveEnergy,
    ReceiveEnergy,
    AcceptFriendApply,
    RefuseFriendApply,
    ShowBlueVipTips,
    ShowYellowVipTips,
}

public enum RankViewEvent
{
    ShowBlueVipTips,
    ShowYellowVipTips,
}

public enum LobbyTeQuanViewEvent
{
    ClickGetBtn,
}

public enum AttackType1
{
    PVP,
    PVE,
}

//搜索方式(同SearchType)
public enum AttackType
{
    /// <summary>
    /// Match, BackAttack and DirectMatch hold 1–3 just as the three SearchType members do, and
    /// Archives follows at 4.
    /// </summary>
    Match = 1,
    BackAttack = 2,
    DirectMatch = 3,
    Archives,
}

public enum AccountType
{
    None,
    GrowGold,
    SystemGold,
    Diamond,
    Stone,
    Cup,
    Shield,
    GoldCard,
    Worker,
    DamagePerStep,
}

public enum EditType
{
    Edit,
    LevelUp,
    TestChangeMap,
}

public enum CheckViewOpenFrom
{
    other,
    Cultivate,
}

//活动页(=活动ID)
public enum ActivePageType
{
    None,
    LotteryPage,
    FishShopPage,
    RechargePage,
    SevenDayPage,
    EveryDayPage,
    SharePage,
    VipPage,
}

public enum ActivityType
{
    DAYRECHARGE = 3,
    SEVENDAYACTIVITY = 4,
    DayLogin = 5,
    MonthVip = 7,
}

public enum ActiveType
{
    EveryDay,
    SevenDay,
    Share,
}

public enum RewardState
{
    ReadyReceived = 1,
    HaveReceived,
}

//beans下标
public enum CardVipType
{
    /// <summary>
    /// Month is 0 and Year is 1, one below VipCardStates' MonthVipState (1) and YearVipState (2).
    /// </summary>
    Month,
    Year,
}

// 0=非Vip， 1=vip, 2=已领取; vipType 1 月卡 2 年卡
public enum VipCardStates
{
    IsNotVipState,
    CanGetRewardState,
    /// <summary>
    /// MonthVipState reuses 1 from CanGetRewardState, so a stored 1 cannot tell the two apart, and
    /// ToString on 1 gives only one of the names.
    /// </summary>
    MonthVipState = 1,
    YearVipState = 2,
}

public enum RedPointState
{
    Read = 2,
}

public enum CheckState
{
    Succeed,
    Failed,
}

public enum DefaultUnitType
{
    BoxAndDoor,
    Trap,
    Build,
}

public enum ChatType
{
    None,
    World,
    Guid,
    Private,
}

public enum CollectResType
{
    GrowGold = 1,
    GrowStone,
}

public enum EventPriority
{
    Priority0,
    Priority1,
}

//同GoodsType
public enum ItemType
{
    /// <summary>
    /// These values equal GoodsType SKIN (6), GUARD (15) and LOTTERY (16).
    /// </summary>
    SkinItem = 6,
    ElementItem = 15,
    LuckyItem = 16,
}

public enum BuildType
{
    None,
    Develop,
    Douyu,
    World,
    PreRelease,
}

public enum PropType
{
    /// <summary>
    /// GrowUpGold, SystemGold, Stone, BlueElfUnit and DoubleCard use the same numbers as the
    /// matching GoodsType members. The members after WorkerBuffThirty (20) count up to 26.
    /// </summary>
    GrowUpGold = 1,
    SystemGold = 2,
    Stone = 4,
    BlueElfUnit = 11,
    DoubleCard = 12,
    WorkerBuffThirty = 20,
    RollBytsStone,
    RollBytsDiamond,
    RollBytsBoth,
    NewWorkerUnit,
    NewAdvanceWorkerUnit,
    AdvanceWhiteElfUnit,
}

public enum ElementType
{
    Create = 1,
    Upgrade = 2,
    Guard = 8,
}

public enum OPERATE_TYPE
{
    Gold = 1,
    Diamond = 2,
}

public enum EReconnectType
{
    ReconnectWithLoginUI,
}

public enum SkinLvType
{
    LV1 = 1,
}

//CultivateChooseView的按钮
public enum CultivateType
{
    HandBook,
    LevelUp,
    Cancel,
    Skin,
    Warehouse,
    Change,
}

public enum ESelfNumberSettingType
{
    TaskPageOneBoxItem = 1,
}

public enum YxC2C_ProtoName
{
    E_SOLDIER_Type_MainBody = 101,
}

public enum AniFSMType
{
    Happy_03 = 3,
}

public enum EffectType
{
    /// <summary>
    /// Every effect gets an implicit value in declaration order across all these lines, starting
    /// with Die_Cat at 0. Adding or moving a name renumbers everything after it.
    /// </summary>
    Die_Cat, Die_Cat2, Die_Cat3, Attack1, Gold_01, Gold_02, Gold_03, Gem_01, Gem_02, Gem_03, Fire_GarD, Bullet,
    Die_GardA, Die_GardA2, Die_GardA3, Die_GardB, Die_GardB2, Die_GardB3, Die_GardC, Die_GardC2, Die_GardC3,
    Die_GardD, Die_GardD2, Die_GardD3, Die_GardE, Die_GardE2, Die_GardE3, Die_GardF, Die_GardF2, Die_GardF3,
    Die_GardG, Die_GardG2, Die_GardG3, Die_GardH, Die_GardH2, Die_GardH3, Die_GardI, Die_GardI2, Die_GardI3,
    OpenBox, Upgrade, FireUp, FireDown, Explode, IceAttack, SmallExplode, BlinkDown, BlinkUp, LeavesFall, TriggerBomb,
    ToInvisible, StarExpolde, SelectEffect, LongClickEffect, CatOutDoorEffect, ChangeSkin, PurpleStartEffect,
    YellowStartEffect, FireOut, ThreeFire,
}
