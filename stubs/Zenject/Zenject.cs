// Stands in for Zenject (dependency injection library): the game's test scripts only import the
// namespace.
namespace Zenject
{
    // A namespace with no type is not seen by a referencing assembly.
    internal static class NamespaceMarker { }
}
