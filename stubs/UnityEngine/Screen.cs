// Stand-in for the Unity engine: Screen (a 1080x1920 portrait screen).
namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }
}
