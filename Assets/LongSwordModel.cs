/*
 * Configures a long sword by assigning inherited WeaponModel and point-spring settings in its
 * constructor. It has no behaviour of its own, so every value is in place as soon as the object
 * exists.
 */
using UnityEngine;

class LongSwordModel : PointSpringWeaponModel
{
    public LongSwordModel()
    {
        this.HeldType = HeldType.Held;
        this.DeadZoneSingle = true;
        this.DeadZoneDual = true;

        // The first left, right and both-hand offsets are all (0, 0, 0.4). Only the second offsets
        // and both-hand offsets 3 and 4 differ between hands.
        this.HandOffsetLeft = new Vector3(0, -0.0f, 0.4f);
        this.HandOffsetLeft2 = new Vector3(0f, 1f, 0.8f);

        this.HandOffsetRight = new Vector3(0, -0.0f, 0.4f);
        this.HandOffsetRight2 = new Vector3(0f, 1f, 0.8f);

        this.HandOffsetBoth = new Vector3(0, -0.0f, 0.4f);
        this.HandOffsetBoth2 = new Vector3(0.2f, 0.8f, 0.8f);
        this.HandOffsetBoth3 = new Vector3(0.2f, 2.1f, -0.1f);
        this.HandOffsetBoth4 = new Vector3(0.2f, 1.5f, 0.4f);

        this.WeaponAngleOne = 50;
        this.WeaponAngleOne2 = 45;

        this.WeaponAngleTwo = 50;
        this.WeaponAngleTwo2 = 30;
        this.WeaponAngleTwo3 = -35;
        this.WeaponAngleTwo4 = 135;

        this.HeldSpringStrength = 200f;
        this.HeldSpringDamper = 10f;

        this.DamageMultiplier = 0.2f;
        this.SliceMultiplier = 1;
        // ImpactMultiplier is 0 while SliceMultiplier is 1, giving this blade the same zero impact
        // value as SwordModel.
        this.ImpactMultiplier = 0;
        this.SlideParticleMultiplier = 1;
        this.HeldSpringMinDistance = 0;
        this.HeldSpringMaxDistance = 0;
        this.ThresholdSpeedForDamage = 10;

        this.HeldSpringBreakForce = 0.5f;

        this.ObjectSound = "LongSword";
        this.SoundMaterial = "Metal";

        this.MyItemType = ItemType.LongSword;
        this.MaterialType = MaterialType.Metal;

        this.HandRotationEnabled = true;
        this.HandRotateRate = 1.5f;
        this.HandRotateMax = 60;

        this.ActionRate = 4;

        // Vector3.forward * 2.27f is (0, 0, 2.27), along the local z axis. The cube's 3.5 z scale
        // is its longest side.
        this.EffectCubePosition = Vector3.forward * 2.27f;
        this.EffectCubeScale = new Vector3(0.365f, 0.1f, 3.5f);
        this.EffectCubeRotation = Vector3.zero;
        this.EffectMultiplier = 1.25f;

        // The single and dual offsets are both (0, 0, 2.6). The dual strength of 12 is twice the
        // single 6, and the damper stays 0.1 for both.
        this.PointSpringOffsetSingle = Vector3.forward * 2.6f;
        this.PointSpringStrengthSingle = 6;
        this.PointSpringDamperSingle = 0.1f;
        this.PointSpringOffsetDual = Vector3.forward * 2.6f;
        this.PointSpringStrengthDual = 12;
        this.PointSpringDamperDual = 0.1f;
    }
}
