using System;

// An EventDispatcher event named by one of the NotificationEvent names, with optional data.
public class GameEvent : BaseEvent
{
    public const string Game_Account_Update = "Game_Account_Update";

    public object Data;

    public GameEvent(string type, object data = null)
    {
        Type = (NotificationEvent)Enum.Parse(typeof(NotificationEvent), type);
        Data = data;
    }
}
