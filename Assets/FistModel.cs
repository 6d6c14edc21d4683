/*
 * Sets the bare fist as a plain WeaponModel, so it has none of the point-spring values the other
 * models set. It uses HeldType.Hand. It sets only the first two WeaponAngleTwo values and no
 * two-hand offsets. It does its damage through impact rather than slicing (ImpactMultiplier 10,
 * SliceMultiplier 0).
 */
using UnityEngine;

class FistModel : WeaponModel
{
    public FistModel()
    {
        HeldType = HeldType.Hand;

        DeadZoneSingle = false;

        HandOffsetLeft = new Vector3(-0.3f, 0.8f, 0.5f);
        HandOffsetLeft2 = new Vector3(-0.15f, 0.9f, 1.45f);

        HandOffsetRight = new Vector3(0.3f, 0.8f, 0.5f);
        HandOffsetRight2 = new Vector3(0.15f, 0.9f, 1.45f);

        WeaponAngleTwo = 35f;
        WeaponAngleTwo2 = 15f;

        HeldSpringStrength = 75f;
        HeldSpringDamper = 1f;

        DamageMultiplier = 2f;
        SliceMultiplier = 0f;
        ImpactMultiplier = 10f;
        SlideParticleMultiplier = 1f;
        HeldSpringMinDistance = 0f;
        HeldSpringMaxDistance = 0f;
        // A speed threshold of 50 is the highest of all these models; the others use 1 or 10.
        ThresholdSpeedForDamage = 50f;
        HeldSpringBreakForce = 0.3f;
        ObjectSound = "Fist";
        SoundMaterial = "Man";
        MyItemType = ItemType.Fist;
        MaterialType = MaterialType.HumanFlesh;

        HandRotationEnabled = true;
        HandRotateRate = 8f;
        HandRotateMax = 40f;
        ActionRate = 16f;

        EffectCubePosition = Vector3.zero;
        EffectCubeScale = new Vector3(0.25f, 0.25f, 0.25f);
        EffectCubeRotation = Vector3.zero;
        EffectMultiplier = 0.5f;
        // This is the only model in these files that sets EffectOverrideColor.
        EffectOverrideColor = true;
    }
}
