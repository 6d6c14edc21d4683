/*
 * Sets the sword's tuning values in its constructor. HeldType and DeadZoneDual are not assigned
 * and keep the base type's values. The single-hand dead zone is off, so a one-handed sword is
 * always pointed. With both hands, the point spring has no offset and much more strength than with
 * one hand.
 */
using UnityEngine;

class SwordModel : PointSpringWeaponModel
{
    public SwordModel()
    {
        DeadZoneSingle = false;

        HandOffsetLeft = new Vector3(-0.5f, -0.1f, 0.3f);
        HandOffsetLeft2 = new Vector3(-0.25f, 1f, 0.8f);

        HandOffsetRight = new Vector3(0.5f, -0.1f, 0.3f);
        HandOffsetRight2 = new Vector3(0.25f, 1f, 0.8f);

        HandOffsetBoth = new Vector3(0f, -0.1f, 0.2f);
        HandOffsetBoth2 = new Vector3(0.2f, 1f, 0.8f);

        HandOffsetBoth3 = new Vector3(0.2f, 2.1f, 0f);
        HandOffsetBoth4 = new Vector3(0.2f, 1.5f, 0.4f);

        WeaponAngleOne = 50f;
        WeaponAngleOne2 = 25f;
        WeaponAngleTwo = 35f;
        WeaponAngleTwo2 = 15f;
        WeaponAngleTwo3 = -35f;
        WeaponAngleTwo4 = 150f;

        HeldSpringStrength = 200f;
        HeldSpringDamper = 10f;

        DamageMultiplier = 0.1f;
        SliceMultiplier = 1f;
        ImpactMultiplier = 0f;
        SlideParticleMultiplier = 1f;
        HeldSpringMinDistance = 0f;
        HeldSpringMaxDistance = 0f;
        ThresholdSpeedForDamage = 10f;
        HeldSpringBreakForce = 0.3f;
        ObjectSound = "Sword";
        SoundMaterial = "Metal";
        MyItemType = ItemType.Sword;
        MaterialType = MaterialType.Metal;

        HandRotationEnabled = true;
        HandRotateRate = 1.5f;
        HandRotateMax = 60f;
        ActionRate = 4f;

        EffectCubePosition = Vector3.forward * 1.325f;
        EffectCubeScale = new Vector3(0.5f, 0.125f, 2.2f);
        EffectCubeRotation = Vector3.zero;
        EffectMultiplier = 0.5f;

        PointSpringOffsetSingle = Vector3.forward * 2.6f;
        PointSpringStrengthSingle = 6f;
        // The 0.03 damper is the lowest point-spring damper here.
        PointSpringDamperSingle = 0.03f;
        // With a zero offset and strength 35 for two hands, against 2.6 forward and 6 for one
        // hand, the two-handed sword is held much more firmly.
        PointSpringOffsetDual = Vector3.zero;
        PointSpringStrengthDual = 35f;
        PointSpringDamperDual = 0.03f;

        // Held linear drag of 8 is double the knife's and cleaver's 4; idle drag stays 1.
        DragHeld = 8f;
        DragIdle = 1f;   
        DragAngularHeld = 0.01f;
        DragAngularIdle = 0.01f;
    }
}
