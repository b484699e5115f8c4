using UnityEngine;

// The device name sent when entering a game server.
public static class PlatformName
{
    public static string GetPlatformName()
    {
        return Application.platform.ToString();
    }
}
