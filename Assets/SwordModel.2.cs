using UnityEngine;

/// <summary>
/// Configures a sword through inherited WeaponModel and point-spring settings in its constructor,
/// including every hand offset, all six weapon angles, hand rotation and drag.
/// </summary>
public class SwordModel : PointSpringWeaponModel
{
    public SwordModel()
    {
        this.DeadZoneSingle = false;

        // The left and right offsets mirror each other on x (-0.5 and 0.5, then -0.25 and 0.25),
        // while the first both-hand offset sits at x 0.
        this.HandOffsetLeft = new Vector3(-0.5f, -0.1f, 0.5f);
        this.HandOffsetLeft2 = new Vector3(-0.25f, 1f, 0.9f);

        this.HandOffsetRight = new Vector3(0.5f, -0.1f, 0.5f);
        this.HandOffsetRight2 = new Vector3(0.25f, 1f, 0.9f);

        this.HandOffsetBoth = new Vector3(0, -0.1f, 0.4f);
        this.HandOffsetBoth2 = new Vector3(0.2f, 1f, 0.8f);
        this.HandOffsetBoth3 = new Vector3(0.2f, 2.1f, -0.1f);
        this.HandOffsetBoth4 = new Vector3(0.2f, 1.5f, 0.4f);

        this.WeaponAngleOne = 50;
        this.WeaponAngleOne2 = 25;

        this.WeaponAngleTwo = 35;
        this.WeaponAngleTwo2 = 15;
        // WeaponAngleTwo3 of -35 and WeaponAngleTwo4 of 150 span a much wider range than the first
        // two-hand pair of 35 and 15.
        this.WeaponAngleTwo3 = -35;
        this.WeaponAngleTwo4 = 150;

        this.HeldSpringStrength = 200f;
        this.HeldSpringDamper = 10f;

        // With DamageMultiplier 0.1 and ImpactMultiplier 0, SliceMultiplier 2 is this model's
        // largest multiplier, double LongSwordModel's 1.
        this.DamageMultiplier = 0.1f;
        this.SliceMultiplier = 2;
        this.ImpactMultiplier = 0;
        this.SlideParticleMultiplier = 1;
        this.HeldSpringMinDistance = 0;
        this.HeldSpringMaxDistance = 0;
        this.ThresholdSpeedForDamage = 10;

        // A break force of 0.3 ties with StickModel as the lowest here; LongSwordModel uses 0.5.
        this.HeldSpringBreakForce = 0.3f;

        this.ObjectSound = "Sword";
        this.SoundMaterial = "Metal";

        this.MyItemType = ItemType.Sword;
        this.MaterialType = MaterialType.Metal;

        this.HandRotationEnabled = true;
        this.HandRotateRate = 3;
        this.HandRotateMax = 60;

        this.ActionRate = 4;

        // Vector3.forward * 1.325f is (0, 0, 1.325), a shorter reach than the long sword's 2.27.
        this.EffectCubePosition = Vector3.forward * 1.325f;
        this.EffectCubeScale = new Vector3(0.5f, 0.125f, 2.2f);
        this.EffectCubeRotation = Vector3.zero;
        this.EffectMultiplier = 1;

        this.PointSpringOffsetSingle = Vector3.forward * 2.6f;
        this.PointSpringStrengthSingle = 6;
        this.PointSpringDamperSingle = 0.1f;
        this.PointSpringOffsetDual = Vector3.forward * 2.6f;
        this.PointSpringStrengthDual = 12;
        this.PointSpringDamperDual = 0.1f;

        this.DragHeld = 2;
        this.DragIdle = 1;
        this.DragAngularHeld = 0.01f;
        this.DragAngularIdle = 0.01f;
    }
}
