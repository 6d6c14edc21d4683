/*
 * Exposes the serialized switches through IGlobalGameSettings properties, each returning its
 * backing field unchanged. Seven properties also have setters, so those values can be changed
 * while the game runs, and any later read sees the new value.
 */
using UnityEngine;

/// <summary>
/// Build-wide switches set in the inspector on the GameManager object; the field values below are
/// the defaults of a normal build.
/// </summary>
public class GlobalGameSettingsMB : MonoBehaviour, IGlobalGameSettings
{
    /// <summary>
    /// Header only groups the fields in the inspector. Values saved on the scene object take the
    /// place of these initializers, so editing a default here does not change an object that
    /// already exists.
    /// </summary>
    [Header("Game")]
    [SerializeField] private SwordyLevels _firstLevelToLoad = SwordyLevels.ForrestCamp;
    [SerializeField] private bool _expoMode = false;
    [SerializeField] private int _startingLives = 3;
    [SerializeField] private int _deathmatchKillsToWin = 5;
    [SerializeField] private bool _showMatchResults = true;
    [SerializeField] private bool _allowTrainingMode = false;
    [SerializeField] private bool _tutorials = true;
    [SerializeField] private bool _slomoEnabled = true;
    [SerializeField] private bool _turboTime = false;

    [Header("Characters")]
    [SerializeField] private CharacterType _playerCharacterType = CharacterType.Human;
    [SerializeField] private PickupScheme _pickupScheme = PickupScheme.GrabbyHandsV3Hold;
    [SerializeField] private bool _grabActionAutoThrow = false;
    [SerializeField] private bool _bodyLocationDamage = true;
    [SerializeField] private bool _armour = false;
    [SerializeField] private bool _charactersCanCatchFire = true;
    /// <summary>
    /// Read through MinVelMagForDisableDamage, which other code may also overwrite at runtime.
    /// </summary>
    [SerializeField] private float _minVelMagForDisableDamage = 1f;

    [Header("Input")]
    [SerializeField] private bool _gamepadVibration = true;
    /// <summary>
    /// The value is a square, so the default of 0.01 corresponds to a stick length of 0.1.
    /// </summary>
    [SerializeField] private float _minSqrMagAxisInput = 0.01f;

    [Header("Gif")]
    [SerializeField] private bool _gifShadowRecord = false;
    /// <summary>
    /// With the defaults, 5 seconds at 10 frames per second comes to 50 frames.
    /// </summary>
    [SerializeField] private float _gifShadowRecordTime = 5f;
    [SerializeField] private int _gifFrameRate = 10;
    /// <summary>
    /// 320 by 180 is a 16:9 frame, so changing one side alone changes the shape.
    /// </summary>
    [SerializeField] private int _gifSizeX = 320;
    [SerializeField] private int _gifSizeY = 180;

    [Header("Debug")]
    [SerializeField] private bool _devConsole = false;
    [SerializeField] private bool _debugKeyboardCommands = false;
    [SerializeField] private bool _aiTestMode = false;
    /// <summary>
    /// A count rather than a switch; it defaults to 0.
    /// </summary>
    [SerializeField] private int _debugBotsAutoJoin = 0;
    [SerializeField] private bool _weaponDebugDamage = false;
    [SerializeField] private bool _weaponDebugSlide = false;

    [Header("Editor")]
    [SerializeField] private bool _musicInEditor = true;
    [SerializeField] private bool _instantSpawnInEditor = false;
    [SerializeField] private bool _playVideosInEditor = false;

    /// <summary>
    /// No property checks ranges, so an inspector value such as zero starting lives or a negative
    /// frame rate passes through unchanged.
    /// </summary>
    public SwordyLevels FirstLevelToLoad { get { return _firstLevelToLoad; } }
    public bool DevConsole { get { return _devConsole; } }
    public bool ExpoMode { get { return _expoMode; } }
    public int StartingLives { get { return _startingLives; } }
    public int DeathmatchKillsToWin { get { return _deathmatchKillsToWin; } }
    public bool ShowMatchResults { get { return _showMatchResults; } }
    public bool BodyLocationDamage { get { return _bodyLocationDamage; } }
    public bool Armour { get { return _armour; } }
    public PickupScheme PickupScheme { get { return _pickupScheme; } }
    public bool SlomoEnabled { get { return _slomoEnabled; } }
    public bool Tutorials { get { return _tutorials; } }
    public bool GamepadVibration { get { return _gamepadVibration; } }
    public CharacterType PlayerCharacterType { get { return _playerCharacterType; } }
    public bool AllowTrainingMode { get { return _allowTrainingMode; } }
    public bool GrabActionAutoThrow { get { return _grabActionAutoThrow; } }
    /// <summary>
    /// A setter writes the serialized field of this instance directly, so every reader of the
    /// settings sees the change from then on.
    /// </summary>
    public bool DebugKeyboardCommands { get { return _debugKeyboardCommands; } set { _debugKeyboardCommands = value; } }
    public bool AiTestMode { get { return _aiTestMode; } }
    public bool CharactersCanCatchFire { get { return _charactersCanCatchFire; } set { _charactersCanCatchFire = value; } }
    public float MinSqrMagAxisInput { get { return _minSqrMagAxisInput; } }
    public float MinVelMagForDisableDamage { get { return _minVelMagForDisableDamage; } set { _minVelMagForDisableDamage = value; } }
    public bool GifShadowRecord { get { return _gifShadowRecord; } }
    public float GifShadowRecordTime { get { return _gifShadowRecordTime; } }
    public int GifFrameRate { get { return _gifFrameRate; } }
    public int GifSizeX { get { return _gifSizeX; } }
    public int GifSizeY { get { return _gifSizeY; } }
    public bool MusicInEditor { get { return _musicInEditor; } }
    public bool InstantSpawnInEditor { get { return _instantSpawnInEditor; } }
    public bool PlayVideosInEditor { get { return _playVideosInEditor; } }
    public bool WeaponDebugDamage { get { return _weaponDebugDamage; } set { _weaponDebugDamage = value; } }
    public bool WeaponDebugSlide { get { return _weaponDebugSlide; } set { _weaponDebugSlide = value; } }
    public int DebugBotsAutoJoin { get { return _debugBotsAutoJoin; } set { _debugBotsAutoJoin = value; } }
    /// <summary>
    /// TurboTime can be turned on while the game runs through this setter, even though its default
    /// is off.
    /// </summary>
    public bool TurboTime { get { return _turboTime; } set { _turboTime = value; } }
}
