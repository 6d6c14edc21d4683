/*
 * Each physics step torques the weapon about its forward axis to swing its local x-axis toward the
 * view's preferred vector, or, when that is zero, toward its velocity once it moves fast enough.
 */
using UnityEngine;

//THIS SCRIPT WILL ROTATE THE WEAPON MODEL ALWAYS IN A CERTAIN DIRECTION

public class WeaponVelocityRotation : ItemUseComponent
{
    private Rigidbody _rb;
    private Vector3 _velocity, _localVector;
    private float _rotationAngle;
    /// <summary>
    /// Compared with squared speed, so 5 means about 2.24 units per second.
    /// </summary>
    private float _velocityThreshold = 5;
    private Vector3 _rotationTorque;
    private WeaponViewRefMB _viewMB;

    public bool biDirectional = true;

    public float rate = 1;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody>();
        _viewMB = GetComponent<WeaponViewRefMB>();

        rate = 5;
    }

    private void FixedUpdate()
    {
        Vector3 vector = _viewMB.GetPreferredVector();

        if (vector.magnitude > 0.0f)
        {
            _localVector = transform.InverseTransformPoint(transform.position + _viewMB.GetPreferredVector().normalized);

            // Atan2 gives the signed angle from local x in the xy plane; a target along local +y
            // gives 90 × 5 × 0.02 × 100 = 900 at a 0.02 s step.
            _rotationTorque = transform.forward * Mathf.Atan2(_localVector.y, _localVector.x) * Mathf.Rad2Deg * rate * Time.fixedDeltaTime * 100;

            _rb.AddTorque(_rotationTorque, ForceMode.Acceleration);
        }
        else if (_rb.velocity.sqrMagnitude > _velocityThreshold)
        {
            _velocity = _rb.velocity;
            // Flipping velocity that opposes right lets either end of the x-axis lead.
            if (biDirectional)

                if (Vector3.Dot(_velocity, transform.right) < 0)
                {
                    _velocity = -_velocity;
                }

            _localVector = transform.InverseTransformPoint(transform.position + _velocity.normalized);

            _rotationTorque = transform.forward * Mathf.Atan2(_localVector.y, _localVector.x) * Mathf.Rad2Deg * rate * Time.fixedDeltaTime * (_velocity.sqrMagnitude - _velocityThreshold);

            _rb.AddTorque(_rotationTorque, ForceMode.Acceleration);
        }
    }
}
