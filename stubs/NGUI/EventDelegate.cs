// Stand-in for NGUI's EventDelegate: a callback, or a MonoBehaviour's method called by name, kept in lists that widgets execute in order.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    public bool oneShot;
    Callback mCallback;
    MonoBehaviour mTarget;
    string mMethodName;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public void Execute()
    {
        if (mCallback != null)
        {
            mCallback();
        }
        else if (mTarget != null)
        {
            MethodInfo m = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m.Invoke(mTarget, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    // A callback may change the list (Set, Add); the loop goes on from where it stands.
    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate d = list[i];
            d.Execute();
            if (d.oneShot && list.Remove(d))
            {
                i--;
            }
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot = false)
    {
        EventDelegate d = list.Find(e => e.mCallback == callback);
        if (d == null)
        {
            d = new EventDelegate(callback);
            d.oneShot = oneShot;
            list.Add(d);
        }
        return d;
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        list.Add(new EventDelegate(callback));
    }
}
