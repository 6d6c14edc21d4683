using UnityEngine;

/// <summary>
/// Moves a child marker toward a point ahead of where the body faces. CharacterRotate turns the
/// body to the look input, so the marker shows where the character looks.
/// </summary>
internal class CharacterLookDirection : CharacterVelocityPrection
{
    private const float Distance = 2f;

    protected override string MarkerName
    {
        get { return "CharacterLookDirection"; }
    }

    protected override Vector3 TargetPosition()
    {
        return transform.position + (transform.forward * Distance);
    }
}
