/*
 * Weapon settings on top of the usable-item settings: dead-zone flags for single and dual use, six
 * weapon angles, damage, slice and impact multipliers, a velocity cap, a speed threshold for
 * damage beside the collision threshold, hand rotation, action rate, and base and hurt colors.
 */
using UnityEngine;

public interface IWeaponModel : IVisualMaterialModel, IPickupInfo, IUsableItemModel {
    bool DeadZoneSingle { get; }
    bool DeadZoneDual { get; }
    
    float WeaponAngleOne { get; }
    float WeaponAngleOne2 { get; }
    float WeaponAngleTwo { get; }
    float WeaponAngleTwo2 { get; }
    float WeaponAngleTwo3 { get; }
    float WeaponAngleTwo4 { get; }
    
    float DamageMultiplier { get; }
    float SliceMultiplier { get; }
    float ImpactMultiplier { get; }
    float MaxVelocity { get; }
    float ThresholdSpeedForDamage { get; }

    float HandRotateMax { get; }
    float HandRotateRate { get; }
    float ActionRate { get; }

    Color BaseColor { get; }
    Color HurtColor { get; }
}
