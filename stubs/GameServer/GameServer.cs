// Stand-in for the game's servers on 127.0.0.1: the center and login server (GET requests, answered in the text formats
// LoginServerTest parses, see Login.cs) and the game channel (any POST whose body is a packet), which answers each
// request id through the handlers table, with the project's own GC_*_Msg classes. A device's session is a cookie that
// entering the game server sets; once the account signs in again elsewhere, the old session's requests are answered as kicked.
// A player is online while its session is live: it asked within the last 30 seconds (the game's heartbeat asks every 10).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public partial class GameServer
{
	// Request id -> handler that reads the request body and adds the reply packets (answer, then pushes)
	public Dictionary<int, Action<MsgReader, List<MsgWriter>>> handlers = new Dictionary<int, Action<MsgReader, List<MsgWriter>>>();

	// The account whose packet is being answered (the game channel URL's uid)
	public Account current;

	private HttpListener listener;
	private int port;

	public GameServer()
	{
		handlers[NetMessageType.CG_Heartbeat] = Heartbeat;
		handlers[NetMessageType.CG_Loading_Role] = LoadingRole;
		handlers[NetMessageType.CG_Refresh] = Refresh;
		handlers[NetMessageType.CG_Season] = Season;
		HomeReplies();
		EditReplies();
		PveReplies();
		BattleReplies();
		ShopReplies();
		MailTaskReplies();
		LadderReplies();
		SocialReplies();
		UnionReplies();
		ActivityReplies();
		SkinReplies();
		MoreReplies();
		MessageReplies();
		GuideReplies();
	}

	// Each job's replies stand in a file of their own
	partial void HomeReplies();
	partial void EditReplies();
	partial void PveReplies();
	partial void BattleReplies();
	partial void ShopReplies();
	partial void MailTaskReplies();
	partial void LadderReplies();
	partial void SocialReplies();
	partial void UnionReplies();
	partial void ActivityReplies();
	partial void SkinReplies();
	partial void MoreReplies();
	partial void MessageReplies();
	partial void GuideReplies();

	public static void Main(string[] args)
	{
		new GameServer().Start(int.Parse(args[0]));
		Console.WriteLine("GameServer listening on 127.0.0.1:" + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	public void Start(int port)
	{
		this.port = port;
		listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(Loop);
	}

	public void Stop()
	{
		listener.Close();
	}

	private async Task Loop()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception) when (!listener.IsListening)
			{
				return;
			}
			Handle(context);
		}
	}

	private void Handle(HttpListenerContext context)
	{
		HttpListenerRequest request = context.Request;
		try
		{
			MemoryStream body = new MemoryStream();
			request.InputStream.CopyTo(body);
			if (request.HttpMethod == "POST")
			{
				current = accounts.Find(a => a.uid.ToString() == request.QueryString["uid"]);
				Cookie session = request.Cookies["session"];
				bool kicked = current != null && session != null && session.Value != current.userCode;
				if (current != null && !kicked)
				{
					current.lastAsked = Now();
				}
				context.Response.OutputStream.Write(kicked ? Kicked() : GameChannel(body.ToArray()));
			}
			else
			{
				string script = Path.GetFileName(request.Url.AbsolutePath);
				string answer = Login(script, request.QueryString);
				if (answer == null)
				{
					context.Response.StatusCode = 404;
				}
				else
				{
					if (script == "loginGame.py" && answer.StartsWith("0&"))
					{
						// the device's session is its sign-in's userCode; the account's next sign-in ends it
						context.Response.SetCookie(new Cookie("session", request.QueryString["userCode"], "/"));
					}
					context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(answer));
				}
			}
		}
		catch (Exception e)
		{
			Console.Error.WriteLine("GameServer: " + request.Url + ": " + e);
			context.Response.StatusCode = 500;
		}
		context.Response.Close();
	}

	// Whether the player's live session asked within the last 30 seconds
	private bool Online(long uid)
	{
		Account account = accounts.Find(a => a.uid == uid);
		return account != null && Now() - account.lastAsked < 30000;
	}

	// A request of a session the account's later sign-in ended: the account-state push (13002) with KICKED (TCommonError -1005)
	private static byte[] Kicked()
	{
		return Reply(NetMessageType.GC_User_Unusual, new GC_User_Unusual_Msg { feedback = -1005 }.Write).GetPacket();
	}

	private byte[] GameChannel(byte[] packet)
	{
		MsgReader request = new MsgReader(packet);
		int id = request.readShort();
		request.readInt();
		List<MsgWriter> replies = new List<MsgWriter>();
		Action<MsgReader, List<MsgWriter>> handler;
		if (handlers.TryGetValue(id, out handler))
		{
			handler(request, replies);
		}
		else
		{
			Console.WriteLine("GameServer: no reply for request " + id);
		}
		MemoryStream output = new MemoryStream();
		foreach (MsgWriter reply in replies)
		{
			output.Write(reply.GetPacket());
		}
		return output.ToArray();
	}

	// Writes one reply packet with id through the message's own Write
	public static MsgWriter Reply(int id, Action<MsgWriter> write)
	{
		MsgWriter writer = new MsgWriter(id);
		write(writer);
		return writer;
	}

	private static MsgWriter SystemTime()
	{
		GC_System_Time_Msg time = new GC_System_Time_Msg();
		time.time = Now();
		return Reply(NetMessageType.GC_System_Time, time.Write);
	}

	private void Heartbeat(MsgReader request, List<MsgWriter> replies)
	{
		replies.Add(Reply(NetMessageType.GC_Heartbeat, new GC_Heartbeat_Msg().Write));
		replies.Add(SystemTime());
	}
}
