/*
 * Logging delegates that default to Unity's Debug methods and can be reassigned.
 */
using System;
using UnityEngine;

public static class Debugger
{
	public static Action<string> Log = Debug.Log;
	public static Action<string> LogError = Debug.LogError;
	public static Action<string> LogWarnning = Debug.LogWarning;
}
