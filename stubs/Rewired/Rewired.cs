// Stands in for Rewired (input library): the game's test scripts only import the namespace.
namespace Rewired
{
    // A namespace with no type is not seen by a referencing assembly.
    internal static class NamespaceMarker { }
}
