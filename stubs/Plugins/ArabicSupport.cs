// Stand-in for the ArabicSupport plug-in: the game's files only import its namespace and call
// nothing in it, so the namespace is all there is.
namespace ArabicSupport
{
    internal static class NamespaceMarker { }
}
