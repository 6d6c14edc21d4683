/*
 * Describes a level: its scene name, its menu location, and whether it enables sun, wind, rain,
 * character damage and kill streaks.
 */
using UnityEngine;

public interface ILevelModel {
    Vector3 MenuLocation { get; }

    string SceneName { get; }

    bool SunEnabled { get; }

    bool WindEnabled { get; }

    bool RainEnabled { get; }

    bool CharacterDamageEnabled { get; }

    bool KillstreakEnabled { get; }
}
