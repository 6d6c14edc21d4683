/*
 * Holds the dev console's settings as plain fields and turns each change or button press into a
 * UniRx event. Value setters write their field and then call OnNext; Save, Load, LoadLevel and
 * ResetLevel hold no state and only fire request streams. Nothing here reads PlayerPrefs or acts
 * on a request itself: subscribers such as the PlayerPrefs storage do that work.
 */
using UnityEngine;
using UniRx;

/// <summary>
/// The settings view model bound by the dev console. Each setter stores its value and raises its
/// When stream; the members outside IGameSettingsViewModel are the binding's targets for the
/// streams that have no interface property.
/// </summary>
public class GameSettingsViewModel : ScriptableObject, IGameSettingsViewModel
{
    /// <summary>
    /// Plain Subjects, not ReactiveProperty: a subscriber receives only values set after it
    /// subscribes, and setting an unchanged value fires again.
    /// </summary>
    private readonly ISubject<Unit> _whenSaveRequest = new Subject<Unit>();
    private readonly ISubject<Unit> _whenLoadRequest = new Subject<Unit>();
    private readonly ISubject<float> _whenSfxVolumeSet = new Subject<float>();
    private readonly ISubject<float> _whenMusicVolumeSet = new Subject<float>();
    private readonly ISubject<GraphicsQuality> _whenQualitySet = new Subject<GraphicsQuality>();
    private readonly ISubject<SwordyLevels> _whenLoadLevelRequest = new Subject<SwordyLevels>();
    private readonly ISubject<Unit> _whenResetLevelRequest = new Subject<Unit>();
    private readonly ISubject<float> _whenRainParticleCountSet = new Subject<float>();
    private readonly ISubject<bool> _whenOverrideWeatherEnabled = new Subject<bool>();
    private readonly ISubject<float> _whenOverrideWeatherValueSet = new Subject<float>();
    private readonly ISubject<bool> _whenSlowmoEnabled = new Subject<bool>();
    private readonly ISubject<float> _whenSlowmoValueSet = new Subject<float>();
    private readonly ISubject<bool> _whenTutorialBubbleEnabled = new Subject<bool>();
    private readonly ISubject<bool> _whenHordeEnabled = new Subject<bool>();
    private readonly ISubject<bool> _whenWeaponDamageDebugEnabled = new Subject<bool>();
    private readonly ISubject<bool> _whenElementalWeaponsEnabled = new Subject<bool>();

    /// <summary>
    /// Start values: full volumes and rain count, a slow-motion value of 0.5, tutorial bubbles on,
    /// the rest off or zero. These private fields carry no SerializeField, so Unity does not save
    /// them into the asset.
    /// </summary>
    private float _sfxVolume = 1f;
    private float _musicVolume = 1f;
    private float _rainParticleCount = 1f;
    private float _slowmoValue = 0.5f;
    private bool _tutorialBubbleEnabled = true;
    private bool _weaponDamageDebugEnabled;
    private bool _elementalWeaponsEnabled;
    private bool _overrideWeatherEnabled;
    private float _overrideWeatherValue;
    private bool _slowmoEnabled;
    private bool _hordeEnabled;

    /// <summary>
    /// The subjects go out only as IObservable, so outside code can subscribe but not push values.
    /// </summary>
    public IObservable<Unit> WhenSaveRequest { get { return _whenSaveRequest; } }
    public IObservable<Unit> WhenLoadRequest { get { return _whenLoadRequest; } }
    public IObservable<float> WhenSfxVolumeSet { get { return _whenSfxVolumeSet; } }
    public IObservable<float> WhenMusicVolumeSet { get { return _whenMusicVolumeSet; } }
    public IObservable<GraphicsQuality> WhenQualitySet { get { return _whenQualitySet; } }
    public IObservable<SwordyLevels> WhenLoadLevelRequest { get { return _whenLoadLevelRequest; } }
    public IObservable<Unit> WhenResetLevelRequest { get { return _whenResetLevelRequest; } }
    public IObservable<float> WhenRainParticleCountSet { get { return _whenRainParticleCountSet; } }
    public IObservable<bool> WhenOverrideWeatherEnabled { get { return _whenOverrideWeatherEnabled; } }
    public IObservable<float> WhenOverrideWeatherValueSet { get { return _whenOverrideWeatherValueSet; } }
    public IObservable<bool> WhenSlowmoEnabled { get { return _whenSlowmoEnabled; } }
    public IObservable<float> WhenSlowmoValueSet { get { return _whenSlowmoValueSet; } }
    public IObservable<bool> WhenTutorialBubbleEnabled { get { return _whenTutorialBubbleEnabled; } }
    public IObservable<bool> WhenHordeEnabled { get { return _whenHordeEnabled; } }
    public IObservable<bool> WhenWeaponDamageDebugEnabled { get { return _whenWeaponDamageDebugEnabled; } }
    public IObservable<bool> WhenElementalWeaponsEnabled { get { return _whenElementalWeaponsEnabled; } }

    public float SfxVolume
    {
        get { return _sfxVolume; }
        // Field first, then OnNext, so a subscriber that reads SfxVolume inside its callback
        // already sees the new value; every setter below keeps this order.
        set { _sfxVolume = value; _whenSfxVolumeSet.OnNext(value); }
    }

    public float MusicVolume
    {
        get { return _musicVolume; }
        set { _musicVolume = value; _whenMusicVolumeSet.OnNext(value); }
    }

    /// <summary>
    /// A private setter means Quality only changes through SetQuality and so always with a
    /// WhenQualitySet event; starting at High makes QualityHigh read true before any load.
    /// </summary>
    public GraphicsQuality Quality { get; private set; } = GraphicsQuality.High;

    /// <summary>
    /// The three quality flags act as radio buttons: setting one to true selects it, and setting
    /// one to false changes nothing.
    /// </summary>
    public bool QualityLow
    {
        get { return Quality == GraphicsQuality.Low; }
        // Example: QualityLow = true sets Quality to Low and fires WhenQualitySet with Low;
        // QualityHigh then reads false though its setter never ran.
        set { if (value) SetQuality(GraphicsQuality.Low); }
    }

    public bool QualityMedium
    {
        get { return Quality == GraphicsQuality.Medium; }
        set { if (value) SetQuality(GraphicsQuality.Medium); }
    }

    public bool QualityHigh
    {
        get { return Quality == GraphicsQuality.High; }
        set { if (value) SetQuality(GraphicsQuality.High); }
    }

    public float RainParticleCount
    {
        get { return _rainParticleCount; }
        set { _rainParticleCount = value; _whenRainParticleCountSet.OnNext(value); }
    }

    public float SlowmoValue
    {
        get { return _slowmoValue; }
        set { _slowmoValue = value; _whenSlowmoValueSet.OnNext(value); }
    }

    public bool TutorialBubbleEnabled
    {
        get { return _tutorialBubbleEnabled; }
        set { _tutorialBubbleEnabled = value; _whenTutorialBubbleEnabled.OnNext(value); }
    }

    public bool WeaponDamageDebugEnabled
    {
        get { return _weaponDamageDebugEnabled; }
        set { _weaponDamageDebugEnabled = value; _whenWeaponDamageDebugEnabled.OnNext(value); }
    }

    public bool ElementalWeaponsEnabled
    {
        get { return _elementalWeaponsEnabled; }
        set { _elementalWeaponsEnabled = value; _whenElementalWeaponsEnabled.OnNext(value); }
    }

    /// <summary>
    /// The override value fires whether or not the override is enabled; the two streams are
    /// separate.
    /// </summary>
    public bool OverrideWeatherEnabled
    {
        get { return _overrideWeatherEnabled; }
        set { _overrideWeatherEnabled = value; _whenOverrideWeatherEnabled.OnNext(value); }
    }

    public float OverrideWeatherValue
    {
        get { return _overrideWeatherValue; }
        set { _overrideWeatherValue = value; _whenOverrideWeatherValueSet.OnNext(value); }
    }

    /// <summary>
    /// SlowmoEnabled, OverrideWeatherEnabled and HordeEnabled fire on both true and false, so
    /// listeners receive the new state rather than a bare trigger.
    /// </summary>
    public bool SlowmoEnabled
    {
        get { return _slowmoEnabled; }
        set { _slowmoEnabled = value; _whenSlowmoEnabled.OnNext(value); }
    }

    public bool HordeEnabled
    {
        get { return _hordeEnabled; }
        set { _hordeEnabled = value; _whenHordeEnabled.OnNext(value); }
    }

    /// <summary>
    /// Only announces the request; the PlayerPrefs work happens in subscribers, so with none
    /// subscribed Save does nothing.
    /// </summary>
    public void Save()
    {
        _whenSaveRequest.OnNext(Unit.Default);
    }

    /// <summary>
    /// Asks subscribers to reread storage; the resulting values come back through the ordinary
    /// setters, each firing its own stream.
    /// </summary>
    public void Load()
    {
        _whenLoadRequest.OnNext(Unit.Default);
    }

    /// <summary>
    /// The level travels as the event's value; this class keeps no record of which level is loaded.
    /// </summary>
    public void LoadLevel(SwordyLevels level)
    {
        _whenLoadLevelRequest.OnNext(level);
    }

    public void ResetLevel()
    {
        _whenResetLevelRequest.OnNext(Unit.Default);
    }

    /// <summary>
    /// Doesn't compare with the current Quality, which is why reselecting the same quality fires
    /// the stream again.
    /// </summary>
    private void SetQuality(GraphicsQuality value)
    {
        Quality = value;
        _whenQualitySet.OnNext(value);
    }
}
