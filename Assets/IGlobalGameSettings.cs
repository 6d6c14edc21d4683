/// <summary>
/// Holds the global switches and values the game starts from: the first level, dev console and expo
/// modes, starting lives and kills to win, the pickup scheme, tutorials, vibration, a minimum
/// squared axis input magnitude, GIF shadow recording time, rate and size, editor-only options and
/// debug toggles. Most members are read-only. DebugKeyboardCommands, CharactersCanCatchFire,
/// MinVelMagForDisableDamage, WeaponDebugDamage, WeaponDebugSlide, DebugBotsAutoJoin and TurboTime
/// can also be set.
/// </summary>
public interface IGlobalGameSettings
{
    SwordyLevels FirstLevelToLoad { get; }

    bool DevConsole{ get; }

    bool ExpoMode { get; }

    int StartingLives { get; }

    int DeathmatchKillsToWin { get; }

    bool ShowMatchResults { get; }

    bool BodyLocationDamage { get; }

    bool Armour { get; }

    PickupScheme PickupScheme { get; }

    bool SlomoEnabled { get; }

    bool Tutorials { get; }

    bool GamepadVibration { get; }

    CharacterType PlayerCharacterType { get; }

    bool AllowTrainingMode { get; }

    bool GrabActionAutoThrow { get; }

    bool DebugKeyboardCommands { get; set; }

    // bots bots
    bool AiTestMode { get; }

    bool CharactersCanCatchFire { get; set; }

    float MinSqrMagAxisInput { get; }

    // Sometimes we want to spawn and avoid an immediate death -- less confusing for a controller to respawn.
    float MinVelMagForDisableDamage { get; set; }

    bool GifShadowRecord { get; }

    float GifShadowRecordTime { get; }

    int GifFrameRate { get; }

    int GifSizeX { get; }

    int GifSizeY { get; }

    bool MusicInEditor { get; }

    bool InstantSpawnInEditor { get; }

    bool PlayVideosInEditor { get; }

    bool WeaponDebugDamage { get; set; }

    bool WeaponDebugSlide { get; set; }

    int DebugBotsAutoJoin { get; set; }

    bool TurboTime { get; set; }
}
