using UnityEngine;

/// <summary>
/// Configures a stick through inherited WeaponModel and point-spring settings in its constructor.
/// It sets no one-hand angles, no third or fourth both-hand offsets and no drag, so those keep
/// their base values.
/// </summary>
class StickModel : PointSpringWeaponModel
{
    public StickModel()
    {
        this.DeadZoneSingle = false;

        // All three first offsets are (0, -0.2, 0.4) and all three second offsets are (0, 1, 0.8),
        // so left, right and both use the same pair.
        this.HandOffsetLeft = new Vector3(0, -0.2f, 0.4f);
        this.HandOffsetLeft2 = new Vector3(0f, 1f, 0.8f);

        this.HandOffsetRight = new Vector3(0, -0.2f, 0.4f);
        this.HandOffsetRight2 = new Vector3(0f, 1f, 0.8f);

        this.HandOffsetBoth = new Vector3(0, -0.2f, 0.4f);
        this.HandOffsetBoth2 = new Vector3(0f, 1f, 0.8f);

        this.WeaponAngleTwo = 35.0f;
        this.WeaponAngleTwo2 = 5.0f;

        this.HeldSpringStrength = 200f;
        // Strength 200 is paired with a damper of 0 here, while the sword models pair 200 with 10.
        this.HeldSpringDamper = 0;

        this.DamageMultiplier = 0.5f;
        this.SliceMultiplier = 0;
        this.ImpactMultiplier = 2;
        this.SlideParticleMultiplier = 1;
        this.HeldSpringMinDistance = 0;
        this.HeldSpringMaxDistance = 0;

        this.ThresholdSpeedForDamage = 10;

        this.HeldSpringBreakForce = 0.3f;

        this.ObjectSound = "Stick";
        this.SoundMaterial = "Wood";

        this.MyItemType = ItemType.Stick;
        this.MaterialType = MaterialType.Wood;

        // ActionRate 10 is the highest here; the other models use 4, or 6 for the shield.
        this.ActionRate = 10;

        this.EffectCubePosition = Vector3.forward * 1.1f;
        this.EffectCubeScale = new Vector3(0.15f, 0.15f, 2.8f);
        this.EffectCubeRotation = Vector3.zero;
        this.EffectMultiplier = 1;

        this.PointSpringOffsetSingle = Vector3.forward * 2.6f;
        this.PointSpringStrengthSingle = 6;
        this.PointSpringDamperSingle = 0.1f;
        this.PointSpringOffsetDual = Vector3.forward * 2.6f;
        this.PointSpringStrengthDual = 12;
        this.PointSpringDamperDual = 0.1f;
    }
}
