// Stand-in for the Unity engine: Screen (size set by the host; 1080x1920 by default).
namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;

        internal static void Reset()
        {
            width = 1080;
            height = 1920;
        }
    }
}
