/*
 * Runs actions after a delay. addDelayTime stores each action with its due time under a new
 * integer flag, creating one runner object on first use. The runner's Update calls each due action
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 延时调用
/// </summary>
public class TimeUtil : MonoBehaviour
{
    static TimeUtil runner;
    static int lastFlag;
    static Dictionary<int, KeyValuePair<float, Action>> timers = new Dictionary<int, KeyValuePair<float, Action>>();

    public static int addDelayTime(float delay, Action call)
    {
        if (runner == null)
        {
            runner = new GameObject("TimeUtil").AddComponent<TimeUtil>();
        }
        // Flags start at 1 and rise by one per call, so removeTime with a returned flag cancels
        // only that timer.
        timers[++lastFlag] = new KeyValuePair<float, Action>(Time.time + delay, call);
        return lastFlag;
    }

    public static void removeTime(int flag)
    {
        timers.Remove(flag);
    }

    void Update()
    {
        // Keys are copied first so callbacks may add or remove timers during the loop; an entry
        // removed by an earlier callback fails TryGetValue and is skipped.
        foreach (int flag in new List<int>(timers.Keys))
        {
            KeyValuePair<float, Action> timer;
            if (timers.TryGetValue(flag, out timer) && timer.Key <= Time.time)
            {
                // Removal comes before the call, so a throwing action is not retried.
                timers.Remove(flag);
                timer.Value();
            }
        }
    }
}
