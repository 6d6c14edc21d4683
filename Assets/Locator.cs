/*
 * Service locator for the game's shared managers, settings and scene containers. Reads go through
 * static properties. Values are assigned by calling the setter methods on an instance, except
 * MaterialTools, whose setter is public. All instances share one set of values, so each setter
 * call replaces the value for every reader, and a property stays null until it is assigned.
 */
using Assets.Components.Effects.Blood;
using UnityEngine;

internal class Locator : ILocator
{
    #region Constructors (1) 

    /// <summary>
    /// Holds no state of its own; creating an instance only gives access to the setters.
    /// </summary>
    public Locator()
    {

    }

    #endregion Constructors 

    #region Properties (21) 

    /// <summary>
    /// Read by VibrationController for the vibration switch and by DeathmatchResults for AI test
    /// mode, so it must be set before either of them runs.
    /// </summary>
    public static IGlobalGameSettings GlobalSettings { get; private set; }

    /// <summary>
    /// Supplies tuning values such as the killstreak maximum, the minimum coins for the coin award
    /// and the life progress multiplier.
    /// </summary>
    public static IGameSettings Settings { get; private set; }

    public static IAudioManager Audio { get; private set; }

    public static IMusicManager Music { get; private set; }

    public static IUnityEvents UnityEvents { get; private set; }

    /// <summary>
    /// Tells match code whether lives are used and which deathmatch type is running.
    /// </summary>
    public static IGameState GameState { get; private set; }

    public static IWeaponFactory WeaponFactory { get; private set; }

    public static IMaterialVisualsManager Materials { get; private set; }

    /// <summary>
    /// The public setter allows assignment without a Locator instance, alongside SetMaterialTools.
    /// </summary>
    public static IMaterialTools MaterialTools { get; set; }

    public static ICalc Calc { get; private set; }

    /// <summary>
    /// Inside this class the name Time means this property. Code elsewhere that writes Time can
    /// still mean UnityEngine.Time, as VibrationController does.
    /// </summary>
    public static ITimeController Time { get; private set; }

    public static Transform TrailContainer { get; private set; }

    public static Transform WeaponContainer { get; private set; }

    public static Transform CharacterContainer { get; private set; }

    public static Transform SoulContainer { get; private set; }

    public static IImgurUpload Imgur { get; private set; }

    public static IBloodFactory Blood { get; private set; }

    public static IBotCount BotCount { get; private set; }

    public static IAiPlayerManager AiPlayerManager { get; private set; }

    public static IMenuManager MenuManager { get; private set; }

    public static IScreenResolutionController ScreenResolution { get; private set; }

    #endregion Properties 

    #region Other Methods (21) 

    /// <summary>
    /// Each setter stores its argument as given, with no null check, so passing null clears that
    /// service.
    /// </summary>
    public void SetGameSettings(IGameSettings settings)
    {
        Settings = settings;
    }

    public void SetGlobalSettings(IGlobalGameSettings settings)
    {
        GlobalSettings = settings;
    }

    public void SetAudio(IAudioManager audio)
    {
        Audio = audio;
    }

    public void SetMusic(IMusicManager music)
    {
        Music = music;
    }

    public void SetUnityEvents(IUnityEvents unityEvents)
    {
        UnityEvents = unityEvents;
    }

    public void SetGameState(IGameState state)
    {
        GameState = state;
    }

    public void SetWeaponFactory(IWeaponFactory weaponFac)
    {
        WeaponFactory = weaponFac;
    }

    public void SetMaterialVisualManager(IMaterialVisualsManager visualManager)
    {
        Materials = visualManager;
    }

    public void SetMaterialTools(IMaterialTools materialTools)
    {
        MaterialTools = materialTools;
    }

    public void SetCalc(ICalc calc)
    {
        Calc = calc;
    }

    public void SetTime(ITimeController time)
    {
        Time = time;
    }

    public void SetTrailContainer(Transform value)
    {
        TrailContainer = value;
    }

    public void SetWeaponContainer(Transform value)
    {
        WeaponContainer = value;
    }

    public void SetCharacterContainer(Transform value)
    {
        CharacterContainer = value;
    }

    public void SetSoulContainer(Transform value)
    {
        SoulContainer = value;
    }

    public void SetImgurUpload(IImgurUpload value)
    {
        Imgur = value;
    }

    public void SetBloodFactory(IBloodFactory value)
    {
        Blood = value;
    }

    public void SetBotCount(IBotCount value)
    {
        BotCount = value;
    }

    public void SetAiPlayerManager(IAiPlayerManager value)
    {
        AiPlayerManager = value;
    }

    public void SetMenuManager(IMenuManager value)
    {
        MenuManager = value;
    }

    public void SetScreenResolution(IScreenResolutionController value)
    {
        ScreenResolution = value;
    }
    #endregion Other Methods 
}
