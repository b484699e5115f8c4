/*
 * Holds the client-side shapes for login data and the result codes that come with it.
 * LoginCenterJsonData groups a user id and a platform account id with a list of GameServerConfig
 * entries and a list of LoginServerHistory records, and each record pairs a server id with a
 * level. Both structs are [Serializable] value types with only public fields. EmErrorNotice gives
 * every result an explicit integer: LOGIN_SUCC is 0, LOGIN_Fix is -1, and the rest come in blocks
 * whose names share a prefix and whose values share a base, such as 1101–1104 or 2400–2411.
 * Because each number is set by hand, the number identifies a code, not its place in the
 * declaration.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Unity's serializer can read and write this [Serializable] struct through its public fields,
/// matched by exact field name, so renaming a field stops data keyed by the old name from binding.
/// As a value type, copying it duplicates the two List references but not the lists, so adding to a
/// copy's list also changes the original's list.
/// </summary>
[Serializable]
public struct LoginCenterJsonData
{
    /// <summary>
    /// Both ids are strings and are null in a default value.
    /// </summary>
    public string userId;
    public string platformAccountId;
    /// <summary>
    /// Nothing here creates the lists. In a default value both are null, so whoever fills the
    /// struct must assign them before they are iterated.
    /// </summary>
    public List<GameServerConfig> gameServerConfigList;
    /// <summary>
    /// Each entry pairs one server id with one level, and nothing here stops two entries from
    /// sharing a server id.
    /// </summary>
    public List<LoginServerHistory> loginHistoryList;
}

/// <summary>
/// Both fields are ints that default to 0.
/// </summary>
[Serializable]
public struct LoginServerHistory
{
    public int serverId;
    public int level;
}

//登陆错误码
public enum EmErrorNotice
{
    //重复登陆
    LOGIN_Fix = -1,	
    //登陆成功
    LOGIN_SUCC = 0,	
	//用户密码错误
	LOGIN_PASSWORD_ERROR = 11,	
	//用户名不可为空串
	LOGIN_USERNAME_CANNOT_NULL = 1203,	
	//密码不可为空串
	LOGIN_PASSWORD_CANNOT_NULL = 1204,	
	//渠道使用了申请的gameCode
	LOGIN_GAMECODE_CANNOT_NULL = 1205,	
	//Md5不可为空串
	LOGIN_SAFEMD5_CANNOT_NULL = 1206,	
	//Md5错误
	LOGIN_SAFEMD5_ERROE = 1207,	
/////////////////////////快速登陆错误码/////////////////////////////////
	//deviceUniqueIdCannotNull
	QUICKER_DEVICEUNIQUEID_CANNOT_NULL = 1101,	
	//渠道使用了申请的gameCode
	QUICKER_GAMECODE_CANNOT_NULL = 1102,	
	//Md5不可为空串
	QUICKER_SAFEMD5_CANNOT_NULL = 1103,	
	//Md5错误
	QUICKER_SAFEMD5_ERROE = 1104,	
/////////////////////////注册错误码/////////////////////////////////
	//用户名有错
	REGISTER_USENAME_USED = 16,	
	//注册失败
	REGISTER_FAILED = 1002,	
	//用户名不可为空串
	REGISTER_USERNAME_CANNOT_NULL = 1003,	
	//密码不可为空串
	REGISTER_PASSWORD_CANNOT_NULL = 1004,	
	//确认密码不可为空串
	REGISTER_CONFIRMPASSWORD_CANNOT_NULL = 1005,	
	//渠道使用了申请的gameCode
	REGISTER_GAMECODE_CANNOT_NULL = 1006,	
	//Md5不可为空串
	REGISTER_SAFEMD5_CANNOT_NULL = 1007,	
	//用户名过短
	REGISTER_USERNAME_TOO_SHORT = 1008,	
	//用户名过长
	REGISTER_USERNAME_TOO_LONG = 1009,	
	//密码过短
	REGISTER_PASSWORD_TOO_SHORT = 1010,	
	//密码过长
	REGISTER_PASSWORD_TOO_LONG = 1011,	
	//两次输入的密码不一致
	REGISTER_CONFIRMPASSWORD_DIFFERENT = 1012,	
	//Md5错误
	REGISTER_SAFEMD5_ERROE = 1013,	
	//绑定手机不是11位或者不是纯数字
	REGISTER_BINDPHONE_NONUMBER = 1014,	
////////////////////////找回密码错误码/////////////////////////////////
	//找回密码发送成功
	FINDPASSWORD_SUCC = 2400,	
	//用户名不可为空串
	FINDPASSWORD_USERNAME_CANNOT_NULL = 2401,	
	//绑定的手机号码不可为空串
	FINDPASSWORD_BINDPHONE_CANNOT_NULL = 2402,	
	//绑定手机不是11位或者不是纯数字
	FINDPASSWORD_BINDPHONE_NONUMBER = 2403,	
	//验证码不可为空串
	FINDPASSWORD_IDENTIFYCODE_CANNOT_NULL = 2404,	
	//渠道使用了申请的gameCode
	FINDPASSWORD_GAMECODE_CANNOT_NULL = 2405,	
	//Md5不可为空串
	FINDPASSWORD_SAFEMD5_CANNOT_NULL = 2406,	
	//Md5错误
	FINDPASSWORD_SAFEMD5_ERROE = 2407,	
	//用户名不存在
	FINDPASSWORD_USER_ISNULL = 2408,	
	//短信验证码不正确
	FINDPASSWORD_IDENTIFYCODE_ERROR = 2409,	
	//发送新密码失败
	FINDPASSWORD_FAILED = 2410,	
	//绑定手机号与账号不一致
	FINDPASSWORD_HASBIND_OTHERPHONE = 2411,	
	///////////////////////获取找回密码手机验证码错误码/////////////////////////////////
	//成功
	FINDPASSWORDFETCHIDENTIFYCODE_SUCC = 2300,	
	//用户名不可以为空
	FINDPASSWORDFETCHIDENTIFYCODE_USERNAME_CANNOT_NULL = 2301,	
	//绑定的手机号码不可为空串
	FINDPASSWORDFETCHIDENTIFYCODE_BINDPHONE_CANNOT_NULL = 2302,	
	//绑定手机不是11位或者不是纯数字
	FINDPASSWORDFETCHIDENTIFYCODE_BINDPHONE_NONUMBER = 2303,	
	//渠道使用了申请的gameCode
	FINDPASSWORDFETCHIDENTIFYCODE_GAMECODE_CANNOT_NULL = 2304,	
	//Md5不可为空串
	FINDPASSWORDFETCHIDENTIFYCODE_SAFEMD5_CANNOT_NULL = 2305,	
	//Md5错误
	FINDPASSWORDFETCHIDENTIFYCODE_SAFEMD5_ERROE = 2306,	
	//不存在此用户
	FINDPASSWORDFETCHIDENTIFYCODE_USER_ISNULL = 2307,	
	//用户名与绑定的手机号不一致
	FINDPASSWORDFETCHIDENTIFYCODE_HASBIND_OTHERPHONE = 2308,	
////////////////////////手机注册账号错误码/////////////////////////////////
	//成功
	PHONEREGISTERED_SUCC = 2200,	
	//绑定的手机号码不可为空串
	PHONEREGISTERED_BINDPHONE_CANNOT_NULL = 2201,	
	//绑定手机不是11位或者不是纯数字
	PHONEREGISTERED_BINDPHONE_NONUMBER = 2202,	
	//验证码不可为空串
	PHONEREGISTERED_IDENTIFYCODE_CANNOT_NULL = 2203,	
	//渠道使用了申请的gameCode
	PHONEREGISTERED_GAMECODE_CANNOT_NULL = 2204,	
	//Md5不可为空串
	PHONEREGISTERED_SAFEMD5_CANNOT_NULL = 2205,	
	//Md5错误
	PHONEREGISTERED_SAFEMD5_ERROE = 2206,	
	//手机号码已经被绑定
	PHONEREGISTERED_BINDPHONE_USE = 2207,	
	//短信验证码不正确
	PHONEREGISTERED_IDENTIFYCODE_ERROR = 2208,	
	//保存失败
	PHONEREGISTERED_FAILED = 2209,	
	///////////////////////获取注册手机验证码错误码/////////////////////////////////
	//成功
	REGISTERFETCHIDENTIFYCODE_SUCC = 2100,	
	//绑定的手机号码不可为空串
	REGISTERFETCHIDENTIFYCODE_BINDPHONE_CANNOT_NULL = 2101,	
	//绑定手机不是11位或者不是纯数字
	REGISTERFETCHIDENTIFYCODE_BINDPHONE_NONUMBER = 2102,	
	//渠道使用了申请的gameCode
	REGISTERFETCHIDENTIFYCODE_GAMECODE_CANNOT_NULL = 2103,	
	//Md5不可为空串
	REGISTERFETCHIDENTIFYCODE_SAFEMD5_CANNOT_NULL = 2104,	
	//Md5错误
	REGISTERFETCHIDENTIFYCODE_SAFEMD5_ERROE = 2105,	
	//手机号码已经被绑定
	REGISTERFETCHIDENTIFYCODE_BINDPHONE_USE = 2106,	
///////////////////////修改密码错误码/////////////////////////////////
	//成功
	NEWPHONEREGISTERED_SUCC = 2600,	
	//绑定的手机号码不可为空串
	NEWPHONEREGISTERED_BINDPHONE_CANNOT_NULL = 2601,	
	//绑定手机不是11位或者不是纯数字
	NEWPHONEREGISTERED_BINDPHONE_NONUMBER = 2602,	
	//密码不可为空串
	NEWPHONEREGISTERED_PASSWORD_CANNOT_NULL = 2603,	
	//验证码不可为空串
	NEWPHONEREGISTERED_IDENTIFYCODE_CANNOT_NULL = 2604,	
	//渠道使用了申请的gameCode
	NEWPHONEREGISTERED_GAMECODE_CANNOT_NULL = 2605,	
	//Md5不可为空串
	NEWPHONEREGISTERED_SAFEMD5_CANNOT_NULL = 2606,	
	//Md5错误
	NEWPHONEREGISTERED_SAFEMD5_ERROE = 2607,	
	//手机号码与账号未绑定
	NEWPHONEREGISTERED_BINDPHONE_USE = 2608,	
	//短信验证码不正确
	NEWPHONEREGISTERED_IDENTIFYCODE_ERROR = 2609,	
	//更新失败
	NEWPHONEREGISTERED_FAILED = 2610,	
	//--云通信(系统异常,请稍后重试)
	YTX_UNKOWN_ERROR = 2000,	
	//号码(格式不正确)
	YTX_statusCode_112300 = 2001,	
	//类型(格式不正确)
	YTX_statusCode_112301 = 2002,	
	//模版ID(格式不正确)
	YTX_statusCode_112302 = 2003,	
	//参数(格式不正确)
	YTX_statusCode_112303 = 2004,	
	//文本或语音验证码相关参数(格式不正确)
	YTX_statusCode_112304 = 2005,	
	//REST用户名(连接参数)
	YTX_statusCode_112305 = 2006,	
	//REST密码(连接参数)
	YTX_statusCode_112306 = 2007,	
	//子帐号(连接参数)
	YTX_statusCode_112307 = 2008,	
	//子帐号令牌(连接参数)
	YTX_statusCode_112308 = 2009,	
	//参数模文本中参数个数不对
	YTX_statusCode_112309 = 2010,	
	//秒字符串刷新转换错误
	YTX_statusCode_112310 = 2011,	
	//TEXT字符转UTF-8编码错误
	YTX_statusCode_112311 = 2012,	
//////////////////////////UC登陆错误码/////////////////////////////////
	//成功
	LOGINUC_SUCC = 5000,	
	//登陆失败
	LOGINUC_FAIL = 5001,	
	//sdkToken不可为空串,
	LOGINUC_SDKTOKEN_CANNOT_NULL = 5002,	
	//渠道使用了申请的gameCode
	LOGINUC_GAMECODE_CANNOT_NULL = 5003,	
	//Md5不可为空串
	LOGINUC_SAFEMD5_CANNOT_NULL = 5004,	
	//Md5错误
	LOGINUC_SAFEMD5_ERROE = 5005,	
//////////////////////////MI登陆错误码/////////////////////////////////
	//成功
	LOGINMI_SUCC = 5100,	
	//登陆失败
	LOGINMI_FAIL = 5101,	
	//uin不可为空串,
	LOGINMI_SDKUIN_CANNOT_NULL = 5102,	
	//sdkToken不可为空串,
	LOGINMI_SDKTOKEN_CANNOT_NULL = 5103,	
	//渠道使用了申请的gameCode
	LOGINMI_GAMECODE_CANNOT_NULL = 5104,	
	//Md5不可为空串
	LOGINMI_SAFEMD5_CANNOT_NULL = 5105,	
	//Md5错误
	LOGINMI_SAFEMD5_ERROE = 5106,	
//////////////////////////华为登陆错误码/////////////////////////////////
	//成功
	LOGINHUAWEI_SUCC = 5200,	
	//登陆失败
	LOGINHUAWEI_FAIL = 5201,	
	//sdkToken不可为空串,
	LOGINHUAWEI_SDKTOKEN_CANNOT_NULL = 5202,	
	//渠道使用了申请的gameCode
	LOGINHUAWEI_GAMECODE_CANNOT_NULL = 5203,	
	//Md5不可为空串
	LOGINHUAWEI_SAFEMD5_CANNOT_NULL = 5204,	
	//Md5错误
	LOGINHUAWEI_SAFEMD5_ERROE = 5205,	
//////////////////////////360登陆错误码/////////////////////////////////
	//成功
	LOGIN360_SUCC = 5300,	
	//登陆失败
	LOGIN360_FAIL = 5301,	
	//sdkToken不可为空串,
	LOGIN360_SDKTOKEN_CANNOT_NULL = 5302,	
	//渠道使用了申请的gameCode
	LOGIN360_GAMECODE_CANNOT_NULL = 5303,	
	//Md5不可为空串
	LOGIN360_SAFEMD5_CANNOT_NULL = 5304,	
	//Md5错误
	LOGIN360_SAFEMD5_ERROE = 5305,	
//////////////////////////豌豆荚登陆错误码/////////////////////////////////
	//成功
	LOGINWDJ_SUCC = 5400,	
	//登陆失败
	LOGINWDJ_FAIL = 5401,	
	//uin不可为空串,
	LOGINWDJ_SDKUIN_CANNOT_NULL = 5402,	
	//sdkToken不可为空串,
	LOGINWDJ_SDKTOKEN_CANNOT_NULL = 5403,	
	//渠道使用了申请的gameCode
	LOGINWDJ_GAMECODE_CANNOT_NULL = 5404,	
	//Md5不可为空串
	LOGINWDJ_SAFEMD5_CANNOT_NULL = 5405,	
	//Md5错误
	LOGINWDJ_SAFEMD5_ERROE = 5406,	
//////////////////////////联想登陆错误码/////////////////////////////////
	//成功
	LOGINLENOVO_SUCC = 5500,	
	//登陆失败
	LOGINLENOVO_FAIL = 5501,	
	//sdkToken不可为空串,
	LOGINLENOVO_SDKTOKEN_CANNOT_NULL = 5502,	
	//渠道使用了申请的gameCode
	LOGINLENOVO_GAMECODE_CANNOT_NULL = 5503,	
	//Md5不可为空串
	LOGINLENOVO_SAFEMD5_CANNOT_NULL = 5504,	
	//Md5错误
	LOGINLENOVO_SAFEMD5_ERROE = 5505,	
//////////////////////////百度登陆错误码/////////////////////////////////
	//成功
	LOGINBAIDU_SUCC = 5600,	
	//登陆失败
	LOGINBAIDU_FAIL = 5601,	
	//uin不可为空串,
	LOGINBAIDU_SDKUIN_CANNOT_NULL = 5602,	
	//sdkToken不可为空串,
	LOGINBAIDU_SDKTOKEN_CANNOT_NULL = 5603,	
	//渠道使用了申请的gameCode
	LOGINBAIDU_GAMECODE_CANNOT_NULL = 5604,	
	//Md5不可为空串
	LOGINBAIDU_SAFEMD5_CANNOT_NULL = 5605,	
	//Md5错误
	LOGINBAIDU_SAFEMD5_ERROE = 5606,	
//////////////////////////应用宝登陆错误码/////////////////////////////////
	//成功
	LOGINTENCENT_SUCC = 5700,	
	//登陆失败
	LOGINTENCENT_FAIL = 5701,	
	//uin不可为空串,
	LOGINTENCENT_SDKUIN_CANNOT_NULL = 5702,	
	//sdkToken不可为空串,
	LOGINTENCENT_SDKTOKEN_CANNOT_NULL = 5703,	
	//渠道使用了申请的gameCode
	LOGINTENCENT_GAMECODE_CANNOT_NULL = 5704,	
	//Md5不可为空串
	LOGINTENCENT_SAFEMD5_CANNOT_NULL = 5705,	
	//Md5错误
	LOGINTENCENT_SAFEMD5_ERROE = 5706,	

	/// <summary>
	/// This block runs 5710 to 5716, just above the 5700–5706 block. SUCC is at the base and FAIL
	/// at +1, then SDKUIN, SDKTOKEN, GAMECODE, the SAFEMD5 empty code and SAFEMD5_ERROE sit at +2
	/// to +6, so the Md5 error is 5710 + 6 = 5716.
	/// </summary>
	LOGINFACEBOOK_SUCC = 5710,	
	//登陆失败
	LOGINFACEBOOK_FAIL = 5711,	
	//uin不可为空串,
	LOGINFACEBOOK_SDKUIN_CANNOT_NULL = 5712,	
	//sdkToken不可为空串,
	LOGINFACEBOOK_SDKTOKEN_CANNOT_NULL = 5713,	
	//渠道使用了申请的gameCode
	LOGINFACEBOOK_GAMECODE_CANNOT_NULL = 5714,	
	//Md5不可为空串
	LOGINFACEBOOK_SAFEMD5_CANNOT_NULL = 5715,	
	//Md5错误
	LOGINFACEBOOK_SAFEMD5_ERROE = 5716,	
//////////////////////////微信渠道登陆错误码/////////////////////////////////
	//成功
	LOGINWECHAT_SUCC = 5800,	
	//登陆失败
	LOGINWECHAT_FAIL = 5801,	
	//uin不可为空串,
	LOGINWECHAT_SDKUIN_CANNOT_NULL = 5802,	
	//sdkToken不可为空串,
	LOGINWECHAT_SDKTOKEN_CANNOT_NULL = 5803,	
	//渠道使用了申请的gameCode
	LOGINWECHAT_GAMECODE_CANNOT_NULL = 5804,	
	//Md5不可为空串
	LOGINWECHAT_SAFEMD5_CANNOT_NULL = 5805,	
	//Md5错误
	LOGINWECHAT_SAFEMD5_ERROE = 5806,	
//////////////////////////QQ充值错误码/////////////////////////////////
	CHARGEQQ_SUCC = 6100,	
	/// <summary>
	/// PREV_SUCC takes 6101, so in this block FAIL is at base + 2 (6102) rather than + 1 as in the
	/// login blocks, and every later code sits one higher.
	/// </summary>
	CHARGEQQ_PREV_SUCC = 6101,	
	CHARGEQQ_FAIL = 6102,	
	/// <summary>
	/// From 6103 to 6113, each code is a CANNOT_NULL for a different named field, eleven in all.
	/// The SAFEMD5 one comes last, just before SAFEMD5_ERROE at 6114.
	/// </summary>
	CHARGEQQ_SDKUIN_CANNOT_NULL = 6103,	
	CHARGEQQ_SDKTOKEN_CANNOT_NULL = 6104,	
	CHARGEQQ_PAYTOKEN_CANNOT_NULL = 6105,	
	CHARGEQQ_PAYPF_CANNOT_NULL = 6106,	
	CHARGEQQ_PF_CANNOT_NULL = 6107,	
	CHARGEQQ_PFKEY_CANNOT_NULL = 6108,	
	CHARGEQQ_ORDERID_CANNOT_NULL = 6109,	
	CHARGEQQ_AMOUNT_CANNOT_NULL = 6110,	
	CHARGEQQ_SEQUENCE_CANNOT_NULL = 6111,	
	CHARGEQQ_GAMECODE_CANNOT_NULL = 6112,	
	CHARGEQQ_SAFEMD5_CANNOT_NULL = 6113,	
	/// <summary>
	/// As in most login blocks, the Md5 error directly follows the Md5 empty code, here 6113 then
	/// 6114. The block at 21013 instead lists SAFEMD5_ERROE, SAFEMD5_CANNOT_NULL, GAMECODE,
	/// SDKTOKEN and SDKUIN as 21015 to 21019, the reverse of the usual field order.
	/// </summary>
	CHARGEQQ_SAFEMD5_ERROE = 6114,	
	CHARGEQQ_CHARGEORDERBEAN_ISNULL = 6115,	
	/// <summary>
	/// Casting a received int that no member holds, such as 1234, still gives an EmErrorNotice
	/// value. Enum.IsDefined returns false for it, and ToString() yields "1234".
	/// </summary>
	CHARGEQQ_QUERYBALANCE_FAIL = 6116,	
//////////////////////////AppStore充值错误码/////////////////////////////////
	APPSTORECHARGE_SUCC = 6200,	
	/// <summary>
	/// This block runs 6200 to 6206 and has no GAMECODE or SAFEMD5 codes. FAIL comes right after
	/// SUCC, and CHARGEDATA_USED is last.
	/// </summary>
	APPSTORECHARGE_FAIL = 6201,	
	APPSTORECHARGE_ORDERID_CANNOT_NULL = 6202,	
	APPSTORECHARGE_CHARGEDATA_CANNOT_NULL = 6203,	
	APPSTORECHARGE_AMOUNT_CANNOT_NULL = 6204,	
	APPSTORECHARGE_CHARGEORDERBEAN_ISNULL = 6205,	
	APPSTORECHARGE_CHARGEDATA_USED = 6206,	

    /// <summary>
    /// Declared after the 6200 block, although its values are 5810 to 5815. With no SDKUIN code,
    /// GAMECODE is at base + 3 (5813), whereas blocks that have one put it at + 4, as 5804 does.
    /// </summary>
    LOGINVIVO_SUCC = 5810,  //成功
    LOGINVIVO_FAIL = 5811, //登陆失败
    LOGINVIVO_SDKTOKEN_CANNOT_NULL = 5812,  //sdkToken不可为空串,
    LOGINVIVO_GAMECODE_CANNOT_NULL = 5813,  //渠道使用了申请的gameCode
    LOGINVIVO_SAFEMD5_CANNOT_NULL = 5814,   //Md5不可为空串
    /// <summary>
    /// 5815 closes the login codes of this block; the two codes below continue with the next
    /// numbers instead of starting a new base.
    /// </summary>
    LOGINVIVO_SAFEMD5_ERROE = 5815, //Md5错误


    /// <summary>
    /// 5816 and 5817 extend the same run from 5810, so every value from 5810 to 5817 is taken here.
    /// </summary>
    PUSHVIVO_SUCC = 5816,  //推送信息成功退出成功
    /// <summary>
    /// No member of this enum holds 5818 to 5899. The next declared block jumps to 6500, and the
    /// 5900 block appears further down, after the 7400 block.
    /// </summary>
    PUSHVIVO_FAIL = 5817,  //推送信息失败退出失败

//////////////////////////聚合渠道登录错误码/////////////////////////////////
	//成功
	JUHEANDROIDSIGNATURE_SUCC = 6500,	
	//失败
	JUHEANDROIDSIGNATURE_FAIL = 6501,	
	//signatureContext不可为空串
	JUHEANDROIDSIGNATURE_SIGNATURECONTEXT_CANNOT_NULL = 6502,	
	//渠道使用了申请的gameCode
	JUHEANDROIDSIGNATURE_GAMECODE_CANNOT_NULL = 6503,	
	//Md5不可为空串
	JUHEANDROIDSIGNATURE_SAFEMD5_CANNOT_NULL = 6504,	
	//Md5错误
	JUHEANDROIDSIGNATURE_SAFEMD5_ERROE = 6505,	

//////////////////////////聚合渠道登录错误码/////////////////////////////////
	//成功
	JUHEIOSSIGNATURE_SUCC = 7400,	
	//失败
	JUHEIOSSIGNATURE_FAIL = 7401,	
	//appId不可为空串
	JUHEIOSSIGNATURE_APPID_CANNOT_NULL = 7402,	
	//渠道使用了申请的gameCode
	JUHEIOSSIGNATURE_GAMECODE_CANNOT_NULL = 7403,	
	//Md5不可为空串
	JUHEIOSSIGNATURE_SAFEMD5_CANNOT_NULL = 7404,	
	//Md5错误
	JUHEIOSSIGNATURE_SAFEMD5_ERROE = 7405,	


//////////////////////////中青登陆错误码/////////////////////////////////
	//成功
	LOGINZQ_SUCC = 5900,	
	//登陆失败
	LOGINZQ_FAIL = 5901,	
	//sdkToken不可为空串,
	LOGINZQ_SDKTOKEN_CANNOT_NULL = 5902,	
	//渠道使用了申请的gameCode
	LOGINZQ_GAMECODE_CANNOT_NULL = 5903,	
	//Md5不可为空串
	LOGINZQ_SAFEMD5_CANNOT_NULL = 5904,	
	//Md5错误
	LOGINZQ_SAFEMD5_ERROE = 5905,	
//////////////////////////聚趣登陆错误码/////////////////////////////////
	//成功
	LOGINJQ_SUCC = 8700,	
	//登陆失败
	LOGINJQ_FAIL = 8701,	
	//sdkUin不可为空串,
	LOGINJQ_SDKUIN_CANNOT_NULL = 8702,	
	//sdkToken不可为空串,
	LOGINJQ_SDKTOKEN_CANNOT_NULL = 8703,	
	//渠道使用了申请的gameCode
	LOGINJQ_GAMECODE_CANNOT_NULL = 8704,	
	//Md5不可为空串
	LOGINJQ_SAFEMD5_CANNOT_NULL = 8705,	
	//Md5错误
	LOGINJQ_SAFEMD5_ERROE = 8706,	
//////////////////////////快速登陆错误码/////////////////////////////////
	//成功
	LOGINQUICK_SUCC = 9100,	
	//登陆失败
	LOGINQUICK_FAIL = 9101,	
	//sdkToken不可为空串,
	LOGINQUICK_SDKTOKEN_CANNOT_NULL = 9102,	
	//渠道使用了申请的gameCode
	LOGINQUICK_GAMECODE_CANNOT_NULL = 9103,	
	//Md5不可为空串
	LOGINQUICK_SAFEMD5_CANNOT_NULL = 9104,	
	//Md5错误
	LOGINQUICK_SAFEMD5_ERROE = 9105,	
	//成功
	LOGIN_FMYX_SUCC = 21013,	
	//登陆失败
	LOGIN_FMYX_FAIL = 21014,	
	//Md5错误
	LOGIN_FMYX_SAFEMD5_ERROE = 21015,	
	//Md5不可为空串
	LOGIN_FMYX_SAFEMD5_CANNOT_NULL = 21016,	
	//渠道使用了申请的gameCode
	LOGIN_FMYX_GAMECODE_CANNOT_NULL = 21017,	
	//flyAccessToken不可为空串,
	LOGIN_FMYX_SDKTOKEN_CANNOT_NULL = 21018,	
	//flyAppUserId不可为空串,
	LOGIN_FMYX_SDKUIN_CANNOT_NULL = 21019,	
//////////////////////////异界登陆错误码/////////////////////////////////
	//成功
	LOGINYIJIE_SUCC = 9600,	
	//登陆失败
	LOGINYIJIE_FAIL = 9601,	
	//pfSdkUin不可为空串,
	LOGINYIJIE_PFSDKUIN_CANNOT_NULL = 9602,	
	//sdkToken不可为空串,
	LOGINYIJIE_SDKTOKEN_CANNOT_NULL = 9603,	
	//channelType不可为空串,
	LOGINYIJIE_CHANNELTYPE_CANNOT_NULL = 9604,	
	//渠道使用了申请的gameCode
	LOGINYIJIE_GAMECODE_CANNOT_NULL = 9605,	
	//Md5不可为空串
	LOGINYIJIE_SAFEMD5_CANNOT_NULL = 9606,	
	//Md5错误
	LOGINYIJIE_SAFEMD5_ERROE = 9607,	
//////////////////////////第三方接口错误码/////////////////////////////////
	//接口访问异常
	PLATFORM_FAIL = 20001,	
	//第三方接口访问提示为黑，导致接口访问失败
	PLATFORM_BLACK = 20002,	
	//第三方接口访问提示为白，导致接口访问出错
	PLATFORM_WHITE = 20003,	
}
