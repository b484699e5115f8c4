using System;
using UnityEngine;

// The game's log calls (Debugger.Log("..."), Debugger.Log.Invoke("...")), written through Debug.
public static class Debugger
{
    public static Action<string> Log = Debug.Log;
    public static Action<string> LogError = Debug.LogError;
    public static Action<string> LogWarnning = Debug.LogWarning;
}
