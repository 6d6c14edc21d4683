using UnityEngine;

/// <summary>
/// Configures a spear through inherited WeaponModel and point-spring settings in its constructor.
/// Several of its hand offsets sit at negative z, and it assigns drag values for both held and idle
/// states.
/// </summary>
class SpearModel : PointSpringWeaponModel
{
    public SpearModel()
    {
        this.HeldType = HeldType.Held;

        // Both dead-zone flags are false, unlike LongSwordModel, which sets both true.
        this.DeadZoneSingle = false;
        this.DeadZoneDual = false;

        this.HandOffsetLeft = new Vector3(-0.4f, 1.8f, -1f);
        this.HandOffsetLeft2 = new Vector3(-0.2f, 1.4f, 1f);

        this.HandOffsetRight = new Vector3(0.4f, 1.8f, -0.6f);
        this.HandOffsetRight2 = new Vector3(0.2f, 1.4f, 1.4f);

        this.HandOffsetBoth = new Vector3(0.4f, 1.8f, -0.4f);
        this.HandOffsetBoth2 = new Vector3(0.2f, 1.4f, 1.4f);
        this.HandOffsetBoth3 = new Vector3(0.4f, 1.4f, -0.4f);
        this.HandOffsetBoth4 = new Vector3(0.2f, 2.1f, 1.2f);

		// The one-hand pair and the first two-hand pair are -10. The third and fourth two-hand
		// angles flip to +10.
		this.WeaponAngleOne = -10;
        this.WeaponAngleOne2 = -10;

        this.WeaponAngleTwo = -10;
        this.WeaponAngleTwo2 = -10;
        this.WeaponAngleTwo3 = 10;
        this.WeaponAngleTwo4 = 10;

        this.HeldSpringStrength = 200f;
        this.HeldSpringDamper = 10f;

        this.DamageMultiplier = 0.1f;
        this.SliceMultiplier = 1;
        // ImpactMultiplier 2 pairs with DamageMultiplier 0.1, which ties with SwordModel as the
        // lowest damage multiplier here.
        this.ImpactMultiplier = 2;
        this.SlideParticleMultiplier = 1;
        this.HeldSpringMinDistance = 0;
        this.HeldSpringMaxDistance = 0;
        this.ThresholdSpeedForDamage = 10;

        this.HeldSpringBreakForce = 0.5f;

        // StickModel uses the same sound name, so both models report "Stick".
        this.ObjectSound = "Stick";
        this.SoundMaterial = "Wood";

        this.MyItemType = ItemType.Spear;
        this.MaterialType = MaterialType.Wood;

        // HandRotationEnabled is false here, though HandRotateRate and HandRotateMax are still
        // assigned.
        this.HandRotationEnabled = false;
        this.HandRotateRate = 3;
        this.HandRotateMax = 60;

        this.ActionRate = 4;

        // The effect cube matches StickModel's, with centre (0, 0, 1.1) and scale (0.15, 0.15,
        // 2.8).
        this.EffectCubePosition = Vector3.forward * 1.1f;
        this.EffectCubeScale = new Vector3(0.15f, 0.15f, 2.8f);
        this.EffectCubeRotation = Vector3.zero;
        this.EffectMultiplier = 1;

        this.PointSpringOffsetSingle = Vector3.forward * 2.6f;
        this.PointSpringStrengthSingle = 6;
        this.PointSpringDamperSingle = 0.1f;
        this.PointSpringOffsetDual = Vector3.forward * 2.6f;
        this.PointSpringStrengthDual = 12;
        this.PointSpringDamperDual = 0.1f;

        // DragHeld 10 is the highest held drag of these models, five times the sword's 2.
        this.DragHeld = 10;
        this.DragIdle = 1;
        this.DragAngularHeld = 0.01f;
        this.DragAngularIdle = 0.01f;
    }
}
