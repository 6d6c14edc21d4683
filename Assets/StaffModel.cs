using UnityEngine;

/// <summary>
/// Configures a staff through inherited WeaponModel fields only. It has no point-spring settings,
/// and its right-hand and later both-hand offsets keep WeaponModel's values.
/// </summary>
class StaffModel : WeaponModel
{
    public StaffModel()
    {
        this.DeadZoneSingle = true;

        this.HandOffsetLeft = new Vector3(0f, 0.7f, 0.6f);
        this.HandOffsetLeft2 = new Vector3(0f, 2f, 0.6f);

        this.WeaponAngleTwo = 10.0f;
        this.WeaponAngleTwo2 = 10.0f;

        this.HeldSpringStrength = 4f;
        this.HeldSpringDamper = 0.1f;

        this.DamageMultiplier = 2;
        this.SliceMultiplier = 0;
        this.ImpactMultiplier = 2;
        this.SlideParticleMultiplier = 1;
        this.HeldSpringMinDistance = 0;
        this.HeldSpringMaxDistance = 0;

        // ThresholdSpeedForDamage 75 is far above the 10 set by every other model here, and
        // DamageMultiplier 2 is also the highest.
        this.ThresholdSpeedForDamage = 75;

        this.HeldSpringBreakForce = 0.6f;

        this.ObjectSound = "Staff";
        this.SoundMaterial = "Wood";

        Debug.LogError("Not setup");
        this.MaterialType = MaterialType.Wood;

        this.ActionRate = 4;

        // Centre (0, 0, 3) with a z scale of 6 makes this the longest effect cube of these models.
        this.EffectCubePosition = Vector3.forward * 3f;
        this.EffectCubeScale = new Vector3(0.175f, 0.175f, 6f);
        this.EffectCubeRotation = Vector3.zero;
        this.EffectMultiplier = 0.6f;

        this.MyItemType = ItemType.Staff;
    }
}
