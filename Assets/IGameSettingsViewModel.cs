/*
 * Describes a bindable settings model that extends IObservableModel. UniRx observables report
 * save, load, level load and reset requests, plus each change to volume, quality, rain, weather
 * override, slow-motion, tutorial, horde and debug options. Settable properties hold the current
 * values. Quality itself is read-only, while QualityLow, QualityMedium and QualityHigh are
 * separate settable flags.
 */
using UnityEngine;
using System;
using Foundation.Databinding.Model;

public interface IGameSettingsViewModel : IObservableModel
{
    IObservable<UniRx.Unit> WhenSaveRequest { get; }

    IObservable<UniRx.Unit> WhenLoadRequest { get; }

    IObservable<float> WhenSfxVolumeSet { get; }

    IObservable<float> WhenMusicVolumeSet { get; }

    IObservable<GraphicsQuality> WhenQualitySet { get; }

    /// <summary>
    /// Carries the SwordyLevels value to load, unlike the Unit-typed save, load and reset requests.
    /// </summary>
    IObservable<SwordyLevels> WhenLoadLevelRequest { get; }

    IObservable<UniRx.Unit> WhenResetLevelRequest { get; }

    IObservable<float> WhenRainParticleCountSet { get; }

    IObservable<bool> WhenOverrideWeatherEnabled { get; }

    IObservable<float> WhenOverrideWeatherValueSet { get; }

    IObservable<bool> WhenSlowmoEnabled { get; }

    IObservable<float> WhenSlowmoValueSet { get; }

    IObservable<bool> WhenTutorialBubbleEnabled { get; }

    IObservable<bool> WhenHordeEnabled { get; }

    IObservable<bool> WhenWeaponDamageDebugEnabled { get; }

    IObservable<bool> WhenElementalWeaponsEnabled { get; }

    float SfxVolume { get; set; }

    float MusicVolume { get; set; }

    GraphicsQuality Quality { get; }

    bool QualityLow { get; set; }

    bool QualityMedium { get; set; }

    bool QualityHigh { get; set; }

    float RainParticleCount { get; set; }

    float SlowmoValue { get; set; }

    bool TutorialBubbleEnabled { get; set; }

    bool WeaponDamageDebugEnabled { get; set; }

    bool ElementalWeaponsEnabled { get; set; }
}
