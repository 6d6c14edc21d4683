/*
 * Sets the cleaver's tuning values in its constructor. HeldType and DeadZoneDual are not assigned,
 * so they keep whatever the base type gives them. Nearly every value matches KnifeModel, including
 * the Knife item type and sound. Only SliceMultiplier (1 against 2), the fourth two-hand offset
 * and WeaponAngleTwo4 differ.
 */
using UnityEngine;

class CleaverModel : PointSpringWeaponModel
{
    public CleaverModel()
    {  
        // With the single-hand dead zone off, the controller steers a one-handed cleaver every
        // fixed step, even with no input.
        DeadZoneSingle = false;

        HandOffsetLeft = new Vector3(-0.5f, -0f, 0.3f);
        HandOffsetLeft2 = new Vector3(-0.25f, 1f, 0.8f);

        HandOffsetRight = new Vector3(0.5f, -0f, 0.3f);
        HandOffsetRight2 = new Vector3(0.25f, 1f, 0.8f);

        HandOffsetBoth = new Vector3(0f, 0.2f, 0.2f);
        HandOffsetBoth2 = new Vector3(0f, 1f, 0.8f);

        HandOffsetBoth3 = new Vector3(0.2f, 1.8f, 0f);
        HandOffsetBoth4 = new Vector3(0.2f, 1.5f, 0.3f);

        WeaponAngleOne = 50f;
        WeaponAngleOne2 = 25f;
        WeaponAngleTwo = 45f;
        WeaponAngleTwo2 = 15f;
        WeaponAngleTwo3 = -35f;
        WeaponAngleTwo4 = 135f;

        HeldSpringStrength = 200f;
        HeldSpringDamper = 10f;

        DamageMultiplier = 0.1f;
        SliceMultiplier = 1f;
        ImpactMultiplier = 0f;
        SlideParticleMultiplier = 1f;
        HeldSpringMinDistance = 0f;
        HeldSpringMaxDistance = 0f;
        // A threshold of 1 is the lowest here, shared only with the knife.
        ThresholdSpeedForDamage = 1f;
        HeldSpringBreakForce = 10f;
        ObjectSound = "Knife";
        SoundMaterial = "Metal";
        MyItemType = ItemType.Knife;
        MaterialType = MaterialType.Metal;

        HandRotationEnabled = true;
        HandRotateRate = 8f;
        HandRotateMax = 60f;
        ActionRate = 4f;

        EffectCubePosition = Vector3.forward * 0.66f;
        EffectCubeScale = new Vector3(0.43f, 0.125f, 0.69f);
        EffectCubeRotation = Vector3.zero;
        EffectMultiplier = 0.25f;

        PointSpringOffsetSingle = Vector3.forward * 2.6f;
        PointSpringStrengthSingle = 6f;
        PointSpringDamperSingle = 0.04f;
        PointSpringOffsetDual = Vector3.forward * 2.6f;
        PointSpringStrengthDual = 12f;
        PointSpringDamperDual = 0.04f;

        // Linear drag is four times higher held than idle (4 against 1); angular drag is 0.01 in
        // both.
        DragHeld = 4f;
        DragIdle = 1f; 
        DragAngularHeld = 0.01f;
        DragAngularIdle = 0.01f;
    }
}
