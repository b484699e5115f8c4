// Stand-in for UnityEngine's Time: game clock advanced by PlayerLoop.Step.
namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Starts at zero and changes only when code in this assembly sets it; in Unity the engine
        /// advances it each frame.
        /// </summary>
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float realtimeSinceStartup { get; internal set; }

        public static int frameCount { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }
}
