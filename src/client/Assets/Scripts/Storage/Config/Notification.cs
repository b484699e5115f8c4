/*
 * Posts a notification to NotificationCenter carrying an int id converted from any IConvertible,
 * such as an enum value, plus an optional argument.
 */
using System;

public class Notification : BaseEvent
{
    public int Id;
    public object Arg;

    public static void Push(NotificationType type, IConvertible id)
    {
        Push<object>(type, id, null);
    }

    public static void Push<T>(NotificationType type, IConvertible id, T arg)
    {
        NotificationCenter.Instance.PostNotification(type, new Notification { Id = Convert.ToInt32(id), Arg = arg });
    }
}
