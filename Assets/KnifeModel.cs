/*
 * Sets the knife's tuning values in its constructor. HeldType and DeadZoneDual are not assigned,
 * so they keep the base type's values. Its single-hand dead zone is off, so a one-handed knife is
 * pointed by the spring every fixed step, even with no input. It is the strongest slicer of these
 * models.
 */
using UnityEngine;

class KnifeModel : PointSpringWeaponModel
{
    public KnifeModel()
    {
        DeadZoneSingle = false;

        HandOffsetLeft = new Vector3(-0.5f, -0f, 0.3f);
        HandOffsetLeft2 = new Vector3(-0.25f, 1f, 0.8f);

        HandOffsetRight = new Vector3(0.5f, -0f, 0.3f);
        HandOffsetRight2 = new Vector3(0.25f, 1f, 0.8f);

        HandOffsetBoth = new Vector3(0f, 0.2f, 0.2f);
        HandOffsetBoth2 = new Vector3(0f, 1f, 0.8f);

        HandOffsetBoth3 = new Vector3(0.2f, 1.8f, 0f);
        // Unlike the other models, this fourth two-hand offset has a negative z.
        HandOffsetBoth4 = new Vector3(0.4f, 1.8f, -0.6f);

        WeaponAngleOne = 50f;
        WeaponAngleOne2 = 25f;
        WeaponAngleTwo = 45f;
        WeaponAngleTwo2 = 15f;
        WeaponAngleTwo3 = -35f;
        // WeaponAngleTwo4 is 1 here; the other models use 130 to 150.
        WeaponAngleTwo4 = 1f;

        HeldSpringStrength = 200f;
        HeldSpringDamper = 10f;

        DamageMultiplier = 0.1f;
        // SliceMultiplier 2 is the highest here; the cleaver, spear, sword and light saber use 1.
        SliceMultiplier = 2f;
        ImpactMultiplier = 0f;
        SlideParticleMultiplier = 1f;
        HeldSpringMinDistance = 0f;
        HeldSpringMaxDistance = 0f;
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

        // Linear drag rises from 1 idle to 4 held, while angular drag stays 0.01.
        DragHeld = 4f;
        DragIdle = 1f;  
        DragAngularHeld = 0.01f;
        DragAngularIdle = 0.01f;
    }
}
