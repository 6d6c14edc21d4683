using UnityEngine;
using System;
using Foundation.Databinding.Model;

/// <summary>
/// Databinding view model for the settings menu, where each setter raises its matching When stream
/// so listeners apply the change.
/// </summary>
public interface IGameSettingsViewModel : IObservableModel
{
    UniRx.IObservable<UniRx.Unit> WhenSaveRequest { get; }

    UniRx.IObservable<UniRx.Unit> WhenLoadRequest { get; }

    UniRx.IObservable<float> WhenSfxVolumeSet { get; }

    UniRx.IObservable<float> WhenMusicVolumeSet { get; }

    /// <summary>
    /// Quality is read-only, and the QualityLow, QualityMedium and QualityHigh flags act as radio
    /// options that set it.
    /// </summary>
    UniRx.IObservable<GraphicsQuality> WhenQualitySet { get; }

    UniRx.IObservable<SwordyLevels> WhenLoadLevelRequest { get; }

    UniRx.IObservable<UniRx.Unit> WhenResetLevelRequest { get; }

    UniRx.IObservable<float> WhenRainParticleCountSet { get; }

    /// <summary>
    /// The weather override has separate enable and value streams, so the value can change while
    /// the override is off.
    /// </summary>
    UniRx.IObservable<bool> WhenOverrideWeatherEnabled { get; }

    UniRx.IObservable<float> WhenOverrideWeatherValueSet { get; }

    UniRx.IObservable<bool> WhenSlowmoEnabled { get; }

    UniRx.IObservable<float> WhenSlowmoValueSet { get; }

    UniRx.IObservable<bool> WhenTutorialBubbleEnabled { get; }

    UniRx.IObservable<bool> WhenHordeEnabled { get; }

    UniRx.IObservable<bool> WhenWeaponDamageDebugEnabled { get; }

    UniRx.IObservable<bool> WhenElementalWeaponsEnabled { get; }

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
