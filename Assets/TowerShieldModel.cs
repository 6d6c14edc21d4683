using UnityEngine;

/// <summary>
/// Configures a tower shield through inherited WeaponModel and point-spring settings in its
/// constructor. It shares ShieldModel's effect cube but sets no drag, hand rotation or one-hand
/// angles, so those keep their base values.
/// </summary>
class TowerShieldModel : PointSpringWeaponModel
{
    public TowerShieldModel()
    {
        this.DeadZoneSingle = true;

        // The left, right and both offsets are identical, (0, 0.5, 0.75) and then (0, 1.5, 0.75),
        // so all three hand sets use the same pair.
        this.HandOffsetLeft = new Vector3(0f, 0.5f, 0.75f);
        this.HandOffsetLeft2 = new Vector3(0f, 1.5f, 0.75f);

        this.HandOffsetRight = new Vector3(0f, 0.5f, 0.75f);
        this.HandOffsetRight2 = new Vector3(0f, 1.5f, 0.75f);

        this.HandOffsetBoth = new Vector3(0f, 0.5f, 0.75f);
        this.HandOffsetBoth2 = new Vector3(0f, 1.5f, 0.75f);

        this.WeaponAngleTwo = 10.0f;
        this.WeaponAngleTwo2 = 40.0f;

        this.HeldSpringStrength = 200f;
        // A damper of 1 sits between StickModel's 0 and the sword's 10.
        this.HeldSpringDamper = 1f;


        this.DamageMultiplier = 0.2f;
        this.SliceMultiplier = 0;
        this.ImpactMultiplier = 2;
        this.SlideParticleMultiplier = 1;
        this.HeldSpringMinDistance = 0;
        this.HeldSpringMaxDistance = 0;

        this.ThresholdSpeedForDamage = 10;

        this.HeldSpringBreakForce = 0.4f;

        this.ObjectSound = "TowerShield";
        this.SoundMaterial = "Metal";

        this.MyItemType = ItemType.TowerShield;
        this.MaterialType = MaterialType.Metal;

        this.ActionRate = 4;

        this.EffectCubePosition = Vector3.forward * 0.2f;
        this.EffectCubeScale = new Vector3(1.2f, 0.16f, 1.75f);
        this.EffectCubeRotation = Vector3.zero;
        // EffectMultiplier 1.25 matches LongSwordModel and is nearly twice ShieldModel's 0.65 for
        // the same cube.
        this.EffectMultiplier = 1.25f;

        this.PointSpringOffsetSingle = Vector3.forward * 2.6f;
        this.PointSpringStrengthSingle = 6;
        this.PointSpringDamperSingle = 0.1f;
        this.PointSpringOffsetDual = Vector3.forward * 2.6f;
        this.PointSpringStrengthDual = 12;
        this.PointSpringDamperDual = 0.1f;
    }
}
