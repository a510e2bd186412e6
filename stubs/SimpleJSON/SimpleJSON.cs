// Stand-in for the SimpleJSON plug-in: a file imports its namespace and uses nothing from it.
namespace SimpleJSON
{
    internal static class NamespaceMarker
    {
    }
}
