/*
 * Keeps one table from event-type strings to lists of ListenerInfo entries, and calls every entry
 * in a list when a BaseEvent with a matching Type name is dispatched. C# callers add an
 * Action<BaseEvent>. Lua callers add a LuaFunction wrapped in a closure tagged with the listener's
 * name, and that name is the only handle later used to remove it. Each add re-sorts its list so
 * Priority0 entries come first, and a removal that empties a list drops its key.
 */
using LuaInterface;
using System;
using System.Collections.Generic;


/// <summary>
/// 事件分发机制，类似于Flash AS3中的EventDispatcher，Unity原生Delegate最坑的地方在于target泄漏，
/// 这里对于Delegate的存储都不在以Action<XXX>的形式存储，而是将target和action分离存储，以避免出现这个问题
/// </summary>
public class EventDispatcher : IEventDispatcher
{
    public static readonly EventDispatcher Instance = new EventDispatcher();

    /// <summary>
    /// Null until the first add, so HasEventListener returns false before any registration.
    /// </summary>
    protected Dictionary<string, List<ListenerInfo>> _eventTable;

    public EventDispatcher()
    {

    }

    public virtual bool HasEventListener(string type)
    {
        if (_eventTable == null)
            return false;

        return _eventTable.ContainsKey(type);
    }

    public virtual void AddEventListener(string type, Action<BaseEvent> listener)
    {
        if (_eventTable == null)
            _eventTable = new Dictionary<string, List<ListenerInfo>>();

        if (!_eventTable.ContainsKey(type))
        {
            _eventTable[type] = new List<ListenerInfo>();
        }

        var priority = EventPriority.Priority1;
        // A target implementing IListenerEvent lifts the listener to Priority0. Static methods
        // have a null Target, so they stay Priority1; a null listener throws here when Target is
        // read.
        if (listener.Target is IListenerEvent)
        {
            priority = EventPriority.Priority0;
        }

        var evt = new ListenerInfo();
        evt.Delegate = listener;
        evt.Priority = priority;

        var list = _eventTable[type];
        list.Add(evt);
        // Priority0 sorts first, but DispatchEvent walks backwards. For A (Priority1) and B
        // (Priority0) the list is [B, A], and dispatch calls A, then B.
        list.Sort((a,b)=>
        {
            return a.Priority < b.Priority ? -1 : 1;
        });
    }

    public virtual void AddEventListenerForLua(string notificationType, EventListenerObj listenerObj, LuaFunction listener)
    {
        if (_eventTable == null)
            _eventTable = new Dictionary<string, List<ListenerInfo>>();

        if (!_eventTable.ContainsKey(notificationType))
        {
            _eventTable[notificationType] = new List<ListenerInfo>();
        }

        var priority = EventPriority.Priority0;

        var evt = new ListenerInfo();
        evt.Delegate = new Action<BaseEvent>((notification) =>
        {
            listener.Call(notificationType, notification);
        });
        // Tags the wrapper's target with the listener name so RemoveEventListenerForLua can find
        // the entry, because the Lua side never holds this delegate.
        evt.Delegate.Target.AddNativeRef(listenerObj.ListenerName, listener);
        evt.Priority = priority;

        var list = _eventTable[notificationType];
        list.Add(evt);
        list.Sort((a, b) =>
        {
            return a.Priority < b.Priority ? -1 : 1;
        });
    }

    public virtual void RemoveEventListener(string type, Action<BaseEvent> listener)
    {
        if (!HasEventListener(type))
        {
            return;
        }

        var list = _eventTable[type];
        var count = list.Count;
        
        // Walks backwards so RemoveAt never shifts an unchecked entry. Every entry equal to
        // listener (same method and target) is removed, not only the first.
        for (var i = count - 1; i >= 0; i--)
        {
            var evt = list[i];
            if (evt.Delegate.Equals(listener))
            {
                list.RemoveAt(i);
            }
        }

        if (list.Count <= 0)
        {
            _eventTable.Remove(type);
        }
    }

    public virtual void RemoveEventListenerForLua(string notificationType, EventListenerObj listenerObj)
    {
        if (!HasEventListener(notificationType))
        {
            return;
        }

        var list = _eventTable[notificationType];
        var count = list.Count;
        for (var i = count - 1; i >= 0; i--)
        {
            var evt = list[i];
            // Removes every entry tagged with this name, whichever LuaFunction it wraps.
            if (evt.Delegate.Target.ContainsNativeRef(listenerObj.ListenerName) == true)
            {
                list.RemoveAt(i);
            }
        }

        if (list.Count <= 0)
        {
            _eventTable.Remove(notificationType);
        }
    }

    public virtual void DispatchEvent(BaseEvent evt)
    {
        // Lists are keyed by the enum member name, so NotificationEvent.Game_Account_Update
        // reaches listeners added under "Game_Account_Update".
        if (evt == null || !HasEventListener(evt.Type.ToString()))
            return;

        var eventList = _eventTable[evt.Type.ToString()];
        for (int i = eventList.Count - 1; i >= 0; i--)
        {
            var e = eventList[i];
            var listener = e.Delegate as Action<BaseEvent>;
            if (listener == null)
                throw new Exception("EventDispatcher.DispatchEvent() error!");

            listener(evt);
        }
    }
}
