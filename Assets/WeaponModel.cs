/*
 * Holds the weapon tuning that the controllers read. The constructor sets held-item defaults, a
 * top speed of 100 and hand rotation off, and the internal setters let code in the same assembly
 * fill in the rest. MaxVelocity is the cap applied by LimitVelocity, and ActionRate is the
 * per-second step used by SmoothActionInputs. The dead-zone flags decide whether the hammer needs
 * input before pointing.
 */
using UnityEngine;

public class WeaponModel : UsableItemModel, IWeaponModel
{
    public float MaxVelocity { get; private set; }
    public float SliceMultiplier { get; protected set; }

    public WeaponModel()
    {
        HeldType = HeldType.Held;

        MaxVelocity = 100;

        HandRotationEnabled = false;
        HandRotateMax = 90;
        HandRotateRate = 1;
        HandOffsetBase = Vector3.zero;
    }

    public bool DeadZoneSingle { get; internal set; }
    public bool DeadZoneDual { get; internal set; }
    public float WeaponAngleOne { get; internal set; }
    public float WeaponAngleOne2 { get; internal set; }
    public float WeaponAngleTwo { get; internal set; }
    public float WeaponAngleTwo2 { get; internal set; }
    public float WeaponAngleTwo3 { get; internal set; }
    public float WeaponAngleTwo4 { get; internal set; }
    public float DamageMultiplier { get; internal set; }
    public float ImpactMultiplier { get; internal set; }
    public float ThresholdSpeedForDamage { get; internal set; }
    public float ActionRate { get; internal set; }
    public Color BaseColor { get; internal set; }
    public Color HurtColor { get; internal set; }
}
