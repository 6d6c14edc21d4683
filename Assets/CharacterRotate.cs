using UnityEngine;

/// <summary>
/// Turns the body about the vertical axis toward the last look direction, a little each physics
/// step, until the character dies.
/// </summary>
public class CharacterRotate : MonoBehaviour, ICharacterRotate
{
    /// <summary>
    /// Share of the remaining turn made per second; at 15 and a 0.02 s step, 30% each step.
    /// </summary>
    public float TurnRate = 15f;

    private Quaternion _targetRotation;
    private bool _dead;

    public void Awake()
    {
        _targetRotation = transform.rotation;
    }

    /// <summary>
    /// Takes a direction, not a point: the callers pass the stick input. Height is ignored, and a
    /// flat zero vector keeps the current heading.
    /// </summary>
    public void SetLookAt(Vector3 lookAt)
    {
        lookAt.y = 0;
        if (lookAt != Vector3.zero)
        {
            _targetRotation = Quaternion.LookRotation(lookAt);
        }
    }

    public void HandleDeath()
    {
        _dead = true;
    }

    private void FixedUpdate()
    {
        if (!_dead)
        {
            transform.rotation = Quaternion.Slerp(transform.rotation, _targetRotation, TurnRate * Time.fixedDeltaTime);
        }
    }
}
