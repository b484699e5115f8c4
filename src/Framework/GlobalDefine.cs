/*
 * Holds the game's shared settings: version and download strings, per-user save-file paths,
 * movement and timing tuning, shop durations, asset path and resource-name strings, volume keys,
 * sound names and separator characters. Most members are compile-time constants. The two save
 * paths and the two per-diamond rates are properties instead, recomputed on every read from
 * DataManager, ElementModel and the GameConst.Diamond config lookup. Their values therefore follow
 * whatever user and config data are loaded at the moment they are read.
 */
using System;
using UnityEngine;

public class GlobalDefine {
    public const string Version = "1.0.7"; // 整包版本号
    public const string downloadURL = "https://fir.im/CatThief";
    /// <summary>
    /// The path is rebuilt on each read from the current DataManager.instant.id, so each user id
    /// gets its own file under the persistent data folder.
    /// </summary>
    public static string kLocalDataFilePath { get { return Application.persistentDataPath + "/" + DataManager.instant.id + "_localData.json"; } }
    /// <summary>
    /// Same per-user scheme as the local data file, but with a different suffix so the two files
    /// for one id never collide.
    /// </summary>
    public static string kLevelUpLocalDataFilePath { get { return Application.persistentDataPath + "/" + DataManager.instant.id + "_levelUpLocalData.json"; } }

    public const int GET_PCODE_CD = 60;            // 客户端每n秒获取手机验证码
    public const int HEART_BEAT_CD = 10;           // 客户端每n秒发送一次心跳包
    public const float UnitsMoveSpeed = 20;         // Units移动速度（1单位长度/秒）
    public const float UnitsTurnSpeed = 1800;       // Units旋转速度（度/秒）
    public const float UnitsHeight = 0.01f;          // Units离格子的高度（米）
    /// <summary>
    /// Sits the same distance below the grid plane that UnitsHeight sits above it.
    /// </summary>
    public const float ArtSceneHeight = -0.01f;
    public const float UnitsArea = 0.6666f;       // Units占用格子的面积（m^2）
    public const float UnitsMoveTime = 0.05f;            // 单位格子时间
    public const float BulletMoveSpeed = 30f;       // 炸弹的飞行速度（1单位长度/秒）
    /// <summary>
    /// The four floor heights rise with the model class: 0, 4, 7, 10.
    /// </summary>
    public const float Model1LevelFloor = 0;        // 一类骨骼的楼层高度
    public const float Model2LevelFloor = 4;        // 二类骨骼的楼层高度
    public const float Model3LevelFloor = 7;        // 三类骨骼的楼层高度
    public const float Model4LevelFloor = 10;        // 四类骨骼的楼层高度

    public const int kGoldGetInterval = 60;        // 自动生成金币的间隔（单位：秒）
    public const int kNormalFrameRate = 60;        // 正常帧率
    public const float LongClickTime = 1f;          // 长按时间
    public const int kLevelCups = 300;

    public static Color kGuidePathColorFrom = new Color(0f, 0.627451f, 1f);
    public static Color kGuidePathColorTo = new Color(0f, 0.3529412f, 1f);
    public static Color frozenColor = new Color(0.11372549f, 0.36078432f, 0.5647059f);
    public const double kSalePercent = 0.8; // 完美折扣

    /// <summary>
    /// Both shield arrays hold four entries.
    /// </summary>
    public static readonly int[] ShopShieldKeepTimeArray = { 7200, 86400, 172800, 604800 };  //Type=7护盾道具使用时长；
    public static readonly int[] ShopShieldCDTimeArray = { 82800, 432000, 864000, 3024000 }; //Type=7护盾商品CD时长；

    public const int kSkipTimePerDiamond = 300; // 每钻石可以加速时间，单位秒

    /// <summary>
    /// Takes the config value from row diamondGold (46), multiplies it by ElementModel.GoldSpeed
    /// and divides by 60, turning the per-minute speed into per-second. Example: a config value of
    /// 300 and GoldSpeed 120 give 300 × 120 / 60 = 600. The math stays in float, so nothing is
    /// truncated. A non-integer config value makes GetDiamondByType throw.
    /// </summary>
    public static float KGetGoldPerDiamond {
        get {
            int speed = Singleton<ElementModel>.Instance.GoldSpeed;
            float tGoldSpeed = GameConst.Diamond.GetDiamondByType(GameConst.Diamond.diamondGold);
            float finalGoldSpeed = tGoldSpeed * speed * 1f / 60; //speed个/分钟 速度 speed/60;
            return finalGoldSpeed;
        }
    }

    /// <summary>
    /// Same formula as the gold rate, but with StoneSpeed and config row diamondSight (45).
    /// Example: a config value of 10 and StoneSpeed 30 give 10 × 30 / 60 = 5.
    /// </summary>
    public static float KGetStonePerDiamond {
        get {
            int speed = Singleton<ElementModel>.Instance.StoneSpeed;
            float tStoneSpeed = GameConst.Diamond.GetDiamondByType(GameConst.Diamond.diamondSight);
            float finalStoneSpeed = tStoneSpeed * speed * 1f / 60; //speed/60个/分钟 速度
            return finalStoneSpeed;
        }
    }

    public const int kMaxLevel = 24;    //为部分25级修改
    public const int kLevelUpAddDiamond = 10;  // 升级时增加钻石数
    public const int kAttackExtraGoldMultiple = 100;              // 掉落金币倍数

    public const float kRefreshCheckFixed = 10f;   // 刷新检查固定时间 10秒
    //登陆相关const
    public const string kGuestPassWord = "GuestPassWord";
    public const string kGuestId = "kGuestId";
    public const string kPhoneNum = "kPhoneNum";
    public const string kGoodNew = "GoodNew";
    //游客数据相关的
    public const double kAidKit = 0.3; //把剩余HP的30%作为急救包;
    //分身昵称相关
    public const int kGardCountLevelOffset = 3;      //护盾守卫从0开始, +1个等级显示是回家;
    //本地存储
    //标识是否新手User
    public const string newUserIntName = "newUser";
    public const string inGuideGetGoldName = "inGuideGetGold";
    public const string inGuideGetStoneName = "inGuideGetStone";

    // 以下为文件路径常量定义
    public const string kConfigJsonDirPath = "Config";
    /// <summary>
    /// Ends with a slash so clip names can be appended directly, e.g. "Sounds/" + "move".
    /// </summary>
    public const string kSoundRootPath = "Sounds/";
    public const string kSystemMessagePath = "Prefabs/UI/SystemMessage";
    /// <summary>
    /// Ends with a slash. The guide path constants further down repeat this literal instead of
    /// referencing this constant.
    /// </summary>
    public const string kGuidePrefabPath = "Prefabs/UI/GuideComments/";
    public const string kGuideDialogPath = "GuideDialogs/";


    // 以下为新UI任务目标中的引导界面资源名变量
    public const string kGuideSkip = "Guide_Skip";
    public const string kGuideDisableBtn = "Guide_DisableBtn";
    public const string kGuideArrowName = "Guide_Arrow";
    public const string kGuideDragArrowName = "Guide_DragArrow";
    public const string kGuideTopTipName = "Guide_TopTip";
    public const string kGuideCenterTipName = "Guide_CenterTip";
    public const string kGuideGuiderTipName = "Guide_GuiderTip";
    public const string kGuide_MsgBoxName = "Guide_MsgBox";

    // 以下为新UI任务目标中的引导界面路径变量
    public const string kGuideSkipPath = "Prefabs/UI/GuideComments/" + kGuideSkip;
    public const string kGuideDisableBtnPath = "Prefabs/UI/GuideComments/" + kGuideDisableBtn;
    public const string kGuideArrowPath = "Prefabs/UI/GuideComments/" + kGuideArrowName;
    public const string kGuideDragArrowPath = "Prefabs/UI/GuideComments/" + kGuideDragArrowName;
    public const string kGuideTopTipPath = "Prefabs/UI/GuideComments/" + kGuideTopTipName;
    public const string kGuideCenterTipPath = "Prefabs/UI/GuideComments/" + kGuideCenterTipName;
    public const string kGuideGuiderTipPath = "Prefabs/UI/GuideComments/" + kGuideGuiderTipName;
    public const string kGuide_MsgBoxPath = "Prefabs/UI/GuideComments/" + kGuide_MsgBoxName;


    // 以下为音量信息关键词
    public const string kMusicVolumePrefKey = "MusicVolume";
    public const string kSoundVolumePrefKey = "SoundVolume";
    public const string kMusicMutePrefKey = "MusicMute";    // 音乐专属开关
    public const string kSoundMutePrefKey = "SoundMute";   // 音效专属开关


    // /以下为音频关键词

    // 背景音乐
    public const string kMusic_bg_music1 = "scene music01";
    public const string kMusic_bg_music2 = "scene music02";
    public const string winstar_music0 = "失败";
    public const string winstar_music1 = "winstar_1_star";
    public const string winstar_music2 = "winstar_2_star";
    public const string winstar_music3 = "winstar_3_star";


    /// <summary>
    /// kSound_CatMove and kSound_GardMove name the same clip, "move", just as the three attack keys
    /// all share "attack". Pointing one constant at a new clip leaves the others on the old one.
    /// </summary>
    public const string kSound_CatMove = "move";
    public const string kSound_GardMove = "move";

    // 攻击音效
    public const string kSound_CatAttack1 = "attack";
    public const string kSound_CatAttack2 = "attack";
    public const string kSound_CatAttack3 = "attack";

    public const string kSound_Win = "胜利";
    public const string kSound_Fail = "catDie";
    public const string kSound_GiveUp = "fail";

    public const string kSound_GetStone = "collectStone";
    public const string kSound_GetGold = "collectGold";
    public const string kSound_Pickup = "clickUnits";
    public const string kSound_StartUpgrade = "upradeUnits";
    public const string kSound_TreeShack = "tree";
    public const string kSound_OpenBox = "openBox";
    public const string kSound_FinishUpgrade = "finishUnits";
    public const string kSound_Unlock = "Unlock";
    public const string kSound_editPick = "editPick";
    public const string kSound_editPlace = "editPlace";
    public const string kSound_boom = "boom";
    public const string kSound_TPing = "TPing";
    public const string kSound_GotAid = "GotAid";
    public const string kSound_fire = "fire";
    public const string kSound_iceAttack = "iceAttack";
    public const string kSound_getReward = "getReward";
    public const string kSound_clickFail = "clickFail";
    public const string kSound_speedUnits = "speedUnits";
    public const string kSound_catOutDoor = "catOutDoor";
    public const string kSound_clock = "clock";
    public const string kSound_invisible = "invisible";
    public const string kSound_openTp = "openTp";
    public const string kSound_change = "change";
    public const string kSound_winFire = "winFire";
    public const string kSound_titleSounds = "titleSounds";
    public const string kSound_fireOut = "fireOut";
    public const string kSound_lottery = "lottery";
    public const string kSound_lotteryGet = "lottery_get";
    //通用声音
    public const string kSound_BtnClick = "clickBtn";

    //new sound
    public const string kSound_Standard_pop_up_swoosh = "standard_pop_up_swoosh";
    public const string kSound_Standard_pop_up_swoosh_out = "standard_pop_up_swoosh_out";
    public const string kSound_Loadingscreen_in = "loadingscreen_in";
    public const string kSound_Loadingscreen_out = "loadingscreen_out";
    // ////////////////////////////////
    // 其它常量
    // ////////////////////////////////

    public const string kEffect_DieResPath = "Prefabs/Effect/";

    // 引导动画
    // 引导箭头动画时长
    public const float kGuiderTweenDuration = 0.2f;
    // 引导箭头动画距离
    public const float kGuideArrowTweenDis = 50f;
    // 拖动箭头动画距离
    public const float kGuideDragArrowTweenDistance = 50f;

    /// <summary>
    /// kSlashChar holds the pipe '|', the same separator the GameConst list parsers split on,
    /// though they use their own literal. kCommaChar is a plain comma.
    /// </summary>
    public const char kSlashChar = '|';
    public const char kCommaChar = ',';
}
