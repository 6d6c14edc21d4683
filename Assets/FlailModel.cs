/*
 * Sets the flail's tuning values in its constructor; its item type is ChainBall. Both dead zones
 * are on, so PointSpringWeaponController only points it while stick or action input is above its
 * thresholds. The controller picks the single or dual point-spring set by grip. Its damage comes
 * from impact, not slicing.
 */
using UnityEngine;

class FlailModel : PointSpringWeaponModel
{
    public FlailModel()
    {
        HeldType = HeldType.Held;

        DeadZoneSingle = true;
        DeadZoneDual = true;

        HandOffsetLeft = new Vector3(-0.5f, 0.4f, 0.75f);
        HandOffsetLeft2 = new Vector3(-0.5f, 1.5f, 0.75f);

        HandOffsetRight = new Vector3(0.5f, 0.4f, 0.75f);
        HandOffsetRight2 = new Vector3(0.5f, 1.5f, 0.75f);

        HandOffsetBoth = new Vector3(0f, 0.4f, 0.75f);
        HandOffsetBoth2 = new Vector3(0.2f, 1.5f, 0.75f);

        HandOffsetBoth3 = new Vector3(0.2f, 1.8f, 0f);
        HandOffsetBoth4 = new Vector3(0.2f, 1.5f, 0.3f);

        WeaponAngleOne = 20f;
        WeaponAngleOne2 = 45f;
        WeaponAngleTwo = 20f;
        WeaponAngleTwo2 = 45f;
        WeaponAngleTwo3 = -30f;
        WeaponAngleTwo4 = 130f;

        // A damper of 20 is the highest among these models; the others use 1 or 10.
        HeldSpringStrength = 480f;
        HeldSpringDamper = 20f;

        DamageMultiplier = 0.6f;
        // SliceMultiplier is zero, so all damage scaling goes through ImpactMultiplier 1 and
        // DamageMultiplier 0.6.
        SliceMultiplier = 0f;
        ImpactMultiplier = 1f;
        SlideParticleMultiplier = 1f;
        HeldSpringMinDistance = 0f;
        HeldSpringMaxDistance = 0f;
        ThresholdSpeedForDamage = 10f;
        HeldSpringBreakForce = 10f;
        ObjectSound = "Flail";
        SoundMaterial = "Metal";
        MyItemType = ItemType.ChainBall;
        MaterialType = MaterialType.Metal;

        // Hand rotation is switched off. The rate and maximum below are still assigned, so turning
        // the flag on uses 1.5 and 30.
        HandRotationEnabled = false;
        HandRotateRate = 1.5f;
        HandRotateMax = 30f;
        ActionRate = 16f;

        EffectCubePosition = Vector3.forward * 2.23f;
        EffectCubeScale = new Vector3(0.5f, 0.5f, 0.5f);
        EffectCubeRotation = Vector3.zero;
        EffectMultiplier = 0.35f;

        PointSpringOffsetSingle = Vector3.forward * 2.6f;
        PointSpringStrengthSingle = 6f;
        PointSpringDamperSingle = 0.04f;
        PointSpringOffsetDual = Vector3.forward * 2.6f;
        PointSpringStrengthDual = 12f;
        PointSpringDamperDual = 0.04f;
    }
}
