// Stand-in for PlayMaker: its action namespace, imported by a file that uses nothing from it.
namespace HutongGames.PlayMaker.Actions
{
    internal static class NamespaceMarker
    {
    }
}
