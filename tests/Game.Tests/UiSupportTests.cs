using Xunit;

public class UiSupportTests
{
    [Fact]
    public void SoundPushReachesSoundsManagerThroughNotificationCenter()
    {
        SoundsManager sounds = SoundsManager.instance;
        Notification.Push<string>(NotificationType.Sounds, (int)SoundsEvent.PlayMusic, "scene music01");
        Notification.Push(NotificationType.Sounds, SoundsEvent.PlaySound, "clickBtn");
        Assert.Equal("scene music01", sounds.music);
        Assert.Equal("clickBtn", sounds.sound);

        Notification.Push(NotificationType.Sounds, SoundsEvent.StopMusic);
        Assert.Null(sounds.music);
    }

    [Fact]
    public void Md5SumIsLowerHexOfUtf8()
    {
        Assert.Equal("e10adc3949ba59abbe56e057f20f883e", Md5.Md5Sum("123456"));
    }
}
