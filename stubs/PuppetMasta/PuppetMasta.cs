// Stands in for PuppetMasta (active ragdoll library): the game only imports the namespace.
namespace PuppetMasta
{
    // A namespace with no type is not seen by a referencing assembly.
    internal static class NamespaceMarker { }
}
