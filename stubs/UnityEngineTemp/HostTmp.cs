// Temporary compile-only engine skeleton; replaced by stubs/UnityEngine.
namespace UnityEngine
{
    public static class Engine { public static void RunFrame(float deltaTime) { } public static void Reset() { } }
    public static class ResourcesHost { }
}
