// Stands in for PathologicalGames (PoolManager object pooling library): the game only imports the
// namespace.
namespace PathologicalGames
{
    // A namespace with no type is not seen by a referencing assembly.
    internal static class NamespaceMarker { }
}
