/*
 * Sets the spear's tuning values in its constructor. The single-hand dead zone is off and the dual
 * one is on. So the controller always points a one-handed spear, but only points a two-handed
 * spear while there is input. With both hands, the point spring sits closer and pulls harder.
 */
using UnityEngine;

class SpearModel : PointSpringWeaponModel
{
    public SpearModel()
    {
        HeldType = HeldType.Held;

        DeadZoneSingle = false;
        DeadZoneDual = true;

        HandOffsetLeft = new Vector3(-0.5f, 0f, 0.5f);
        HandOffsetLeft2 = new Vector3(-0.25f, 1f, 0.5f);

        HandOffsetRight = new Vector3(0.5f, 0f, 0.5f);
        HandOffsetRight2 = new Vector3(0.25f, 1f, 0.5f);

        HandOffsetBoth = new Vector3(0f, -0f, 0.5f);
        HandOffsetBoth2 = new Vector3(0.25f, 1f, 0.5f);

        WeaponAngleOne = 20f;
        WeaponAngleOne2 = 5f;
        WeaponAngleTwo = 20f;
        WeaponAngleTwo2 = 5f;
        WeaponAngleTwo3 = -30f;
        WeaponAngleTwo4 = 135f;

        // A held-spring strength of 600 is the highest of all these models.
        HeldSpringStrength = 600f;
        HeldSpringDamper = 1f;

        DamageMultiplier = 0.1f;
        SliceMultiplier = 1f;
        ImpactMultiplier = 1f;
        SlideParticleMultiplier = 1f;
        HeldSpringMinDistance = 0f;
        HeldSpringMaxDistance = 0f;
        ThresholdSpeedForDamage = 10f;
        HeldSpringBreakForce = 0.3f;
        ObjectSound = "Spear";
        SoundMaterial = "Wood";
        MyItemType = ItemType.Spear;
        MaterialType = MaterialType.Wood;

        HandRotationEnabled = true;
        HandRotateRate = 3f;
        HandRotateMax = 45f;
        ActionRate = 2f;

        // The effect cube is the furthest forward and the longest here (z 3, depth 2.9).
        EffectCubePosition = Vector3.forward * 3f;
        EffectCubeScale = new Vector3(0.7f, 0.5f, 2.9f);
        EffectCubeRotation = Vector3.zero;
        EffectMultiplier = 0.75f;

        PointSpringOffsetSingle = Vector3.forward * 2.6f;
        PointSpringStrengthSingle = 6f;
        // A damper of 0.034 is used for both grips, between the sword's 0.03 and the 0.04 of most
        // others.
        PointSpringDamperSingle = 0.034f;
        // The dual offset is 1.17 forward instead of 2.6, with strength 20 instead of 6.
        PointSpringOffsetDual = Vector3.forward * 1.17f;
        PointSpringStrengthDual = 20f;
        PointSpringDamperDual = 0.034f;
    }
}
