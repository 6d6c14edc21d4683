using UnityEngine;

/// <summary>
/// Extends WeaponModel with two sets of point-spring offset, strength and damper, suffixed Single
/// and Dual. The internal setters let only same-assembly code, such as the model constructors,
/// assign them.
/// </summary>
public class PointSpringWeaponModel : WeaponModel, IPointSpringWeaponModel
{
    public Vector3 PointSpringOffsetSingle { get; internal set; }
    public float PointSpringStrengthSingle { get; internal set; }

    public float PointSpringDamperSingle { get; internal set; }
    public Vector3 PointSpringOffsetDual { get; internal set; }
    public float PointSpringStrengthDual { get; internal set; }
    public float PointSpringDamperDual { get; internal set; }
}
