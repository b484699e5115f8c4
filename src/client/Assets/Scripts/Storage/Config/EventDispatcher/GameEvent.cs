using System;

// An EventDispatcher event named by one of the NotificationEvent names (the data callers pass is not read).
public class GameEvent : BaseEvent
{
    public const string Game_Account_Update = "Game_Account_Update";

    public GameEvent(string type, object data = null)
    {
        Type = (NotificationEvent)Enum.Parse(typeof(NotificationEvent), type);
    }
}
