using UnityEngine;

/// <summary>
/// Tilts the character's visual toward its acceleration, as a runner leans into a start or a turn,
/// and eases it back upright when the speed holds steady. Death stops the leaning where it is.
/// </summary>
public class CharacterLean : MonoBehaviour
{
    /// <summary>
    /// Degrees of tilt per unit of acceleration, capped at MaxAngle.
    /// </summary>
    public float AnglePerAcceleration = 0.2f;
    public float MaxAngle = 12f;
    /// <summary>
    /// Share of the way to the target tilt eased per second.
    /// </summary>
    public float EaseRate = 8f;

    private Transform _visual;
    private Quaternion _visualLocalRotation;
    private Vector3 _lastVelocity;
    private Quaternion _lean = Quaternion.identity;
    private bool _dead;

    public void Awake()
    {
        _visual = GetComponent<CharacterViewRef>().Visual.transform;
        _visualLocalRotation = _visual.localRotation;
    }

    /// <summary>
    /// Called once per physics step with the body's velocity; the acceleration is the change since
    /// the previous call. Only its horizontal part tilts the visual.
    /// </summary>
    public void SetAcceleration(Vector3 velocity)
    {
        if (_dead)
        {
            return;
        }

        Vector3 acceleration = (velocity - _lastVelocity) / Time.fixedDeltaTime;
        _lastVelocity = velocity;
        acceleration.y = 0;

        Quaternion target = Quaternion.identity;
        if (acceleration != Vector3.zero)
        {
            // Turning about up x acceleration brings the top of the visual toward the acceleration.
            float angle = Mathf.Min(acceleration.magnitude * AnglePerAcceleration, MaxAngle);
            target = Quaternion.AngleAxis(angle, Vector3.Cross(Vector3.up, acceleration).normalized);
        }

        _lean = Quaternion.Slerp(_lean, target, EaseRate * Time.fixedDeltaTime);
        _visual.rotation = _lean * transform.rotation * _visualLocalRotation;
    }

    public void HandleDeath()
    {
        _dead = true;
    }
}
