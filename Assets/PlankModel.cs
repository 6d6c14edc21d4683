using UnityEngine;

/// <summary>
/// Configures a plank through inherited WeaponModel fields only, with no point-spring settings.
/// Unset members such as the right-hand offsets keep WeaponModel's own values.
/// </summary>
class PlankModel : WeaponModel
{
    public PlankModel()
    {
        this.DeadZoneSingle = true;

        this.HandOffsetLeft = new Vector3(0f, 0.2f, 0.75f);
        this.HandOffsetLeft2 = new Vector3(0f, 0.2f, 0.75f);

        this.WeaponAngleTwo = 20.0f;
        this.WeaponAngleTwo2 = 20.0f;

        this.HeldSpringStrength = 20f;
        // The damper is 0 here, against 10 on the sword and long sword.
        this.HeldSpringDamper = 0f;

        this.DamageMultiplier = 1;
        this.ImpactMultiplier = 1;
        this.SlideParticleMultiplier = 1;
        this.HeldSpringMinDistance = 0;
        this.HeldSpringMaxDistance = 0;
        this.ThresholdSpeedForDamage = 10;

        this.HeldSpringBreakForce = 0.4f;

        this.ActionRate = 4;

        this.MyItemType = ItemType.Plank;
    }
}
