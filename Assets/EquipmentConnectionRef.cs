/*
 * Maps a CharacterBodyLocation to the Transform assigned for it in the inspector, so equipment
 * code can find where to parent a piece from its location alone.
 */
using UnityEngine;

/// <summary>
/// Inspector references for the points on the character where each body location's equipment is
/// attached.
/// </summary>
public class EquipmentConnectionRef : MonoBehaviour
{
    /// <summary>
    /// Twelve fields for the twelve cases of GetConnection; a new body location needs both a field
    /// here and a case there, or it falls through to default and gets null.
    /// </summary>
    public Transform Head;
    public Transform ShoulderRight;
    public Transform ShoulderLeft;
    public Transform ArmRightUpper;
    public Transform ArmRightLower;
    public Transform ArmLeftUpper;
    public Transform ArmLeftLower;
    public Transform Torso;
    public Transform LegRightUpper;
    public Transform LegRightLower;
    public Transform LegLeftUpper;
    public Transform LegLeftLower;

    /// <summary>
    /// None has no attach point and gives null.
    /// </summary>
    public Transform GetConnection(CharacterBodyLocation location)
    {
        switch (location)
        {
            case CharacterBodyLocation.Head: return Head;
            case CharacterBodyLocation.ShoulderRight: return ShoulderRight;
            case CharacterBodyLocation.ShoulderLeft: return ShoulderLeft;
            case CharacterBodyLocation.ArmRightUpper: return ArmRightUpper;
            case CharacterBodyLocation.ArmRightLower: return ArmRightLower;
            case CharacterBodyLocation.ArmLeftUpper: return ArmLeftUpper;
            case CharacterBodyLocation.ArmLeftLower: return ArmLeftLower;
            case CharacterBodyLocation.Torso: return Torso;
            case CharacterBodyLocation.LegRightUpper: return LegRightUpper;
            case CharacterBodyLocation.LegRightLower: return LegRightLower;
            case CharacterBodyLocation.LegLeftUpper: return LegLeftUpper;
            case CharacterBodyLocation.LegLeftLower: return LegLeftLower;
            // A field left unassigned also yields null, so a null result doesn't tell an empty
            // slot from None.
            default: return null;
        }
    }
}
