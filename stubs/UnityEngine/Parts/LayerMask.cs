// Stands in for the Unity engine: layer names. Unity's built-in layers plus a fixed table of the user layers the game names.
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Character", "CharacterInteraction", "CharacterLocations", "Enemy", "Environment", "Object", "Obstacle",
            "Stairs", "Weapon", "WeaponVolume", "Breakable"
        };

        /// <summary>
        /// The layer's number, or -1 for a name that is not in the table.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(Names, layerName);
        }
    }
}
