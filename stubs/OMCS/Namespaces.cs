// Stand-in for the OMCS namespaces that the program's files import without using any type from them
// (using OMCS / OMCS.Passport / OMCS.Engine.Paint). A namespace is only seen from
// another assembly when it holds a type, so each holds one marker type of its own.
namespace OMCS
{
    internal static class NamespaceMarker
    {
    }
}

namespace OMCS.Passport
{
    internal static class NamespaceMarker
    {
    }
}

namespace OMCS.Engine.Paint
{
    internal static class NamespaceMarker
    {
    }
}
