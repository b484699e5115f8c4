/// <summary>
/// Carries a listener's name in a public field and has no behaviour of its own.
/// </summary>
public class EventListenerObj
{
    public string ListenerName;
}
