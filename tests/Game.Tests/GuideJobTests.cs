using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The tutorial a new guest meets on the shipped stand-in server: the story (GuideStoryView, GuideContext's lines),
// then the parts 1-16 of GuideInfo, each saved on the server (13085 -> 13086, or pushed once the part's last request is
// answered), with the guide's arrow on each step's target, until the guide is done and the home screen shows.
public class GuideJobTests : GameTest, IDisposable
{
    public GuideJobTests()
    {
        // Runs after the base constructor started the server, but before any login, so the guest
        // meets the tutorial.
        server.guideDone = false;
    }

    // The guide's model is a singleton that outlives the test's scene: the next start begins with none played
    public new void Dispose()
    {
        // Reset before the base disposal, so the next test's start plays the guide from nothing.
        Singleton<GuideModel>.Instance.curStep = 0;
        base.Dispose();
    }

    static bool InStory()
    {
        return GuideStoryView.instance != null && GuideStoryView.instance.gameObject.activeInHierarchy;
    }

    // Game time goes on until the guide plays step index of part
    static void At(int part, int index)
    {
        // GuideTips must also be found, so the step is shown and not just counted.
        WaitFor(() => Singleton<GuideModel>.Instance.curStep == part && GameManager.instance.guideIndex == index && Commands.Find("GuideTips") != null);
    }

    // The step's arrow points at its target, which the player then clicks (or the button on it that a finger touches)
    static void FollowTheArrow(string name, string touched = null)
    {
        Assert.Equal(name, GameManager.instance.curGuideInfo.arrowTarget);
        // The arrow sits exactly on the target's position.
        Assert.Equal(Commands.Find(name).transform.position, Commands.Find("GuideArrow").transform.position);
        Do("click " + (touched ?? name), "clicked " + (touched ?? name));
    }

    // A tap on the home map's unit the step's arrow points at (it opens the unit's menu, CultivateChooseView)
    static void Tap(string name)
    {
        Assert.Equal(name, GameManager.instance.curGuideInfo.arrowTarget);
        WhenTheHomeTakesTaps();
        // A 0.2 s press counts as a tap. A 1.5 s press is what shows a handbook.
        Do("press " + name + " 0.2", "pressed " + name + " for 0.2 s");
    }

    // Where the cat stands on the map (x * 100 + y)
    static int Cat()
    {
        UnitsData cat = DataManager.instant.currentUnitsData.First(u => u.Key is Cat).Value;
        // With y under 100 each cell gives its own number; for example (5,12) gives 512.
        return cat.x * 100 + cat.y;
    }

    // The way from the door (5,12) to the box (21,10), one swipe a turn
    static void RunToTheBox()
    {
        foreach (string way in new[] { "right", "right", "right", "right", "right", "right", "right", "down", "right" })
        {
            int before = Cat();
            // Up to three swipes per way when the cat has not moved. Each swipe is waited on for
            // up to 15 × 0.2 s = 3 s.
            for (int tries = 0; tries < 3 && Cat() == before; tries++)
            {
                Do("swipe " + way, "swiped " + way);
                for (int i = 0; i < 15 && Cat() == before; i++)
                {
                    Commands.Run("wait 0.2");
                }
            }
            Commands.Run("wait 1");
        }
    }

    [Fact]
    public void ANewGuestIsLedThroughTheTutorial()
    {
        Watch(NetMessageType.CG_UpdateGuideState, NetMessageType.CG_CollectResources, NetMessageType.CG_BuyGuard, NetMessageType.CG_AccelerateUpgradeElement, NetMessageType.CG_SaveLayout, NetMessageType.CG_SearchOpponent, NetMessageType.CG_BeginBattle);
        ElementInfo guard = UpToPartNine();
        PartNine(guard);
        FromPartTen();
        // the parts that save themselves (the story's end, 1-5, 7, 13 with the result, 15, 16) and the requests the waiting ones end with
        Assert.Equal(10, asked.Count(id => id == NetMessageType.CG_UpdateGuideState));
        // The order here is the order the tutorial's waiting parts send their requests.
        Assert.Equal(new int[] { NetMessageType.CG_CollectResources, NetMessageType.CG_CollectResources, NetMessageType.CG_BuyGuard, NetMessageType.CG_AccelerateUpgradeElement, NetMessageType.CG_SaveLayout, NetMessageType.CG_SearchOpponent, NetMessageType.CG_BeginBattle }, asked.Where(id => id != NetMessageType.CG_UpdateGuideState));

        // logging in again starts at home, under its title
        Boot();
        LogInAsGuest();
        Do("click LoginBtn", "clicked LoginBtn");
        WaitFor(AtHome);
        Assert.Equal(Role().name + " 的家园", Text("uiview_home/TitleLabel"));
        Assert.False(InStory());
        Assert.False(Singleton<GuideModel>.Instance.showGuide);
    }

    // A guest who quits in part 9's editor and logs in again: the part starts from the home, where the tap on the guard
    // (part 7's step) opens its menu again, and the tutorial goes on to its end. The edit view's return does nothing
    // during the guide, and leaves for the home once the guide is done.
    [Fact]
    public void AGuestWhoQuitsInPartNineGoesOnFromTheHome()
    {
        ElementInfo guard = UpToPartNine();
        FollowTheArrow("Button_Edit");
        At(9, 1);
        Do("click ReturnBtn", "clicked ReturnBtn");
        Commands.Run("wait 2");
        Assert.True(ModeManager.instant.currentMode is EditMode && NewEditView.Instance.IsOpen);

        // a new start of the game, whose guide has played nothing yet
        Singleton<GuideModel>.Instance.curStep = 0;
        Boot();
        LogInAsGuest();
        Do("click LoginBtn", "clicked LoginBtn");
        // Index -1 is part 9 before its first step, still on part 7's tap on the guard.
        At(9, -1);
        Assert.Equal("guide7_0", GameManager.instance.curGuideInfo.name);
        Assert.True(NewHomeView.Instance.IsOpen);
        Tap("GardC");
        At(9, 0);
        // The tap opens the menu, not the upgrade panel, so part 9 starts from the menu again.
        Assert.False(NewUpgradeView.Instance.IsOpen);
        PartNine(guard);
        FromPartTen();

        Do("click Button_Edit", "clicked Button_Edit");
        WaitFor(() => ModeManager.instant.currentMode is EditMode && NewEditView.Instance.IsOpen);
        Do("click ReturnBtn", "clicked ReturnBtn");
        WaitFor(AtHome);
    }

    // A new guest through the story and the parts 1-8, at part 9's first step; the guard bought in part 6
    ElementInfo UpToPartNine()
    {
        Boot();
        LogInAsGuest();
        Do("click LoginBtn", "clicked LoginBtn");
        WaitFor(InStory);
        Assert.Equal(0, Singleton<GuideModel>.Instance.curStep);
        // The story has reached its second line before its end is awaited.
        WaitFor(() => Commands.Run("screen").Contains(ConfigDataGuideContext.id_taskDic[2].Text));
        WaitFor(() => Role().guideState == 1);

        // 1: the gold and the stone
        At(1, 0);
        Assert.True(AtHomeView());
        FollowTheArrow("GetGoldTag", "GetGoldTag/Pos/GetBtn");
        At(1, 1);
        FollowTheArrow("GetKeyTag", "GetKeyTag/Pos/GetBtn");
        // 2-5: the thief's replay plays on the home map's default solution
        WaitFor(() => ModeManager.instant.currentMode is GuideReplayMode);
        WaitFor(() => Role().guideState == 5);
        // 6: the shop's basic guards, the second one bought (the push of 7 follows the buy)
        At(6, 0);
        Assert.True(NewHomeView.Instance.IsOpen);
        FollowTheArrow("Button_OpenShop");
        At(6, 1);
        FollowTheArrow("shop5");
        At(6, 2);
        FollowTheArrow("Guard1");
        At(6, 3);
        FollowTheArrow("Sprite_BuyAndUse");
        WaitFor(() => Role().guideState == 7);
        // The guard has code 4; a positive upgrades count means it is still building.
        ElementInfo guard = Role().elements.Single(e => e.code == 4);
        Assert.True(guard.upgrades > 0);
        // 7-8: its building finished with diamonds
        At(7, 0);
        Tap("GardC");
        At(8, 0);
        Assert.True(NewUpgradeView.Instance.IsOpen);
        FollowTheArrow("Button_Finish");
        WaitFor(() => Role().guideState == 9);
        Assert.Equal(1, guard.lv);
        // Finishing the build spent some of the new guest's 50 diamonds.
        Assert.True(Role().diamond < 50);
        At(9, 0);
        return guard;
    }

    // 9: the guard dragged onto the rail, the layout checked by running to the box, and saved
    void PartNine(ElementInfo guard)
    {
        At(9, 0);
        Assert.True(CultivateChooseView.Instance.IsOpen);
        FollowTheArrow("Button_Edit");
        At(9, 1);
        int n = 1;
        // Finds the rail point standing at (10, 0, 20), the cell the saved layout must show as
        // (10, 20).
        while (Vector3.Distance(Commands.Find("Point", n).transform.position, new Vector3(10, 0, 20)) > 0.1f)
        {
            n++;
        }
        // a finger lifted off the guard where it rests: nothing happens, the step stays
        Assert.DoesNotContain("Exception", Logged(() => Do("press GardC 1.5", "pressed GardC for 1.5 s")));
        At(9, 1);
        Do("drag GardC Point " + n, "dragged GardC to Point " + n);
        At(9, 2);
        FollowTheArrow("SaveBtn");
        At(9, 3);
        FollowTheArrow("DisableButton");
        At(9, 4);
        RunToTheBox();
        WaitFor(() => Role().guideState == 10);
        LayoutInfo placed = Role().layout.layoutInfoList.Single(l => l.layoutid == guard.id);
        Assert.Equal((10, 20), (placed.x, placed.y));
    }

    // 10-16: the attack on another base, the ladder, the guide done at home
    void FromPartTen()
    {
        // 10-12: the search page, a search, the door unlocked
        At(10, 0);
        FollowTheArrow("Button_Attack");
        At(11, 0);
        FollowTheArrow("Button_Search");
        At(12, 0);
        Assert.True(ModeManager.instant.currentMode is AttackMode);
        FollowTheArrow("Button_BeginBattle");
        At(12, 1);
        FollowTheArrow("KeyHoleBtn");
        // 13: a long press on the opponent's guard 203 shows its handbook
        At(13, 1);
        FollowTheArrow("TopTipLabel");
        At(13, 3);
        Do("press GardC 1.5", "pressed GardC for 1.5 s");
        At(13, 4);
        Assert.True(HandbookView.Instance.IsOpen);
        FollowTheArrow("Button_Close");
        // the cat runs to the box; the won battle's result is saved as the guide's step 14
        At(13, 5);
        Assert.Equal("GoResult", GameManager.instance.curGuideInfo.function);
        RunToTheBox();
        // 14: the ladder from the result, moved and closed, then the result closed
        At(14, 0);
        // The won battle's result is saved as step 14 before the ladder step is shown.
        Assert.Equal(14, Role().guideState);
        Assert.True(NewResultView.Instance.IsOpen);
        Assert.True(Role().cup > 0);
        FollowTheArrow("Button_Return");
        At(14, 2);
        Assert.True(NewLadderView.Instance.IsOpen);
        FollowTheArrow("Button_Close");
        At(14, 3);
        FollowTheArrow("Button_Return");
        // 15-16: home, and the guide done
        At(15, 0);
        // 17 is past part 16's save, so the guide is done.
        WaitFor(() => Role().guideState == 17);
        WaitFor(AtHome);
        Assert.False(Singleton<GuideModel>.Instance.showGuide);
    }

    static bool AtHomeView()
    {
        return HomeView.instance != null && HomeView.instance.gameObject.activeInHierarchy;
    }

    // The story's skip button ends the story at once; the next login goes on with the saved part, not the story
    [Fact]
    public void SkippingTheStoryGoesOnToTheFirstPart()
    {
        Boot();
        LogInAsGuest();
        Do("click LoginBtn", "clicked LoginBtn");
        WaitFor(InStory);
        Assert.Equal(0, Role().guideState);
        Do("click SkipBtn", "clicked SkipBtn");
        WaitFor(() => Role().guideState == 1);
        At(1, 0);
        Assert.False(InStory());

        Boot();
        LogInAsGuest();
        Do("click LoginBtn", "clicked LoginBtn");
        At(1, 0);
        // The second start resumes at part 1, whose first step is GetGold, not the story.
        Assert.Equal("GetGold", GameManager.instance.curGuideInfo.function);
        Assert.Equal(1, Role().guideState);
    }
}
