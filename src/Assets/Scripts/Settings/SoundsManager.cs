/// <summary>
/// 音效通知
/// </summary>
public class SoundsManager
{
    /// <summary>
    /// Starts listening for sound notifications as soon as the single instance is created. It
    /// records the current music and sound names and plays nothing itself.
    /// </summary>
    public static readonly SoundsManager instance = new SoundsManager();

    public bool isMuteMusic;
    public bool isMuteSound;
    public string music;
    public string sound;

    SoundsManager()
    {
        NotificationCenter.Instance.AddListener(NotificationType.Sounds, OnSounds);
    }

    void OnSounds(BaseEvent evt)
    {
        Notification msg = (Notification)evt;
        switch ((SoundsEvent)msg.Id)
        {
            case SoundsEvent.PlayMusic:
                // The as cast gives null when the argument is not a string.
                music = msg.Arg as string;
                break;
            case SoundsEvent.StopMusic:
                music = null;
                break;
            case SoundsEvent.PlaySound:
                // A muted sound is dropped, while music names are stored whatever isMuteMusic
                // says.
                if (!isMuteSound)
                {
                    sound = msg.Arg as string;
                }
                break;
        }
    }
}
