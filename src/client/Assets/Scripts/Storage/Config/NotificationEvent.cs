/*
 * BaseEvent carries a NotificationEvent Type that only it and its subclasses can set.
 */
using System;

public class BaseEvent
{
    public NotificationEvent Type { protected set; get; }
}
