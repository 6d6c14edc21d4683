/*
 * Mirrors the settings view model to PlayerPrefs in both directions. Load copies stored keys into
 * the view model's properties, and the subscriptions copy every later property change back into
 * PlayerPrefs. Dispose ends the link, and after it changes are no longer stored.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

/// <summary>
/// Keeps the settings view model in PlayerPrefs: the constructor pushes every stored value into
/// the view model, then each change is stored and a save request writes them to disk. Values never
/// stored are left at the view model's defaults.
/// </summary>
public class GameSettingsStoragePlayerPrefs : IGameSettingsStorage
{
    /// <summary>
    /// Keys for the eight persisted settings; the weather override, slow-motion toggle and horde
    /// flag have none, so they start each run at the view model's own values.
    /// </summary>
    private const string SfxVolumeKey = "Settings.SfxVolume";
    private const string MusicVolumeKey = "Settings.MusicVolume";
    private const string QualityKey = "Settings.Quality";
    private const string RainParticleCountKey = "Settings.RainParticleCount";
    private const string SlowmoValueKey = "Settings.SlowmoValue";
    private const string TutorialBubbleKey = "Settings.TutorialBubbleEnabled";
    private const string WeaponDamageDebugKey = "Settings.WeaponDamageDebugEnabled";
    private const string ElementalWeaponsKey = "Settings.ElementalWeaponsEnabled";

    private readonly IGameSettingsViewModel _settings;
    private readonly List<IDisposable> _subs = new List<IDisposable>();

    public GameSettingsStoragePlayerPrefs(IGameSettingsViewModel settings)
    {
        _settings = settings;
        // Load runs before the subscriptions exist, so the values it pushes raise the view model's
        // streams without being written straight back.
        Load();

        _subs.Add(settings.WhenSfxVolumeSet.Subscribe(x => PlayerPrefs.SetFloat(SfxVolumeKey, x)));
        _subs.Add(settings.WhenMusicVolumeSet.Subscribe(x => PlayerPrefs.SetFloat(MusicVolumeKey, x)));
        // Stored as the enum's integer, so renumbering GraphicsQuality changes what existing
        // stored values mean.
        _subs.Add(settings.WhenQualitySet.Subscribe(x => PlayerPrefs.SetInt(QualityKey, (int)x)));
        _subs.Add(settings.WhenRainParticleCountSet.Subscribe(x => PlayerPrefs.SetFloat(RainParticleCountKey, x)));
        _subs.Add(settings.WhenSlowmoValueSet.Subscribe(x => PlayerPrefs.SetFloat(SlowmoValueKey, x)));
        _subs.Add(settings.WhenTutorialBubbleEnabled.Subscribe(x => SetBool(TutorialBubbleKey, x)));
        _subs.Add(settings.WhenWeaponDamageDebugEnabled.Subscribe(x => SetBool(WeaponDamageDebugKey, x)));
        _subs.Add(settings.WhenElementalWeaponsEnabled.Subscribe(x => SetBool(ElementalWeaponsKey, x)));
        _subs.Add(settings.WhenSaveRequest.Subscribe(x => PlayerPrefs.Save()));
        // A later load request runs while subscribed: each setter in Load fires its stream and
        // stores the same value again, leaving PlayerPrefs as it was.
        _subs.Add(settings.WhenLoadRequest.Subscribe(x => Load()));
    }

    public void Dispose()
    {
        _subs.ForEach(x => x.Dispose());
        _subs.Clear();
    }

    private void Load()
    {
        if (PlayerPrefs.HasKey(SfxVolumeKey))
            _settings.SfxVolume = PlayerPrefs.GetFloat(SfxVolumeKey);
        if (PlayerPrefs.HasKey(MusicVolumeKey))
            _settings.MusicVolume = PlayerPrefs.GetFloat(MusicVolumeKey);
        if (PlayerPrefs.HasKey(QualityKey))
        {
            // Only the flag equal to the stored quality is set true; with GameSettingsViewModel
            // the false assignments are ignored, so one SetQuality call results, and a number
            // matching no quality changes nothing.
            var quality = (GraphicsQuality)PlayerPrefs.GetInt(QualityKey);
            _settings.QualityLow = quality == GraphicsQuality.Low;
            _settings.QualityMedium = quality == GraphicsQuality.Medium;
            _settings.QualityHigh = quality == GraphicsQuality.High;
        }
        if (PlayerPrefs.HasKey(RainParticleCountKey))
            _settings.RainParticleCount = PlayerPrefs.GetFloat(RainParticleCountKey);
        if (PlayerPrefs.HasKey(SlowmoValueKey))
            _settings.SlowmoValue = PlayerPrefs.GetFloat(SlowmoValueKey);
        if (PlayerPrefs.HasKey(TutorialBubbleKey))
            _settings.TutorialBubbleEnabled = PlayerPrefs.GetInt(TutorialBubbleKey) == 1;
        if (PlayerPrefs.HasKey(WeaponDamageDebugKey))
            _settings.WeaponDamageDebugEnabled = PlayerPrefs.GetInt(WeaponDamageDebugKey) == 1;
        if (PlayerPrefs.HasKey(ElementalWeaponsKey))
            _settings.ElementalWeaponsEnabled = PlayerPrefs.GetInt(ElementalWeaponsKey) == 1;
    }

    private static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
