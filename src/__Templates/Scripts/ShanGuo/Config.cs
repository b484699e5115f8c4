// The login, game-channel and pay URL formats that LoginServerTest and PayConentor fill in (argument order as they pass it).
// Login formats follow loginServerInfo (the center's login server, ending in '/'); pay formats start with the center address {0}.
public static class Config
{
    public const string WeChatLoginCenterServerUrl = "weChatLogin.py?openId={0}&accessToken={1}&gameCode={2}&safeMd5={3}&serverShowEnum=2";
    public const string QQLoginCenterServerUrl = "qqLogin.py?openId={0}&accessToken={1}&gameCode={2}&safeMd5={3}&serverShowEnum=2";
    public const string FaceBookLoginCenterServerUrl = "faceBookLogin.py?openId={0}&accessToken={1}&gameCode={2}&safeMd5={3}&serverShowEnum=2";
    public const string QuickerLoginServerUrl = "newQuickerData.py?IDFA={0}&IDFV={1}&gameCode={2}&safeMd5={3}&serverShowEnum=2";
    public const string NormalRegistUrl = "register.py?userName={0}&passWord={1}&confirmPassWord={2}&gameCode={3}&safeMd5={4}&bindPhone={5}&serverShowEnum=2";
    public const string RegistVarifyCodeUrl = "phoneIdentifyCode.py?bindPhone={0}&gameCode={1}&safeMd5={2}";

    // {0} "http://" + game server ip, {1} port, then the player's login and device fields
    public const string LoginGameServerUrl = "{0}:{1}/loginGame.py?userID={2}&userCode={3}&time={4}&appid={5}&serverShowType={6}&regionCode={7}&platform={8}&idfa={9}&idfv={10}&uuid={11}&mac={12}&deviceModel={13}&osVersion={14}&appVersion={15}&serverId={16}&isShare={17}";
    // {0} game server ip, {1} port, {2} userID: every packet is POSTed here
    public const string GameServerSendMsgUrl = "http://{0}:{1}/gameMsg?uid={2}";

    // Orders: {1} account, {2} server id, {3} time, {4} price, {5} description, {6} gameCode, {7} goods id, {8} safeMd5, {9} login state, {10} goods type
    public const string GamePayGetOrder = "{0}game_pay/wxGetOrder.py?userName={1}&serverId={2}&time={3}&money={4}&desc={5}&gameCode={6}&goodsId={7}&safeMd5={8}&state={9}&type={10}";
    public const string GameAliPayGetOrder = "{0}game_pay/aliGetOrder.py?userName={1}&serverId={2}&time={3}&money={4}&desc={5}&gameCode={6}&goodsId={7}&safeMd5={8}&state={9}&type={10}";
    public const string IosPayGetOrder = "{0}game_pay/iosGetOrder.py?userName={1}&serverId={2}&time={3}&money={4}&desc={5}&gameCode={6}&goodsId={7}&safeMd5={8}&state={9}&type={10}";
    public const string GooglePayGetOrder = "{0}game_pay/googleGetOrder.py?userName={1}&serverId={2}&time={3}&money={4}&desc={5}&gameCode={6}&goodsId={7}&safeMd5={8}&state={9}&type={10}";

    // Paying an order: {1} account, {2} server id, {3} time, {4} gameCode, {5} order, {6} safeMd5, {7} login state (mob pay adds {8} app id, {9} ticket)
    public const string GamePayWXPay = "{0}game_pay/wxPay.py?userName={1}&serverId={2}&time={3}&gameCode={4}&orderId={5}&safeMd5={6}&state={7}";
    public const string GamePayAliPay = "{0}game_pay/aliPay.py?userName={1}&serverId={2}&time={3}&gameCode={4}&orderId={5}&safeMd5={6}&state={7}";
    public const string MobPayUrl = "{0}game_pay/mobPay.py?userName={1}&serverId={2}&time={3}&gameCode={4}&orderId={5}&safeMd5={6}&state={7}&appId={8}&ticketId={9}";

    // Store receipts: {1} order, {2} receipt (Google: {2} json, {3} signature), then the price
    public const string IosPayUrl = "{0}game_pay/iosPay.py?orderId={1}&receipt={2}&price={3}";
    public const string GooglePayUrl = "{0}game_pay/googlePay.py?orderId={1}&json={2}&signature={3}&price={4}";
}
