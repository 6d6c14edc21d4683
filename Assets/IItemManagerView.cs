/*
 * Exposes the left and right weapon pivots, their hinge joints and the butt bone transform.
 */
using UnityEngine;

public interface IItemManagerView
{
    GameObject WeaponPivotLeft { get; }

    GameObject WeaponPivotRight { get; }

    HingeJoint PivotHingeLeft { get; }

    HingeJoint PivotHingeRight { get; }

    Transform ButtBone { get; }
}
