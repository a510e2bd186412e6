// Stand-in for the Unity engine: Time (advanced by Engine.RunFrame).
namespace UnityEngine
{
    public class Time
    {
        private static float s_timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get => s_timeScale; set => s_timeScale = value < 0f ? 0f : value; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * s_timeScale;
            time += deltaTime;
            // This sums the frame steps passed in, unlike Unity, which reads the wall clock.
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            realtimeSinceStartup = 0f;
            frameCount = 0;
            s_timeScale = 1f;
        }
    }
}
