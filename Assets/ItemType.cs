/// <summary>
/// Every value is one bit, so items can be combined into masks, for example Axe | Dagger = 10.
/// </summary>
[System.Flags]
public enum ItemType {
    /// <summary>
    /// None is bit 1, not 0, so it is a flag of its own and does not mean an empty mask.
    /// </summary>
    None = 1, //1

    // Weapons 						  // *2
    Axe = 2,
    ChainBall = 4,
    Dagger = 8,
    Drum = 16,
    Fist = 32,
    GreatHammer = 64,
    GreatSword = 128,
    Hammer = 256,
    Knife = 512,
     
    /// <summary>
    /// Lever is a usable item and sits among the weapons in this list.
    /// </summary>
    Lever = 1024,
    LongSword = 2048,
    Plank = 4096,
    Shield = 8192,
    ShortSword = 16384,
    Spear = 32768,
    Staff = 65536,
    Stick = 131072,
    Sword = 262144,
    TowerShield = 524288,
    TwoHandedSword = 1048576,
    LightSaber = 2097152,
    /// <summary>
    /// Add new types at the next power of two, 16777216.
    /// </summary>
    Cleaver = 4194304,
    /// <summary>
    /// Damage that no weapon dealt (hazards, falls).
    /// </summary>
    Osha = 8388608,
}
