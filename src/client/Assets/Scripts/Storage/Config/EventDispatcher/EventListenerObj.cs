// A Lua listener's handle for EventDispatcher: its name keys the Lua function kept on the listening delegate.
public class EventListenerObj
{
    public string ListenerName;
}
