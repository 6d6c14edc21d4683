/*
 * Declares the tuning values the game reads while running: lives, kill streak growth and decay,
 * fuel and temperature for burning, heat shader, light and particle ranges, rain particle counts
 * and body-part damage multipliers. Most members are read-only. A few can also be set by callers
 * while running, such as KillStreakEnabled, MaxDamage, WeatherOverride, PlayerCharacterType,
 * FireCharacterDamage and WeatherMaxRainParticles.
 */
using UnityEngine;

public interface IGameSettings
{
    int MaxLives { get; }

    bool KillStreakEnabled { get; set; }

    float MaxDamage { get; set; }

    int MinCoinsForCrown { get; }

    bool ShowDamageDebug { get; set; }
    
    bool WeatherOverride { get; set; }

    bool SlowmoOnHitPrediction { get; }

    float CharacterHealth { get; }

	CharacterType PlayerCharacterType{ get; set; }

    float MatchProgressLifeTotalMultiplier { get; }

    float KillStreakTotalCount { get; }

    float KillStreakMaxTotal { get; }

    float MaxKillStreakAddStep { get; }

    EaseType KillStreakStepEase { get; } 

    float KillStreakDecayStep { get; }

    float FuelPerKillMin { get; }

    float FuelPerKillMax { get; }

    float FuelMatchProgressMultiplier { get; }

    float FuelMax { get; }

    float FuelBurnRatePerSec { get; }

    float FuelDecayRatePerSec { get; }

    float TempPerKillMin { get; }

    float TempPerKillMax { get; }

    float TempMatchProgressMultiplier { get; }

    float IgniteTemp { get; }

    EaseType TempDecayEase { get; }

    float TempFireAddPerSec { get; }

    float TempMax { get; }

    /// <summary>
    /// Decay rates come as a min/max pair for the active case and a second pair for the disabled
    /// case.
    /// </summary>
    float TempDecayPerSecMinActive { get; }

    float TempDecayPerSecMaxActive { get; }

    float TempDecayPerSecMinDisabled { get; }

    float TempDecayPerSecMaxDisabled { get; }

    float ShaderMaxTemp { get; }

    EaseType ShaderTempEase { get; }

    float TempLightMaxRange { get; }

    float TempLightMaxIntensity { get; }

    float FireParticlesMin { get; }

    float FireParticlesMax { get; }

    float HeatParticlesMin { get; }

    float HeatParticlesMax { get; }

    float MaxFuelUnits { get; }

    float FireCharacterDamage{ get; set; }

    float FireCharacterBurnRateMultiplier { get; set; }

    float TransferedTemperatureMultiplier { get; }

    /// <summary>
    /// This is the only settable rain count; the High, Med and Low variants below are read-only.
    /// </summary>
    float WeatherMaxRainParticles { get; set; }

    float WeatherMaxRainParticlesHigh { get; }

    float WeatherMaxRainParticlesMed { get; }

    float WeatherMaxRainParticlesLow { get; }

    /// <summary>
    /// Four read-only multipliers, one each for head, arm, torso and leg hits.
    /// </summary>
    float HumanBodyLocationDamageMultiHead { get; }

    float HumanBodyLocationDamageMultiArm { get; }

    float HumanBodyLocationDamageMultiTorso { get; }

    float HumanBodyLocationDamageMultiLeg { get; }

    float CorpseDelayMinTime { get; }
}
