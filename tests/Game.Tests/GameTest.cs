using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// The game's singletons and its one scene are shared: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A game as the Player runs it, against the stand-in server started on a free port, which the start reaches
// through GAME_SERVER; the base of the tests that drive a job from the program's start.
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// Guests start with the guide already done; GuideJobTests turns this off in its own
    /// constructor, before any login reaches the server.
    /// </summary>
    protected readonly GameServer server = new GameServer { guideDone = true };
    /// <summary>
    /// Taken at construction, so each test's server gets its own port.
    /// </summary>
    protected readonly int port = FreePort();

    protected GameTest()
    {
        server.Start(port);
        // Set only after the server is listening, so the game's start never reaches a port with
        // nobody on it. The trailing slash is part of the base the start joins paths onto.
        Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port + "/");
    }

    static int FreePort()
    {
        // Port 0 lets the system choose a free loopback port. The listener is stopped at once, so
        // the server can bind that same port.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        return port;
    }

    // A stand-in server whose game channel NetService posts to, for the tests below the start
    public static GameServer StartChannel()
    {
        int port = FreePort();
        GameServer channel = new GameServer();
        channel.Start(port);
        // The game channel posts under uid 1, while As posts under the uid of the account it is
        // given.
        NetService.instance.SetUrl("http://127.0.0.1:" + port + "/gameMsg?uid=1");
        return channel;
    }

    // The watched requests the server received, in order
    protected readonly List<int> asked = new List<int>();

    protected void Watch(params int[] ids)
    {
        foreach (int id in ids)
        {
            // The current handler is captured before it is replaced. Watching an id twice wraps it
            // twice and records each of its requests twice.
            Action<MsgReader, List<MsgWriter>> reply = server.handlers[id];
            server.handlers[id] = (request, replies) =>
            {
                // Recorded before the reply is built, so the list is in the order the requests
                // arrived.
                asked.Add(id);
                reply(request, replies);
            };
        }
    }

    // Another player's game: one request on the game channel under its uid; the ids of the reply packets, each with its body
    protected List<(int, MsgReader)> As(Account account, int id, Action<MsgWriter> body)
    {
        MsgWriter writer = new MsgWriter(id);
        body(writer);
        writer.writeShort(0);
        using HttpClient http = new HttpClient();
        // The blocking .Result waits for the whole reply before it is parsed.
        byte[] reply = http.PostAsync("http://127.0.0.1:" + port + "/gameMsg?uid=" + account.uid, new ByteArrayContent(writer.GetPacket())).Result.Content.ReadAsByteArrayAsync().Result;
        MsgReader reader = new MsgReader(reply);
        List<(int, MsgReader)> packets = new List<(int, MsgReader)>();
        // Each reply packet is a 2-byte id, a 4-byte length and that many body bytes. A 10-byte
        // body therefore takes 16 bytes. An empty reply gives an empty list.
        for (int read = 0; read < reply.Length; )
        {
            int packet = reader.readShort();
            int length = reader.readInt();
            packets.Add((packet, new MsgReader(reader.readBytes(length))));
            // Advances by the header's 6 bytes plus the body, matching what the reader consumed.
            read += 6 + length;
        }
        return packets;
    }

    // What the Player does on a fresh install: a new scene, its GameManager, the first second
    protected static void Boot()
    {
        // a fresh process: no panel shown or queued by the tests below the start, nor shown hidden by an earlier login,
        // and no unit menu left shown (a tap on its unit would close it)
        if (CultivateChooseView.Instance.ItemIsShow)
        {
            CultivateChooseView.Instance.PlayTween(false);
        }
        // The shown UI goes first, then the queued panels, so nothing queued surfaces into the new
        // scene.
        Singleton<UIMgr>.Instance.DestoryAllUI();
        Singleton<UIMgr>.Instance.DestoryQueue();
        // These panels are destroyed only when they still hold a game object from an earlier
        // scene.
        foreach (APanelBase preShown in new APanelBase[] { UnionCheckListView.Instance, ActiveCenterView.Instance, ShopSkinView.Instance })
        {
            if (preShown.m_gameobj != null)
            {
                preShown.Destroy();
            }
        }
        // The frame loop is reset before the user data is cleared and the singletons below are
        // reinitialised.
        PlayerLoop.Reset();
        Singleton<UtilsTools>.Instance.ClearUserData();
        // and the activity centre shows once at home; the models and the pages that keep lists start empty
        Singleton<ActivityModel>.Instance.Init();
        NewSearchView.Instance.Clear();
        NewRemindView.Instance.Clear();
        UnionCenterView.Instance.Destroy();
        UnionModel.Instance.Init();
        FriendModel.Instance.Init();
        ChatModel.Instance.Clear();
        MailModel.Instance.Clear();
        // the filter loads TKeyWordAndroid at its first use (UtilityTests launches it with words of its own)
        BadWordFitler.Inst.Clear();
        Commands.Boot();
        // One second of game time lets the GameManager run its first frames before any command.
        Commands.Run("wait 1");
    }

    // Panels are plain singletons that outlive a test's scene: each test leaves none shown
    public void Dispose()
    {
        Singleton<UIMgr>.Instance.DestoryAllUI();
        // GAME_SERVER is cleared after the server stops, so a later start cannot reach this test's
        // stopped server.
        server.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
    }

    protected static void Do(string command, string said)
    {
        Assert.Equal(said, Commands.Run(command));
    }

    // Frames go on until done, for the tests below the start
    public static void StepUntil(Func<bool> done)
    {
        // At most 500 frames of 0.02 s, i.e. 10 s of game time. It does not assert, so callers
        // check done themselves.
        for (int i = 0; i < 500 && !done(); i++)
        {
            PlayerLoop.Step(0.02f);
            Thread.Sleep(10);
        }
    }

    // What the game writes to the console while body runs
    protected static string Logged(Action body)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            body();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    // Game time goes on until done (the servers answer in real time)
    protected static void WaitFor(Func<bool> done)
    {
        // At most 100 waits of 0.5 s, i.e. 50 s of game time. A condition still false then fails
        // the test.
        for (int i = 0; i < 100 && !done(); i++)
        {
            Commands.Run("wait 0.5");
        }
        Assert.True(done());
    }

    // The home map takes a finger only while nothing covers it (HomeMode.canControl, from NewHomeView.IsCanControl each frame),
    // nor the mask that a request still unanswered raises after a moment (DataManager.Update)
    protected static void WhenTheHomeTakesTaps()
    {
        WaitFor(() => HomeMode.instant.canControl && NetMsgControl.MsgTypeTempDict.Count == 0);
    }

    protected static void Click(string path)
    {
        Do("click " + path, "clicked " + path);
    }

    // A button clicked again once its cooldown is over (ButtonCDEvent: its collider is off for 0.5 s after a click)
    protected static void ClickAgain(string path)
    {
        // 0.6 s is past the 0.5 s cooldown.
        Commands.Run("wait 0.6");
        Click(path);
    }

    protected static bool Shown(string name)
    {
        return Commands.Find(name) != null;
    }

    // The guest's record on the server
    protected Role Role()
    {
        // The guest is the server's first account; Other only appends accounts after it.
        return server.accounts[0].role;
    }

    // Another player of the server, known to it by a role of its own
    protected Account Other(long uid, string name, int cup)
    {
        Account other = new Account { uid = uid, name = name, role = new Role(name, "") { cup = cup } };
        server.accounts.Add(other);
        return other;
    }

    protected static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    // The name the guest login (UULogin) gives this device
    protected static string GuestName()
    {
        string id = SystemInfo.deviceUniqueIdentifier.Replace("-", "");
        // Keeps at most the last 15 characters of the id with its dashes removed; a shorter id is
        // kept whole.
        return "Android" + id.Substring(Math.Max(0, id.Length - 15));
    }

    // The guest button and its notice; once the login server took the guest, the title's start button enters the game
    protected static void LogInAsGuest()
    {
        Do("click Button_UUID", "clicked Button_UUID");
        // The notice needs a moment to show before its confirm button can be clicked.
        Commands.Run("wait 0.5");
        Do("click Button_sure", "clicked Button_sure");
        WaitFor(() => Commands.Find("LoginBtn") != null);
    }

    protected static bool AtHome()
    {
        return NewHomeView.Instance.IsOpen && HomeView.instance != null && HomeView.instance.gameObject.activeInHierarchy;
    }

    protected static bool AtLogin()
    {
        return WXLoginView.Instance.IsOpen && TitleView.instance.gameObject.activeInHierarchy && Commands.Find("Button_UUID") != null;
    }


    // A new guest's home screen, as the start test reaches it
    protected static void GoHome()
    {
        Boot();
        LogInAsGuest();
        Do("click LoginBtn", "clicked LoginBtn");
        WaitFor(AtHome);
        // the activity centre shows once a session over the home screen; closed, the home takes taps
        // (once its page came, and every request it sent is answered: until then the wait mask covers the close button)
        WaitFor(() => ActiveCenterView.Instance.IsOpen && ActiveCenterView.Instance.CanClick() && ActiveCenterView.Instance.CurShowPage != ActivePageType.None && NetMsgControl.MsgTypeTempDict.Count == 0);
        Do("click Button_Close", "clicked Button_Close");
        WaitFor(() => !ActiveCenterView.Instance.IsOpen && NewHomeView.Instance.IsCanControl);
        // One more second before the home screen is used.
        Commands.Run("wait 1");
    }

    // From the attack view: the battle begins, the lock opens, the cat waits for orders
    protected static void EnterBattle()
    {
        WaitFor(() => NewAttackView.Instance.IsOpen && AttackMode.instant != null);
        Commands.Run("wait 1");
        Do("click Button_BeginBattle", "clicked Button_BeginBattle");
        // The lock button shows only after the battle has begun.
        Commands.Run("wait 1");
        Do("click KeyHoleBtn", "clicked KeyHoleBtn");
        WaitFor(() => NewAttackingView.Instance.IsOpen && AttackMode.instant.targetState == ReplayModeState.waitOrder);
        Commands.Run("wait 1");
    }

    // Level 1 from the home screen's attack button
    protected static void EnterLevelOne()
    {
        Do("click Button_Attack", "clicked Button_Attack");
        WaitFor(() => NewSearchView.Instance.IsOpen);
        // The level list fills in after the search page opens.
        Commands.Run("wait 0.5");
        Do("click Level(Clone)", "clicked Level(Clone)");
        Do("click changeBtn", "clicked changeBtn");
        EnterBattle();
    }

    // The opponent the search finds, from the home screen's attack button
    protected static void AttackAPlayer()
    {
        Do("click Button_Attack", "clicked Button_Attack");
        WaitFor(() => NewSearchView.Instance.IsOpen);
        Do("click Button_Search", "clicked Button_Search");
        EnterBattle();
    }

    // The cat's orders, each given its time
    protected static void Swipes(string direction, int count)
    {
        for (int i = 0; i < count; i++)
        {
            Commands.Run("swipe " + direction);
            // Three seconds per swipe let the cat finish its move before the next order.
            Commands.Run("wait 3");
        }
    }
}
