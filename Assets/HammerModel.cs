/*
 * Sets the hammer's tuning values in its constructor. Both dead zones are on, so
 * PointSpringWeaponController only points it while input is above its thresholds. The controller
 * picks the single or dual point-spring set by grip. It is the only point-spring model here made
 * of wood with a wood sound, apart from the spear.
 */
using UnityEngine;

class HammerModel : PointSpringWeaponModel
{
    public HammerModel()
    {
        HeldType = HeldType.Held;

        DeadZoneSingle = true;
        DeadZoneDual = true;

        HandOffsetLeft = new Vector3(-0.6f, 0.2f, 0.2f);
        HandOffsetLeft2 = new Vector3(-0.6f, 1.5f, 0.1f);

        HandOffsetRight = new Vector3(0.6f, 0.2f, 0.2f);
        HandOffsetRight2 = new Vector3(0.6f, 1.5f, 0.1f);

        HandOffsetBoth = new Vector3(0f, 0.3f, 0.3f);
        HandOffsetBoth2 = new Vector3(0f, 0.8f, 0.5f);

        HandOffsetBoth3 = new Vector3(0.2f, 1.8f, 0f);
        HandOffsetBoth4 = new Vector3(0.2f, 1.5f, 0.3f);

        WeaponAngleOne = 40f;
        WeaponAngleOne2 = 25f;
        WeaponAngleTwo = 30f;
        WeaponAngleTwo2 = 1f;
        WeaponAngleTwo3 = -30f;
        WeaponAngleTwo4 = 130f;

        HeldSpringStrength = 200f;
        HeldSpringDamper = 10f;

        DamageMultiplier = 0.33f;
        SliceMultiplier = 0f;
        // At 1.2, ImpactMultiplier is the highest among the point-spring models; only the fist's
        // 10 is larger.
        ImpactMultiplier = 1.2f;
        SlideParticleMultiplier = 0.3f;
        HeldSpringMinDistance = 0f;
        HeldSpringMaxDistance = 0f;
        ThresholdSpeedForDamage = 10f;
        HeldSpringBreakForce = 0.5f;
        ObjectSound = "Hammer";
        SoundMaterial = "Wood";
        MyItemType = ItemType.Hammer;
        MaterialType = MaterialType.Wood;

        HandRotationEnabled = true;
        HandRotateRate = 1.5f;
        HandRotateMax = 90f;
        ActionRate = 8f;

        // The effect cube's position, scale and multiplier are the same as the axe's.
        EffectCubePosition = Vector3.forward * 2.05f;
        EffectCubeScale = new Vector3(1.4f, 0.7f, 0.3f);
        EffectCubeRotation = Vector3.zero;
        EffectMultiplier = 0.75f;

        PointSpringOffsetSingle = Vector3.forward * 2.6f;
        PointSpringStrengthSingle = 6f;
        PointSpringDamperSingle = 0.04f;
        PointSpringOffsetDual = Vector3.forward * 2.6f;
        PointSpringStrengthDual = 12f;
        PointSpringDamperDual = 0.04f;
    }
}
