/// <summary>
/// 登录、游戏和支付地址
/// </summary>
public static class Config
{
    /// <summary>
    /// These are string.Format templates with no host part. Each third-party login passes the
    /// openId and accessToken, then gameCode and safeMd5.
    /// </summary>
    public const string WeChatLoginCenterServerUrl = "weChatLogin.py?openId={0}&accessToken={1}&gameCode={2}&safeMd5={3}&serverShowEnum=2";
    public const string QQLoginCenterServerUrl = "qqLogin.py?openId={0}&accessToken={1}&gameCode={2}&safeMd5={3}&serverShowEnum=2";
    public const string FaceBookLoginCenterServerUrl = "faceBookLogin.py?openId={0}&accessToken={1}&gameCode={2}&safeMd5={3}&serverShowEnum=2";
    /// <summary>
    /// Device login passes IDFA and IDFV instead of an account token.
    /// </summary>
    public const string QuickerLoginServerUrl = "newQuickerData.py?IDFA={0}&IDFV={1}&gameCode={2}&safeMd5={3}&serverShowEnum=2";
    /// <summary>
    /// Registration takes the user name, the password twice, gameCode, safeMd5 at {4} and the phone
    /// at {5}; the arguments must follow these indexes.
    /// </summary>
    public const string NormalRegistUrl = "register.py?userName={0}&passWord={1}&confirmPassWord={2}&gameCode={3}&safeMd5={4}&bindPhone={5}&serverShowEnum=2";
    /// <summary>
    /// Asks for a verification code for a phone, with no serverShowEnum parameter.
    /// </summary>
    public const string RegistVarifyCodeUrl = "phoneIdentifyCode.py?bindPhone={0}&gameCode={1}&safeMd5={2}";

    //{0} "http://" + ip, {1} 端口, 然后是登录和设备参数
    public const string LoginGameServerUrl = "{0}:{1}/loginGame.py?userID={2}&userCode={3}&time={4}&appid={5}&serverShowType={6}&regionCode={7}&platform={8}&idfa={9}&idfv={10}&uuid={11}&mac={12}&deviceModel={13}&osVersion={14}&appVersion={15}&serverId={16}&isShare={17}";
    //{0} ip, {1} 端口, {2} userID
    public const string GameServerSendMsgUrl = "http://{0}:{1}/gameMsg?uid={2}";

    //下单: {1} 账号, {2} 服务器id, {3} 时间, {4} 价格, {5} 描述, {6} gameCode, {7} 商品id, {8} safeMd5, {9} 登录状态, {10} 商品类型
    public const string GamePayGetOrder = "{0}game_pay/wxGetOrder.py?userName={1}&serverId={2}&time={3}&money={4}&desc={5}&gameCode={6}&goodsId={7}&safeMd5={8}&state={9}&type={10}";
    /// <summary>
    /// Same placeholders as GamePayGetOrder; only the script differs for each payment channel.
    /// </summary>
    public const string GameAliPayGetOrder = "{0}game_pay/aliGetOrder.py?userName={1}&serverId={2}&time={3}&money={4}&desc={5}&gameCode={6}&goodsId={7}&safeMd5={8}&state={9}&type={10}";
    public const string IosPayGetOrder = "{0}game_pay/iosGetOrder.py?userName={1}&serverId={2}&time={3}&money={4}&desc={5}&gameCode={6}&goodsId={7}&safeMd5={8}&state={9}&type={10}";
    public const string GooglePayGetOrder = "{0}game_pay/googleGetOrder.py?userName={1}&serverId={2}&time={3}&money={4}&desc={5}&gameCode={6}&goodsId={7}&safeMd5={8}&state={9}&type={10}";

    //支付: {1} 账号, {2} 服务器id, {3} 时间, {4} gameCode, {5} 订单, {6} safeMd5, {7} 登录状态 (mob加 {8} appid, {9} ticket)
    public const string GamePayWXPay = "{0}game_pay/wxPay.py?userName={1}&serverId={2}&time={3}&gameCode={4}&orderId={5}&safeMd5={6}&state={7}";
    /// <summary>
    /// Same placeholders as GamePayWXPay.
    /// </summary>
    public const string GamePayAliPay = "{0}game_pay/aliPay.py?userName={1}&serverId={2}&time={3}&gameCode={4}&orderId={5}&safeMd5={6}&state={7}";
    /// <summary>
    /// Adds appId at {8} and ticketId at {9} to the payment placeholders.
    /// </summary>
    public const string MobPayUrl = "{0}game_pay/mobPay.py?userName={1}&serverId={2}&time={3}&gameCode={4}&orderId={5}&safeMd5={6}&state={7}&appId={8}&ticketId={9}";

    //收据: {1} 订单, {2} 收据 (Google: {2} json, {3} 签名), 然后是价格
    public const string IosPayUrl = "{0}game_pay/iosPay.py?orderId={1}&receipt={2}&price={3}";
    /// <summary>
    /// Unlike IosPayUrl, the price moves to {4} because the receipt is split into json and
    /// signature.
    /// </summary>
    public const string GooglePayUrl = "{0}game_pay/googlePay.py?orderId={1}&json={2}&signature={3}&price={4}";
}
