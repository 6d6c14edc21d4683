/*
 * Holds inspector-tuned rumble settings: a time, strength and curve for each event, plus a
 * multiplier for each group. VibrationController reads them when it starts routines and when it
 * sends levels to the device.
 */
using UnityEngine;

public class VibrationValues : MonoBehaviour
{
    [Header("WEAPON")]
    public float WeaponMultiplier = 1f;

    [Header("Weapon Hit Environment")]
    public float WeaponHitEnvironmentTime = 0.1f;
    public float WeaponHitEnvironmentMultiplier = 1f;
    /// <summary>
    /// Weapon hit calls pass the curve through unchanged; only time and strength are scaled by hit
    /// strength.
    /// </summary>
    public AnimationCurve WeaponHitEnvironmentCurve;

    [Header("Weapon Hit Weapon")]
    public float WeaponHitWeaponTime;
    public float WeaponHitWeaponMultiplier;
    public AnimationCurve WeaponHitWeaponCurve;

    [Header("Weapon Hit Character")]
    public float WeaponHitCharacterTime;
    public float WeaponHitCharacterMultiplier;
    public AnimationCurve WeaponHitCharacterCurve;

    [Header("ITEM")]
    public float ItemMultiplier = 1f;

    [Header("Item Pickup")]
    public float ItemPickupTime = 0.1f;
    public float ItemPickupMultiplier = 0.5f;
    public AnimationCurve ItemPickupCurve;

    [Header("Item Drop")]
    public float ItemDropTime = 0.1f;
    public float ItemDropMultiplier = 0.5f;
    public AnimationCurve ItemDropCurve;

    [Header("Coin Pickup")]
    public float CoinPickupTime = 0.5f;
    public float CoinPickupMultiplier = 0.5f;
    public AnimationCurve CoinPickupCurve;

    [Header("CHARACTER")]
    public float CharacterMultiplier = 1f;

    [Header("Humanoid Damage")]
    public float HumanoidDamageMultiplier = 1f;
    /// <summary>
    /// Damage rumble always lasts this long, whatever the hit.
    /// </summary>
    public float HumanoidDamageTime = 0.33f;
    public AnimationCurve HumanoidDamageCurve;

    [Header("SOUL")]
    public float SoulMultiplier = 1f;

    [Header("Soul Spawn")]
    public float SoulSpawnMultiplier = 0.33f;
    public float SoulSpawnTime = 2f;
    public AnimationCurve SoulSpawnCurve;

    [Header("Soul Incarnate")]
    [Tooltip("Soul to character transition (RESPAWN)")]
    public float SoulIncarnateMultiplier = 1f;
    [Tooltip("Soul to character transition (RESPAWN)")]
    public float SoulIncarnateTime = 0.5f;
    [Tooltip("Soul to character transition (RESPAWN)")]
    public AnimationCurve SoulIncarnateCurve;

    [Header("Soul Disincarnate")]
    [Tooltip("Character to soul transition (DEATH / SOUL SPAWN)")]
    public float SoulDisincarnateMultiplier = 0.5f;
    [Tooltip("Character to soul transition (DEATH / SOUL SPAWN)")]
    public float SoulDisincarnateTime = 1f;
    [Tooltip("Character to soul transition (DEATH / SOUL SPAWN)")]
    public AnimationCurve SoulDisincarnateCurve;

}
