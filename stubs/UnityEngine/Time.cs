// Stand-in for the Unity engine: game time in fixed frames of 0.02 s, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        const float frame = 0.02f;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        /// <summary>
        /// Unity lets scripts set fixedDeltaTime; here it is always the 0.02 s frame.
        /// </summary>
        public static float fixedDeltaTime { get { return frame; } }

        internal static void Advance()
        {
            deltaTime = frame * timeScale;
            time += deltaTime;
            realtimeSinceStartup += frame;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = 0f;
            time = 0f;
            realtimeSinceStartup = 0f;
        }
    }
}
