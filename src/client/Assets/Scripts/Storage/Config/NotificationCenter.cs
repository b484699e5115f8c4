/*
 * Routes posted events to listeners keyed by NotificationType. NotificationCenter holds C#
 * delegates in an array of sets, one per type up to End. NotificationCenterForLua holds owner and
 * LuaFunction pairs in linked lists that are created on first registration. Both reject None and
 * any value at or above End by logging an error and returning. Both let a callback change the
 * listeners during a post.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class NotificationCenter : Singleton<NotificationCenter>
{
    public NotificationCenter()
    {
        // The array field initializer runs before this body, so every slot from 0 to End-1, None
        // included, gets a set before any call.
        for (int i = 0; i < (int)NotificationType.End; ++i)
        {
            _events[i] = new HashSet<Action<BaseEvent>>();
        }
    }

    public void AddListener(NotificationType type, Action<BaseEvent> callback)
    {
        if (type <= NotificationType.None || type >= NotificationType.End)
        {
            Debug.LogError("Listen Event Out Of Bounds : " + type.ToString());
            return;
        }
        // The set ignores a delegate that is already present, so registering the same callback
        // twice still invokes it once per post.
        _events[(int)type].Add(callback);

    }

    public void RemoveListener(NotificationType type, Action<BaseEvent> callback)
    {
        if (type <= NotificationType.None || type >= NotificationType.End)
        {
            Debug.LogError("Listen Event Out Of Bounds : " + type.ToString());
            return;
        }
        // Removing a callback that was never added changes nothing.
        _events[(int)type].Remove(callback);
    }

    public void PostNotification(NotificationType type, BaseEvent evt)
    {
        if (type <= NotificationType.None || type >= NotificationType.End)
        {
            Debug.LogError("Post Event Out Of Bounds : " + type.ToString());
            return;
        }
        
        var callbacks = _events[(int)type];
        if (callbacks.Count <= 0)
        {
            return;
        }
        
        if (evt != null)
        {
            // Enumerating a copy lets a callback add or remove listeners for this type mid-post.
            // Listeners added this way are first called on the next post.
            var enumerator = new List<Action<BaseEvent>>(callbacks).GetEnumerator();
            while (enumerator.MoveNext())
            {
                enumerator.Current(evt);
            }
        }
        else
        {
            var enumerator = new List<Action<BaseEvent>>(callbacks).GetEnumerator();
            while (enumerator.MoveNext())
            {
                enumerator.Current(null);
            }
        }
    }

    /// <summary>
    /// Indexed by the integer value of NotificationType, so its length is End.
    /// </summary>
    private HashSet<Action<BaseEvent>>[] _events = new HashSet<Action<BaseEvent>>[(int)NotificationType.End];
}

public class NotificationCenterForLua : Singleton<NotificationCenterForLua>
{
    public void AddListener(NotificationType type, object owner, LuaFunction callback)
    {
        if (type <= NotificationType.None || type >= NotificationType.End)
        {
            Debug.LogError("Listen Event Out Of Bounds : " + type.ToString());
            return;
        }

        LinkedListNode<LuaCallbackInfo> node = null;
        LinkedList<LuaCallbackInfo> callbacks = null;
        // The first registration for a type creates its list.
        if (!_events.ContainsKey(type))
        {
            LuaCallbackInfo item = new LuaCallbackInfo();
            item.Owner = owner;
            item.Callback = callback;
            callbacks = new LinkedList<LuaCallbackInfo>();
            node = new LinkedListNode<LuaCallbackInfo>(item);
            callbacks.AddLast(node);
            _events.Add(type, callbacks);
        }
        else
        {

            callbacks = _events[type];
            // A linear search for the same owner and callback pair, so a duplicate registration is
            // ignored.
            for (node = callbacks.First; node != null; node = node.Next)
            {
                LuaCallbackInfo info = node.Value;
                if (info.Equals(owner,callback))
                {
                    break;
                }
            }
            if (node == null)
            {
                LuaCallbackInfo item = new LuaCallbackInfo();
                item.Owner = owner;
                item.Callback = callback;
                node = new LinkedListNode<LuaCallbackInfo>(item);
                callbacks.AddLast(node);
            }
        }
    }

    public void RemoveListener(NotificationType type, object owner,LuaFunction callback)
    {
        if (type <= NotificationType.None || type >= NotificationType.End)
        {
            Debug.LogError("Listen Event Out Of Bounds : " + type.ToString());
            return;
        }
        if (!_events.ContainsKey(type))
        {
            // Logs an error and returns when nothing was ever registered for this type.
            Debug.LogError("the event haven't register ! ");
            return;
        }
        LinkedList<LuaCallbackInfo> callbacks = _events[type];
        LinkedListNode<LuaCallbackInfo> node = null;
        for (node = callbacks.First; node != null; node = node.Next )
        {
            LuaCallbackInfo info = node.Value;
            if (info.Equals(owner,callback))
            {
                break;
            }
        }
        // Only the first matching node is removed. An emptied list stays in the dictionary.
        if(node != null)
        {
            callbacks.Remove(node);
        }
    }

    public void PostNotification(NotificationType type, BaseEvent evt)
    {
        if (type <= NotificationType.None || type >= NotificationType.End)
        {
            Debug.LogError("Post Event Out Of Bounds : " + type.ToString());
            return;
        }
        if (!_events.ContainsKey(type))
        {
            return;
        }

        LinkedList<LuaCallbackInfo> callbacks = _events[type];
        LinkedListNode<LuaCallbackInfo> node = null;

        node = callbacks.First;
        while (node != null)
        {
            LuaCallbackInfo info = node.Value;
            // Advancing before the invoke lets a callback remove its own node without breaking the
            // walk.
            node = node.Next;
            if (evt != null)
            {
                info.Invoke(evt);
            }
            else
            {
                // A null event uses the parameterless Invoke overload instead of passing null.
                info.Invoke();
            }
        }
    }

    /// <summary>
    /// Filled lazily, so a type with no registrations has no key and a post for it returns early.
    /// </summary>
    private Dictionary<NotificationType, LinkedList<LuaCallbackInfo>> _events = new Dictionary<NotificationType, LinkedList<LuaCallbackInfo>>();
}
