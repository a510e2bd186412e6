// Stand-in for the Unity engine: Application, and the enums ThreadPriority and SendMessageOptions.
namespace UnityEngine
{
    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public class Application
    {
        public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
        internal static void Reset() => backgroundLoadingPriority = ThreadPriority.BelowNormal;
    }
}
