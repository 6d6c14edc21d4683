using UnityEngine;

/// <summary>
/// Configures a round shield through inherited WeaponModel and point-spring settings in its
/// constructor. Unlike LongSwordModel, it also assigns the four drag values.
/// </summary>
class ShieldModel : PointSpringWeaponModel
{
    public ShieldModel()
    {
        this.DeadZoneSingle = false;

        // The left and right offsets mirror on x (-0.75 against 0.5) with matching y and z, while
        // the both-hand offsets are centred at x 0.
        this.HandOffsetLeft = new Vector3(-0.75f, 0.5f, 0.3f);
        this.HandOffsetLeft2 = new Vector3(-0.75f, 1.5f, 0.3f);

        this.HandOffsetRight = new Vector3(0.5f, 0.5f, 0.3f);
        this.HandOffsetRight2 = new Vector3(0.5f, 1.5f, 0.3f);

        this.HandOffsetBoth = new Vector3(0f, 0.5f, 0.5f);
        this.HandOffsetBoth2 = new Vector3(0f, 1f, 1f);
        this.HandOffsetBoth3 = new Vector3(0f, 1.5f, 0.3f);
        this.HandOffsetBoth4 = new Vector3(0f, 1.8f, 0.8f);

        this.WeaponAngleOne = 20.0f;
        this.WeaponAngleOne2 = 40.0f;

        this.WeaponAngleTwo = 20.0f;
        this.WeaponAngleTwo2 = 20.0f;
        this.WeaponAngleTwo3 = 40.0f;
        this.WeaponAngleTwo4 = 40.0f;

        this.HeldSpringStrength = 200f;
        this.HeldSpringDamper = 10f;

        this.DamageMultiplier = 0.2f;
        // SliceMultiplier 0 with ImpactMultiplier 1 gives this model a zero slice value, as
        // StickModel and StaffModel also have.
        this.SliceMultiplier = 0;
        this.ImpactMultiplier = 1;
        this.SlideParticleMultiplier = 1;
        this.HeldSpringMinDistance = 0;
        this.HeldSpringMaxDistance = 0;
        this.ThresholdSpeedForDamage = 10;

        this.HeldSpringBreakForce = 0.4f;

        this.ObjectSound = "Shield";
        this.SoundMaterial = "Wood";

        this.MyItemType = ItemType.Shield;
        this.MaterialType = MaterialType.Wood;

        this.HandRotationEnabled = true;
        // HandRotateRate 8 is the highest of these models; the sword uses 3 and the long sword
        // 1.5.
        this.HandRotateRate = 8;
        this.HandRotateMax = 60;

        this.ActionRate = 6;

        this.EffectCubePosition = Vector3.forward * 0.2f;
        this.EffectCubeScale = new Vector3(1.2f, 0.16f, 1.75f);
        this.EffectCubeRotation = Vector3.zero;
        this.EffectMultiplier = 0.65f;

        // The single strength of 8 is above the 6 used by the sword, spear, stick and tower
        // shield; the dual strength stays 12.
        this.PointSpringOffsetSingle = Vector3.forward * 2.6f;
        this.PointSpringStrengthSingle = 8;
        this.PointSpringDamperSingle = 0.1f;
        this.PointSpringOffsetDual = Vector3.forward * 2.6f;
        this.PointSpringStrengthDual = 12;
        this.PointSpringDamperDual = 0.1f;

        // DragHeld 5 sits between the sword's 2 and the spear's 10. Angular drag is 0.01 whether
        // held or idle.
        this.DragHeld = 5;
        this.DragIdle = 1;
        this.DragAngularHeld = 0.01f;
        this.DragAngularIdle = 0.01f;
    }
}
