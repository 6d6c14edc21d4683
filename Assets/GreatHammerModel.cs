/*
 * Sets the great hammer's tuning values in its constructor. HeldType, DeadZoneDual, the third and
 * fourth two-hand offsets, the WeaponAngleOne values and the hand-rotation fields are not
 * assigned. They keep whatever the base type gives them.
 */
using UnityEngine;

class GreatHammerModel : PointSpringWeaponModel
{
    public GreatHammerModel()
    {    
        DeadZoneSingle = true;

        // Left, right and both-hand offsets are identical here, so the grip does not shift with
        // which hand holds it.
        HandOffsetLeft = new Vector3(0f, 0.2f, 0.75f);
        HandOffsetLeft2 = new Vector3(0f, 1.5f, 0.4f);

        HandOffsetRight = new Vector3(0f, 0.2f, 0.75f);
        HandOffsetRight2 = new Vector3(0f, 1.5f, 0.4f);

        HandOffsetBoth = new Vector3(0f, 0.2f, 0.75f);
        HandOffsetBoth2 = new Vector3(0f, 1.5f, 0.4f);

        WeaponAngleTwo = 45f;
        WeaponAngleTwo2 = 70f;

        HeldSpringStrength = 400f;
        HeldSpringDamper = 1f;

        DamageMultiplier = 0.5f;
        SliceMultiplier = 0f;
        ImpactMultiplier = 1f;
        SlideParticleMultiplier = 1f;
        HeldSpringMinDistance = 0f;
        HeldSpringMaxDistance = 0f;
        ThresholdSpeedForDamage = 10f;
        HeldSpringBreakForce = 0.5f;
        ObjectSound = "GreatHammer";
        SoundMaterial = "Metal";
        MyItemType = ItemType.GreatHammer;
        MaterialType = MaterialType.Metal;

        // An action rate of 2 is the lowest here, shared with the spear.
        ActionRate = 2f;

        EffectCubePosition = Vector3.forward * 2.8f;
        EffectCubeScale = new Vector3(1.4f, 0.7f, 0.7f);
        EffectCubeRotation = Vector3.zero;
        // EffectMultiplier 1 is the largest value, matched only by the light saber.
        EffectMultiplier = 1f;

        PointSpringOffsetSingle = Vector3.forward * 2.6f;
        PointSpringStrengthSingle = 6f;
        PointSpringDamperSingle = 0.04f;
        PointSpringOffsetDual = Vector3.forward * 2.6f;
        PointSpringStrengthDual = 12f;
        PointSpringDamperDual = 0.04f;
    }
}
