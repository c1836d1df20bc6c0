// Stand-in for the ESBasic namespaces that the program's files import without using any type from them
// (using ESBasic.Network / .Security / .Threading / .Sockets). A namespace is only seen from another assembly
// when it holds a type, so each holds one marker type of its own.
namespace ESBasic.Network
{
    internal static class NamespaceMarker
    {
    }
}

namespace ESBasic.Security
{
    internal static class NamespaceMarker
    {
    }
}

namespace ESBasic.Threading
{
    internal static class NamespaceMarker
    {
    }
}

namespace ESBasic.Sockets
{
    internal static class NamespaceMarker
    {
    }
}
