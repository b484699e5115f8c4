/*
 * Returns the name of Unity's runtime platform enum value as a string.
 */
using UnityEngine;

public static class PlatformName
{
    public static string GetPlatformName()
    {
        return Application.platform.ToString();
    }
}
