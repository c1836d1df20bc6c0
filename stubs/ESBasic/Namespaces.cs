// Stand-in for the ESBasic namespace that the program's files import without using any type from it
// (using ESBasic.Security). A namespace is only seen from another assembly when it holds a type, so it holds one
// marker type.
namespace ESBasic.Security
{
    internal static class NamespaceMarker
    {
    }
}
