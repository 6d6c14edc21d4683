/*
 * Sets the axe's tuning values in its constructor by assigning fields it inherits. The dead-zone
 * flags and PointSpring values feed PointSpringWeaponController. With both dead zones on, the
 * spring only steers the axe once stick or action input passes that controller's thresholds. The
 * controller picks the single or dual spring set by whether both hands hold the weapon.
 */
using UnityEngine;

class AxeModel : PointSpringWeaponModel
{
    public AxeModel()
    {
        HeldType = HeldType.Held;

        DeadZoneSingle = true;
        DeadZoneDual = true;

        HandOffsetLeft = new Vector3(-0.6f, 0.2f, 0.3f);
        HandOffsetLeft2 = new Vector3(-0.6f, 1.5f, 0.3f);

        HandOffsetRight = new Vector3(0.6f, 0.2f, 0.3f);
        HandOffsetRight2 = new Vector3(0.6f, 1.5f, 0.3f);

        HandOffsetBoth = new Vector3(0f, -0.2f, 0.2f);
        HandOffsetBoth2 = new Vector3(0f, 0.8f, 0.5f);

        HandOffsetBoth3 = new Vector3(0.2f, 1.8f, 0f);
        HandOffsetBoth4 = new Vector3(0.2f, 1.5f, 0.3f);

        WeaponAngleOne = 50f;
        WeaponAngleOne2 = 25f;
        WeaponAngleTwo = 50f;
        WeaponAngleTwo2 = 1f;
        WeaponAngleTwo3 = -30f;
        WeaponAngleTwo4 = 135f;

        HeldSpringStrength = 400f;
        HeldSpringDamper = 1f;

        DamageMultiplier = 0.1f;
        SliceMultiplier = 0.3f;
        ImpactMultiplier = 0f;
        SlideParticleMultiplier = 0.3f;
        HeldSpringMinDistance = 0f;
        // Both held-spring distance limits are zero, as in every model here.
        HeldSpringMaxDistance = 0f;
        ThresholdSpeedForDamage = 10f;
        HeldSpringBreakForce = 0.5f;
        ObjectSound = "Axe";
        SoundMaterial = "Metal";
        MyItemType = ItemType.Axe;
        MaterialType = MaterialType.Metal;

        HandRotationEnabled = true;
        HandRotateRate = 1.5f;
        HandRotateMax = 90f;
        ActionRate = 3f;

        EffectCubePosition = Vector3.forward * 2.05f;
        EffectCubeScale = new Vector3(1.4f, 0.7f, 0.3f);
        EffectCubeRotation = Vector3.zero;
        EffectMultiplier = 0.75f;

        // Holding it in both hands doubles the spring strength (12 against 6), with the same
        // offset and damper.
        PointSpringOffsetSingle = Vector3.forward * 2.6f;
        PointSpringStrengthSingle = 6f;
        PointSpringDamperSingle = 0.04f;
        PointSpringOffsetDual = Vector3.forward * 2.6f;
        PointSpringStrengthDual = 12f;
        PointSpringDamperDual = 0.04f;
    }
}
