/*
 * Event built from a type name parsed into NotificationEvent; a name that matches no member
 * throws.
 */
using System;

public class GameEvent : BaseEvent
{
    public const string Game_Account_Update = "Game_Account_Update";

    public GameEvent(string type, object data = null)
    {
        Type = (NotificationEvent)Enum.Parse(typeof(NotificationEvent), type);
    }
}
