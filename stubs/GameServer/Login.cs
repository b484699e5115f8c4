// The center and login server part of the stand-in: accounts, and the GET scripts LoginServerTest and PayConentor call
// (the URL formats are the game's Config), answered in the text formats they parse. Payments answer unpaid.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

public partial class GameServer
{
	public List<Account> accounts = new List<Account>();

	// Account names whose login or registration this server refuses (a test's way to see a refusal)
	public HashSet<string> refused = new HashSet<string>();

	// The client version the center announces: GAME_VERSION when set, else the shipped TServer config's Version, so no update is asked for
	public string version = Environment.GetEnvironmentVariable("GAME_VERSION") ?? "1.0.0";

	// The notices: GAME_NOTICE when set ('|' between two), else none
	public List<string> notices = new List<string>((Environment.GetEnvironmentVariable("GAME_NOTICE") ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries));

	private int orders;

	// The answer to a GET of script (null: no such script)
	private string Login(string script, NameValueCollection query)
	{
		string self = "http://127.0.0.1:" + port + "/";
		switch (script)
		{
			case "clientPubServerData.py":
				return "100;" + self + ";" + self + ";" + self + ";" + version + ";0;0;" + self;
			case "clientGameServerData.py":
				return "200;1,本地服,127.0.0.1," + port + ",1,1";
			case "login.py":
				return SignIn(Find(query["userName"]), query["passWord"]);
			case "register.py":
				return Register(query["userName"], query["passWord"]);
			case "newQuickerData.py":
				return SignIn(Find(query["IDFA"]) ?? Open(query["IDFA"], ""), "");
			case "phoneIdentifyCode.py":
				return PhoneCode(query["bindPhone"]);
			case "loginGame.py":
				return EnterGame(query["userID"], query["userCode"]);
			case "clientNotice.py":
				return string.Join("|", notices);
			case "uploadMap":
				return UploadMap(query);
			case "wxPay.py":
			case "aliPay.py":
			case "mobPay.py":
				return "{\"ret\":0,\"prepay_id\":\"\",\"sign\":\"\",\"mch_id\":\"\",\"nonce_str\":\"\",\"stime\":\"\"}";
			case "iosPay.py":
			case "googlePay.py":
				return "-1";
		}
		return script.EndsWith("GetOrder.py") ? "{\"ret\":0,\"orderId\":" + ++orders + "}" : null;
	}

	private Account Find(string name)
	{
		return accounts.Find(a => a.name == name);
	}

	private Account Open(string name, string password)
	{
		Account account = new Account { name = name, password = password, uid = 10001 + accounts.Count };
		accounts.Add(account);
		return account;
	}

	// EmErrorNotice: 0 LOGIN_SUCC & userID & userCode, then "&serverId" once the account has played; 11 LOGIN_PASSWORD_ERROR
	private string SignIn(Account account, string password)
	{
		if (account == null || account.password != password || refused.Contains(account.name))
		{
			return "11";
		}
		account.userCode = Guid.NewGuid().ToString("N");
		return "0&" + account.uid + "&" + account.userCode + (account.role == null ? "" : "&1");
	}

	// 1002 REGISTER_FAILED, 16 REGISTER_USENAME_USED, or signed in as the new account
	private string Register(string name, string password)
	{
		if (refused.Contains(name))
		{
			return "1002";
		}
		return Find(name) != null ? "16" : SignIn(Open(name, password), password);
	}

	// The phone's account is opened (its password is the number, as PhoneLogin signs in); the code, which a real
	// server would also text to the phone, is the number's last four digits
	private string PhoneCode(string phone)
	{
		if (Find(phone) == null)
		{
			Open(phone, phone);
		}
		return "0&" + phone.Substring(phone.Length - 4);
	}

	// 0 & userID & userCode & isYK & uniqueId & compress & encode, or 20001 PLATFORM_FAIL & why
	private string EnterGame(string userID, string userCode)
	{
		Account account = accounts.Find(a => a.uid.ToString() == userID);
		if (account == null || account.userCode != userCode)
		{
			return "20001&登录已失效";
		}
		return "0&" + userID + "&" + userCode + "&0&" + account.uid + "&0&0";
	}
}

public class Account
{
	public string name;
	public string password;
	public long uid;
	public string userCode;
	// when the live session last asked on the game channel (GameServer.Online)
	public long lastAsked;
	public Role role;
}
