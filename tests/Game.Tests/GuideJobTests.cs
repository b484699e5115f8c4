using Xunit;

// The tutorial a new guest meets on the shipped stand-in server: the story (GuideStoryView, GuideContext's lines),
// then the parts of GuideInfo, each saved on the server (13085 -> 13086), until the guide is done and the home screen shows.
public class GuideJobTests : GameTest
{
    public GuideJobTests()
    {
        server.guideDone = false;
    }

    static bool InStory()
    {
        return GuideStoryView.instance != null && GuideStoryView.instance.gameObject.activeInHierarchy;
    }

    // The story's skip button sends the story's end at once; the next login starts at the saved part
    [Fact]
    public void SkippingTheStoryGoesOnToTheFirstPart()
    {
        Boot();
        LogInAsGuest();
        Do("click LoginBtn", "clicked LoginBtn");
        WaitFor(InStory);
        Assert.Equal(0, Singleton<GuideModel>.Instance.curStep);
        Assert.Equal(0, server.accounts[0].role.guideState);
        Do("click SkipBtn", "clicked SkipBtn");
        WaitFor(() => server.accounts[0].role.guideState == 1);
        WaitFor(() => Singleton<GuideModel>.Instance.curStep == 1);
        Commands.Run("wait 2");
        System.Console.WriteLine(Commands.Run("screen"));
    }
}
