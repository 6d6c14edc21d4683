/*
 * Drives a character's rigidbody every physics step while the character is alive. It lifts the
 * body onto stairs ahead of the move input and applies ground, air or edge forces from the model's
 * input and acceleration. It also performs queued jumps, turns and leans the view, and caps speed
 * at VelocityMax. The latest stay-collision from the collider manager is kept for edge handling. A
 * helper transform created in Start orients the edge forces, and HandleDeath destroys it and
 * disposes the collision subscription.
 */
using System;
using UniRx;
using UnityEngine;

public class CharacterMovementView : MonoBehaviour 
{
    /// <summary>
    /// Highest step that can be climbed; the stair probe starts this far above the foot.
    /// </summary>
    public float stepHeight = 0.7f;
    /// <summary>
    /// Steps lower than this are ignored, because the probe ray stops this far short of the foot.
    /// </summary>
    public float minStairHeight = 0.1f;
    
    public float stairStepForce = 1f;
    public float stairMaxDistance = 2f;
    public float stabilizingForce = 1f;

    public float AirControlRatio = 0.5f;

    public float edgeForce = 1f;
    public float minEdgeForce = 0.1f;
    public float edgeNegativeVelocity = 0.1f;

    private ICharacterViewRef _characterViewRef;
    private Rigidbody _characterViewRefRigidbody;

    private Vector3 _velocity;
    private float _magnitude;
    private Vector3 _footStepPosition;
    private float _bottomFootOffset;
    private Vector3 _velocityHorizontalDirection;
    private Vector3 _stabilizingForceDirection;
    private RaycastHit _raycastHit;
    private Vector3 _capsuleCenter;
    private float _halfCapsuleHeight;
    private Transform _cachedTransform;
    private float _groundY;

    private Vector3 _footPosition;

    /// <summary>
    /// Last stay-collision reported by the collider manager, read in Move to handle edges.
    /// </summary>
    private CollisionInfo _groundCollisionInfo;

    private Transform _edgeTransform; 
    private Vector3 _edgePoint ;
    private Vector3 _edgeNormal ;
    private float _slopeRatio ;
    private float _negativeVelocityRatio;
    private float _awayRatio ;
    private Vector3 _towardForce ;
    private Vector3 _awayForce ;

    private IDisposable _collisionSub;

    // Use this for initialization
    void Start()
    {
        _characterViewRef = GetComponent<CharacterViewRef>();
        _characterViewRefRigidbody = _characterViewRef.MyRigidbody;
        _capsuleCenter = _characterViewRef.CapsuleCollider.center;
        _halfCapsuleHeight = _characterViewRef.CapsuleCollider.height / 2f;
        // Local height of the capsule bottom; with a center y of 1 and a height of 2 it is 0, so
        // the foot sits at the transform origin.
        _bottomFootOffset = _capsuleCenter.y - _halfCapsuleHeight;
        _cachedTransform = transform;
                 
        // Parented to the character container, not to the character, so only the edge code sets
        // its world pose.
        _edgeTransform = new GameObject("edgeTransform").transform;
        _edgeTransform.SetParent(Locator.CharacterContainer);

        if (_characterViewRef.ColliderManager)
        {
            _collisionSub = _characterViewRef.ColliderManager.WhenCollisionStayed.Subscribe(HandleCollisionStay);
        }
    }

    private void HandleCollisionStay(CollisionInfo value)
    {
        _groundCollisionInfo = value;
    }

    void FixedUpdate()
    {
        // Dead characters get no forces, rotation or speed limit; stairs are handled before Move
        // so that the lift is applied first.
        if (_characterViewRef.Model.CharacterStatistics.Alive)
        {
            WalkUpStep();
            Move();
            Jump();
            Rotate();
            Lean();
            LimitSpeed();
        }
    }

    public void OnDrawGizmos()
    {
        if (Application.isPlaying)
        {
            Gizmos.color = Color.magenta;
            Gizmos.DrawSphere(_footStepPosition, 0.2f);
        }
    }

    private void WalkUpStep()
    {
        // The probe point is stepHeight above the foot, pushed ahead by the move input times
        // stairMaxDistance; with full input (1,0,0) and the defaults it sits 2 units ahead and 0.7
        // above the foot.
        _footStepPosition = _cachedTransform.position + _capsuleCenter +
            new Vector3(_characterViewRef.Model.MoveInput.x * stairMaxDistance, stepHeight - _halfCapsuleHeight, _characterViewRef.Model.MoveInput.z * stairMaxDistance);

        _groundY = _cachedTransform.position.y + _bottomFootOffset;

		// The ray reaches down stepHeight − minStairHeight = 0.6, so it only hits stair surfaces
		// between 0.1 and 0.7 above the foot.
		if (Physics.Raycast(_footStepPosition, Vector3.down, out _raycastHit, stepHeight - minStairHeight, GameConfig.StairsLayerMask))
		{
			// A velocity change of height / (fixedDeltaTime × stairStepForce) covers the step
			// height in about stairStepForce physics steps; a 0.4 step at a dt of 0.02 adds 20
			// upward speed.
			_characterViewRefRigidbody.AddForce((_raycastHit.point.y - _groundY) * Vector3.up / (Time.fixedDeltaTime * stairStepForce), ForceMode.VelocityChange);
		}
    }

    private void Move()
    {
        if (_characterViewRef.Model.IsGrounded)
        {
            // Looks 0.5 further down along local down, from 1.32 below the transform, for
            // environment ground.
            _footPosition = _cachedTransform.position + (-_cachedTransform.up * 1.32f);
            if (Physics.Raycast(_footPosition, -_cachedTransform.up, out _raycastHit, 0.5f, GameConfig.EnvironmentLayerMask))
            {
                // Pushes only while speed is under the input-scaled cap; a half-tilted stick with
                // SpeedAccMax 7 stops pushing above 3.5.
                if (_characterViewRefRigidbody.velocity.magnitude <=
                _characterViewRef.Model.MoveInput.magnitude * _characterViewRef.Model.SpeedAccMax)
                {
                    // Rotating the input from up onto the ground normal makes it follow slopes
                    // instead of pushing into them.
                    _characterViewRefRigidbody.AddForce(Quaternion.FromToRotation(Vector3.up, _raycastHit.normal) *
                        _characterViewRef.Model.MoveInput * _characterViewRef.Model.SpeedAcc / Time.fixedDeltaTime);
                }
                else
            {
                // When already above the cap, a dash with near-zero input keeps pushing forward at
                // DashStartSpeed.
                if (_characterViewRef.Model.MoveInput.magnitude <= 0.1f && _characterViewRef.Model.DashActive)
                {
                    _characterViewRefRigidbody.AddForce(_cachedTransform.forward * _characterViewRef.Model.DashStartSpeed / Time.fixedDeltaTime);
                }
            }
            }else if(_groundCollisionInfo != null && _groundCollisionInfo.Collision != null && _groundCollisionInfo.Collision.contacts.Length > 0)
            {
                 // Grounded but with no environment ground under the feet: the first contact of
                 // the last stay-collision tells flat ground apart from an edge.
                 _edgePoint = _groundCollisionInfo.Collision.contacts[0].point ;
                 _edgeNormal = _groundCollisionInfo.Collision.contacts[0].normal;

                // A nearly flat contact, with its normal within about 2.6° of up, gets air-style
                // control.
                if(Vector3.Dot(_edgeNormal, Vector3.up)> 0.999f){
                    if (_characterViewRefRigidbody.velocity.magnitude <=
                _characterViewRef.Model.MoveInput.magnitude * _characterViewRef.Model.SpeedAccMax)
                {
                    _characterViewRefRigidbody.AddForce(_characterViewRef.Model.MoveInput * _characterViewRef.Model.SpeedAcc * _characterViewRef.Model.AirControlRatio / Time.fixedDeltaTime);
                }
                }else if(Vector3.Dot(_edgeNormal, Vector3.up) > 0.3f){
                    // Contacts up to about 72.5° from up (dot above 0.3) are treated as an edge;
                    // steeper contacts get no force.
                    _edgeTransform.position = _edgePoint ;
                    // Facing along the normal with world up as the hint makes the helper's up axis
                    // the uphill direction along the surface.
                    _edgeTransform.LookAt(_edgePoint + _edgeNormal, Vector3.up);

                    Debug.DrawRay(_edgePoint, _edgeNormal, Color.blue, Time.deltaTime);
                    Debug.DrawRay(_edgePoint, _edgeTransform.up, Color.green, Time.deltaTime);
                    Debug.DrawRay(_edgePoint, _characterViewRef.Model.MoveInput, Color.magenta, Time.deltaTime);

                    // The vertical part of that uphill axis: about 0.71 for a 45° contact normal,
                    // and near 0 for almost flat contact.
                    _slopeRatio = Vector3.Dot(_edgeTransform.up, Vector3.up);
                    // Sliding downhill, against the uphill axis, adds up to edgeNegativeVelocity
                    // of extra push.
                    _negativeVelocityRatio = - Vector3.Dot(_characterViewRefRigidbody.velocity.normalized, _edgeTransform.up) * edgeNegativeVelocity;
                    // How far the input points downhill, from 0 to 1; pushing away from the edge
                    // fades out the toward force and hands over to input-driven force.
                    _awayRatio = Mathf.Clamp01(Vector3.Dot(-_edgeTransform.up, _characterViewRef.Model.MoveInput));
                    // With the defaults, a 45° normal, the body at rest and no input, this gives 1
                    // × 0.5 + 0.1 + 0 = 0.6 along the uphill axis.
                    _towardForce = _edgeTransform.up * (edgeForce * _slopeRatio * _slopeRatio + minEdgeForce + _negativeVelocityRatio) * (1 - _awayRatio);
                    _awayForce = _characterViewRef.Model.MoveInput * _characterViewRef.Model.SpeedAcc * _awayRatio;

                    // In Acceleration mode, dividing by fixedDeltaTime makes each value the
                    // velocity change for one step, whatever the mass.
                    _characterViewRefRigidbody.AddForce((_towardForce + _awayForce) / Time.fixedDeltaTime, ForceMode.Acceleration);
                }
            }

        }
        else
        {
            // Airborne movement uses the same input-scaled cap, with the force scaled by the
            // model's AirControlRatio.
            if (_characterViewRefRigidbody.velocity.magnitude <=
                _characterViewRef.Model.MoveInput.magnitude * _characterViewRef.Model.SpeedAccMax)
            {
                _characterViewRefRigidbody.AddForce(_characterViewRef.Model.MoveInput * _characterViewRef.Model.SpeedAcc * _characterViewRef.Model.AirControlRatio / Time.fixedDeltaTime);
            }
        }
    }

    private void Jump()
    {
        if (_characterViewRef.Model.JumpRequested && _characterViewRef.Model.JumpAllowed)
        {
            // Both flags are cleared even when airborne, so a press in the air is used up and the
            // next jump needs a release.
            _characterViewRef.Model.JumpRequested = false;
            _characterViewRef.Model.JumpAllowed = false;

            if (_characterViewRef.Model.IsGrounded)
            {
                // An impulse of 25 up plus 5 along the input, so jumps carry the stick direction.
                _characterViewRefRigidbody.AddForce(Vector3.up * 25f + _characterViewRef.Model.MoveInput * 5f, ForceMode.Impulse);
                MultiplatformStatManager.SendJumpEvent();
            }
        }
    }

    private void Rotate()
    {
        // Look input takes priority over move input; if neither passes the minimum squared
        // magnitude, the last facing is kept.
        if (_characterViewRef.Model.LookInput.sqrMagnitude > Locator.GlobalSettings.MinSqrMagAxisInput)
        {
            _characterViewRef.Rotate.SetLookAt(_characterViewRef.Model.LookInput);
        }
        else if(_characterViewRef.Model.MoveInput.sqrMagnitude > Locator.GlobalSettings.MinSqrMagAxisInput)
        {
            _characterViewRef.Rotate.SetLookAt(_characterViewRef.Model.MoveInput);
        }
    }

    private void Lean()
    {
        _characterViewRef.Lean.SetAcceleration(_characterViewRefRigidbody.velocity);
    }

    private void LimitSpeed()
    {
        _velocity = _characterViewRefRigidbody.velocity;
        // Zero velocity skips the magnitude calculation.
        if (_velocity != Vector3.zero)
        {
            _magnitude = _velocity.magnitude;
            if (_magnitude > _characterViewRef.Model.VelocityMax)
            {
                // Scaling keeps the direction; a speed of 25 with VelocityMax 20 is multiplied by
                // 0.8.
                _velocity *= (_characterViewRef.Model.VelocityMax / _magnitude);
                _characterViewRefRigidbody.velocity = _velocity;
            }
        }
    }

    public void HandleDeath()
    {
        // Releases what Start created: the collision subscription and the edge helper object.
        if (_collisionSub != null) _collisionSub.Dispose();
        GameObject.Destroy(_edgeTransform.gameObject);
    }
}
