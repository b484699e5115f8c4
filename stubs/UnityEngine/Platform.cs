// Stand-in for UnityEngine's platform statics (Screen, Input, Application, SystemInfo, Android bridge) and small enums; a desktop player with no device input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public enum KeyCode
    {
        Return = 13,
        Escape = 27
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase { get; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }

        /// <summary>
        /// No touches are ever reported, unlike Unity on a touch device.
        /// </summary>
        public static int touchCount { get { return 0; } }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        static bool held, pressed, released;

        /// <summary>
        /// The button index is ignored, so every mouse button reads the same state, unlike Unity,
        /// which tracks each button separately.
        /// </summary>
        public static bool GetMouseButton(int button) { return held; }
        public static bool GetMouseButtonDown(int button) { return pressed; }
        public static bool GetMouseButtonUp(int button) { return released; }

        // A finger at a point, down or up: going down is the button's press, coming up its release, seen in the next frame;
        // a finger already down only moves there (the button stays held).
        public static void Finger(Vector3 at, bool down) { mousePosition = at; pressed |= down && !held; released |= !down && held; held = down; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        // The key counts as pressed this frame, until EndFrame.
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        public static void EndFrame() { keysDown.Clear(); pressed = released = false; }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        WindowsEditor = 7
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork = 2
    }

    public static class Application
    {
        static string dataFolder;

        /// <summary>
        /// The platform is fixed, whatever machine this runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        // A fresh folder per run, like a new install (PlayerPrefs are in memory too).
        public static string persistentDataPath
        {
            get
            {
                if (dataFolder == null)
                {
                    dataFolder = Path.Combine(Path.GetTempPath(), "UnityStandIn", Environment.ProcessId.ToString());
                    Directory.CreateDirectory(dataFolder);
                }
                return dataFolder;
            }
        }

        public static event Action quitting;

        /// <summary>
        /// This only logs and raises quitting, and the process keeps running, unlike Unity, which
        /// shuts the player down.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            if (quitting != null)
            {
                quitting();
            }
        }

        /// <summary>
        /// Nothing is opened; the address is only logged.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get { return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant(); }
        }

        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    public class AndroidJavaClass : IDisposable
    {
        public AndroidJavaClass(string className)
        {
            throw new UnityException("No Java runtime here for " + className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public void Dispose()
        {
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message)
        {
        }
    }
}

namespace UnityEngine.UI
{
    internal class Placeholder
    {
    }
}

namespace UnityEngine.SceneManagement
{
    internal class Placeholder
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    internal class Placeholder
    {
    }
}
