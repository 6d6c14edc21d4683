/*
 * Sets the light saber's tuning values in its constructor. Most values match SwordModel, including
 * the Sword sound. It differs in its Laser material, slightly deeper hand offsets, a faster hand
 * rotate rate (3 against 1.5) and an EffectMultiplier of 1. Its point spring has a higher damper
 * and a forward dual offset.
 */
using UnityEngine;

public class LightSaberModel : PointSpringWeaponModel
{
    public LightSaberModel()
    {
        // With the single-hand dead zone off, a one-handed saber is pointed every fixed step.
        DeadZoneSingle = false;

        HandOffsetLeft = new Vector3(-0.5f, -0.1f, 0.5f);
        HandOffsetLeft2 = new Vector3(-0.25f, 1f, 0.9f);

        HandOffsetRight = new Vector3(0.5f, -0.1f, 0.5f);
        HandOffsetRight2 = new Vector3(0.25f, 1f, 0.9f);

        HandOffsetBoth = new Vector3(0f, -0.1f, 0.4f);
        HandOffsetBoth2 = new Vector3(0.2f, 1f, 0.8f);

        HandOffsetBoth3 = new Vector3(0.2f, 2.1f, -0.1f);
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
        MyItemType = ItemType.LightSaber;
        MaterialType = MaterialType.Laser;

        HandRotationEnabled = true;
        HandRotateRate = 3f;
        HandRotateMax = 60f;
        ActionRate = 4f;

        EffectCubePosition = Vector3.forward * 1.325f;
        EffectCubeScale = new Vector3(0.5f, 0.125f, 2.2f);
        EffectCubeRotation = Vector3.zero;
        EffectMultiplier = 1f;

        PointSpringOffsetSingle = Vector3.forward * 2.6f;
        PointSpringStrengthSingle = 6f;
        // A damper of 0.1 is the highest point-spring damper here; the other models use 0.03 to
        // 0.04.
        PointSpringDamperSingle = 0.1f;
        // Unlike SwordModel's zero dual offset, the saber keeps 2.6 forward with both hands, at
        // strength 12 instead of 35.
        PointSpringOffsetDual = Vector3.forward * 2.6f;
        PointSpringStrengthDual = 12f;
        PointSpringDamperDual = 0.1f;
    }
}
