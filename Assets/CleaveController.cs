/*
 * Holds a weapon's blade inside a struck body while it cuts, and turns the cut into damage
 * reports. Cleave adds a ConfigurableJoint to the weapon's rigidbody at the hit point and connects
 * it to the struck body. Each FixedUpdate compares the joint's two anchors to measure how far the
 * blade has been pushed sideways and how far it has twisted. It then moves the connected anchor or
 * the angular limit a step to follow, and combines both measures into a slice value that is
 * published through WhenCleaveUpdate once it exceeds 1. SetWeapon must be called before Cleave.
 * RemoveSpring tears the joint down and WhenCleaveEnd fires.
 */
using System;
using UnityEngine;
using UniRx;

public class CleaveController : MonoBehaviour
{
        private int _collisionFrame = 1;
        /// <summary>
        /// Emits this controller on each physics step whose slice value exceeds 1;
        /// LatestDamageInfo, LatestPosition and LatestVelocity are set just before the emission, so
        /// subscribers can read them from the sent controller.
        /// </summary>
        public IObservable<CleaveController> WhenCleaveUpdate
        {
                get
                {
                        return _whenCleaveUpdate;
                }
        }
        readonly ISubject<CleaveController> _whenCleaveUpdate =
                new Subject<CleaveController>();
        /// <summary>
        /// Emits right after RemoveSpring, when the joint is already handed to Destroy and blade
        /// collisions with ConnectedCollider are switched back on.
        /// </summary>
        public IObservable<CleaveController> WhenCleaveEnd
        {
                get
                {
                        return _whenCleaveEnd;
                }
        }
        readonly ISubject<CleaveController> _whenCleaveEnd =
                new Subject<CleaveController>();
        public Transform CleaveObject;
        public TriggerController CleaveTrigger;
        /// <summary>
        /// Minimum length of the sharpness-scaled anchor offset, in weapon-local units, before the
        /// connected anchor moves; PositionIncrement is the Lerp fraction applied per physics step.
        /// </summary>
        public float PositionThreshold = 1.0f;
        public float PositionIncrement = 0.1f;
        /// <summary>
        /// Factors chosen by the sign of the anchor offset on weapon x and z. The offset times
        /// these factors decides whether and how far the connected anchor follows; the offset times
        /// one minus them gives position damage. The X pair also scales the rotation angle in
        /// CleaveRotation.
        /// </summary>
        public float SharpnessPosZ = 1.0f;
        public float SharpnessNegZ = 1.0f;
        public float SharpnessPosX = 1.0f;
        public float SharpnessNegX = 1.0f;
        /// <summary>
        /// When set, the cut point is pinned to weapon x = 0 and the blade may slide along its own
        /// z between BladeShiftMin and BladeShiftMax, which also changes _depth.
        /// </summary>
        public bool BladeShiftActive;
        /// <summary>
        /// Degrees of misalignment needed before the angular limit moves; RotationIncrement is the
        /// fraction of that angle added to _jointRotation per step.
        /// </summary>
        public float RotationThreshold = 5.0f;
        public float RotationIncrement = 0.1f;
        public float BladeShiftMin = 0.5f;
        public float BladeShiftMax = 2.5f;
        /// <summary>
        /// When false, the hit point is flattened to weapon y = 0 and the joint uses the weapon's
        /// fixed up and forward axes; when true, the point keeps its y and the axes come from the
        /// hitting collider.
        /// </summary>
        public bool OmniDirectional;
        public IDamageInfo LatestDamageInfo;
        public Vector3 LatestPosition;
        public Vector3 LatestVelocity;
        public IDamageReceiver DamageReceiver;
        public GameObject ConnectedGo;
        public Collider ConnectedCollider;
        private Rigidbody _connectedRb;
        private TriggerController _connectedVolume;
        private ConfigurableJoint _spring;
        private Vector3 _connectedInitialDirection;
        private Vector3 _connectedInitialAxis;
        /// <summary>
        /// Accumulated angular X target in degrees; RemoveSpring resets it to 0, so a new cleave
        /// starts with its limit centred on 0.
        /// </summary>
        private float _jointRotation;
        private SoftJointLimit _xLowLimit;
        private SoftJointLimit _xHighLimit;
        private IWeaponController _weapon;
        private float _materialDensity = 1.0f;
        /// <summary>
        /// Weapon body that receives the joint; Start looks it up only when it was left unassigned.
        /// </summary>
        public Rigidbody _rb;
        private SoftJointLimitSpring _linearSpring;
        private SoftJointLimitSpring _xSpring;
        /// <summary>
        /// Scales both spring stiffness and damage; it is 0.5 at the start of every cleave, and
        /// BladeShift maps it into 0.3..1.
        /// </summary>
        private float _depth;
        private int[] _owner;
        private IDisposable _sub;
        private IWeaponModel _model;
        private float _posDamage;
        private float _rotDamage;
        private float _slice;
        private float _damage;
        private float _impact;
        private float _temp;
        private float _fuel;
        private Vector3 _cleavePosition;
        private SoftJointLimit _linearLimit;
        private Vector3 _anchorWeapon;
        private Vector3 _connectedAnchorWorld;
        private Vector3 _connectedAnchorWeapon;
        private Vector3 _distance;
        private Vector3 _shiftVectorWeapon;
        private Vector3 _shiftVectorWorld;
        private Vector3 _shiftWorld;
        private Vector3 _scaleVector;
        private Vector3 _shiftDistance;
        private float _newZ;
        private float _remainder;
        private Vector3 _currentPos;
        private float _depthMin;
        private float _depthMax;
        private Vector3 _inverseVector;
        private float _rotationAngle;
        private float _rotationDamage;
        private float _maxVelocity;
        private float _zScale;
        private float _xScale;
        private Vector3 _anchorPos;
        private Vector3 _anchorVector;
        private Vector3 _anchorAxis;

        private void Start()
        {
                if (_rb == null)
                {
                        _rb = GetComponent<Rigidbody>();
                }
        }

        private void FixedUpdate()
        {
                // The Unity object test treats a destroyed joint as absent, so nothing runs
                // between cleaves.
                if (_spring)
                {
                        if (_connectedRb)
                        {
                                // Springs are re-tuned every step because their stiffness depends
                                // on the weapon's current speed.
                                SetSprings(_rb.velocity.magnitude);
                                // Position damage is weighted by 100 and rotation damage by 1,
                                // both times depth; position damage 1.5 at depth 0.5 gives 75
                                // before SliceMultiplier.
                                _posDamage = CleavePosition() * _depth * 100.0f;
                                _rotDamage = CleaveRotation() * _depth * 1.0f;
                                _slice = (_posDamage + _rotDamage) *
                                        _model.SliceMultiplier;
                                
                                if (_slice > 1.0f)
                                {
                                        // Only the slice channel is reported, so the position
                                        // value CleavePosition left in _damage is overwritten with
                                        // 0 here.
                                        _damage = 0.0f;
                                        _impact = 0.0f;
                                        _temp = 0.0f;
                                        _fuel = 0.0f;
                                
                                        LatestDamageInfo =
                                                new DamageInfo(_owner,
                                                               _damage,
                                                               _slice,
                                                               _impact,
                                                               null,
                                                               _rb,
                                                               _weapon,
                                                               _temp,
                                                               _fuel);
                                
                                        LatestPosition = CleaveObject.position;
                                        LatestVelocity = _rb.velocity;
                                        _whenCleaveUpdate.OnNext(this);
                                }
                        }
                        else
                        {
                                // The struck body is null or destroyed, so the cut ends. If Cleave
                                // received no body, the joint is removed on the first step.
                                RemoveSpring();
                                _whenCleaveEnd.OnNext(this);
                        }

                        _collisionFrame--;
                }
        }

        public void SetWeapon(IWeaponController weaponController)
        {
                _weapon = weaponController;
        }

        /// <summary>
        /// Starts a cut only when no joint is active; calls made while one exists are ignored.
        /// position is in world space. connectedVolume and the weapon from SetWeapon are used
        /// without null checks.
        /// </summary>
        public void Cleave(Vector3 position,
                           Collider myCollider,
                           Rigidbody connectedRb,
                           Collider connectedCollider,
                           TriggerController connectedVolume,
                           float density,
                           int[] playerId,
                           IDamageReceiver damageReceiver,
                           IWeaponModel model)
        {
                if (!_spring)
                {
                        _collisionFrame = 1;
                        _owner = playerId;
                        _model = model;
                        DamageReceiver = damageReceiver;
                        _connectedRb = connectedRb;
                        ConnectedGo = connectedRb != null ? connectedRb.gameObject : null;
                        ConnectedCollider = connectedCollider;
                        _connectedVolume = connectedVolume;
                        // Disposed in RemoveSpring; HandleExit ends the cut when CleaveTrigger
                        // leaves this volume.
                        _sub = _connectedVolume.WhenExited.Subscribe(HandleExit);
                        _materialDensity = density;

                        _cleavePosition = _rb.transform.InverseTransformPoint(position);

                        if (BladeShiftActive)
                        {
                                _cleavePosition.x = 0.0f;
                                // Both branches start at depth 0.5; with blade shift on,
                                // BladeShift replaces it on the first step where the offset passes
                                // PositionThreshold.
                                _depth = 0.5f;
                        }
                        else
                        {
                                _depth = 0.5f;
                        }

                        if (!OmniDirectional)
                        {
                                _cleavePosition.y = 0.0f;
                        }

                        // CleaveObject marks the cut point, and its local position becomes the
                        // joint anchor.
                        CleaveObject.localPosition = _cleavePosition;
                        
                        _spring = _rb.gameObject.AddComponent<ConfigurableJoint>();
                        _spring.anchor = CleaveObject.localPosition;
                        if (!OmniDirectional)
                        {
                                _spring.axis = Vector3.up;
                                _spring.secondaryAxis = Vector3.forward;
                        }
                        else
                        {
                                _spring.axis =
                                        _rb.transform.InverseTransformDirection(myCollider.transform.up);
                                _spring.secondaryAxis =
                                        _rb.transform.InverseTransformDirection(myCollider.transform.forward);
                        }

                        // The blade may slide along the joint's primary axis and swing about the
                        // other two angular axes. Sideways translation is locked, and twist about
                        // the primary axis is held near _jointRotation by SetAngularXLimit.
                        _spring.xMotion = ConfigurableJointMotion.Free;
                        _spring.yMotion = ConfigurableJointMotion.Locked;
                        _spring.zMotion = ConfigurableJointMotion.Locked;
                        _spring.angularXMotion = ConfigurableJointMotion.Limited;
                        _spring.angularYMotion = ConfigurableJointMotion.Free;
                        _spring.angularZMotion = ConfigurableJointMotion.Free;
                        // The spring structs must exist before SetSprings writes into them.
                        _linearSpring = new SoftJointLimitSpring();
                        _xSpring = new SoftJointLimitSpring();
                        SetSprings(_rb.velocity.magnitude);

                        _linearLimit = new SoftJointLimit();
                        _linearLimit.limit = 0.01f;
                        _spring.linearLimit = _linearLimit;

                        // _jointRotation is normally 0 here because RemoveSpring resets it.
                        SetAngularXLimit(_jointRotation);
                        // World-space fallbacks; with a connected body they are replaced by values
                        // local to that body, so CleaveRotation can rebuild them from the body's
                        // current rotation.
                        _connectedInitialDirection = _rb.transform.right;
                        _connectedInitialAxis = -_rb.transform.up;

                        // Blade colliders ignore the struck collider while cutting; RemoveSpring
                        // restores this.
                        _weapon.IgnoreBladeCollisions(ConnectedCollider, true);
                        _spring.enableCollision = true;
                        if (_connectedRb)
                        {
                                _spring.connectedBody = _connectedRb;
                                _connectedInitialDirection =
                                        _connectedRb.transform
                                                    .InverseTransformVector(transform.right);
                                _connectedInitialAxis =
                                        _connectedRb.transform
                                                    .InverseTransformVector(-transform.up);
                                // Auto-configuration is off so the connected anchor stays wherever
                                // CleavePosition moves it.
                                _spring.autoConfigureConnectedAnchor = false;
                                // A zeroed report gives subscribers a value before the first
                                // slice.
                                LatestDamageInfo = new DamageInfo(_owner,
                                                                  0.0f,
                                                                  0.0f,
                                                                  0.0f,
                                                                  null,
                                                                  _rb,
                                                                  _weapon,
                                                                  0.0f,
                                                                  0.0f);
                        }
                }
        }

        /// <summary>
        /// Measures the weapon anchor's offset from the connected anchor in weapon space. When the
        /// sharpness-scaled offset exceeds PositionThreshold, it moves the connected anchor a
        /// PositionIncrement fraction toward its target and returns damage from the unscaled
        /// offset; otherwise it returns 0. Example: offset (0,0,3), SharpnessPosZ 0.5 and threshold
        /// 1 give a scaled 1.5, which passes; the anchor moves 10% of a 1.5 shift, and damage is 3
        /// × (1 − 0.5) = 1.5.
        /// </summary>
        private float CleavePosition()
        {
                _anchorWeapon = _spring.anchor;
                // The connected anchor is stored relative to the struck body, so it goes through
                // world space to reach weapon space.
                _connectedAnchorWorld =
                        _connectedRb.transform
                                    .TransformPoint(_spring.connectedAnchor);
                _connectedAnchorWeapon =
                        _rb.transform
                           .InverseTransformPoint(_connectedAnchorWorld);

                _distance = _anchorWeapon - _connectedAnchorWeapon;

                _distance = ApplyDirectionalThresholds(_distance);

                _damage = 0.0f;
                if (_distance.magnitude > PositionThreshold)
                {
                        var newZ = _distance.z;
                        // With blade shift, the blade slides first, and only the part clamped off
                        // by its range moves the connected anchor along z.
                        if (BladeShiftActive)
                        {
                                newZ = BladeShift(_anchorWeapon, _distance);
                        }

                        _shiftVectorWeapon = new Vector3(_distance.x,
                                                         0.0f,
                                                         newZ);
                        _shiftVectorWorld =
                                _rb.transform.TransformVector(_shiftVectorWeapon);
                        _shiftWorld =
                                _connectedAnchorWorld + _shiftVectorWorld;

                        // Orange Scene-view line from the current connected anchor to its target.
                        Debug.DrawLine(_connectedAnchorWorld,
                                       _shiftWorld,
                                       new Color(1.0f,
                                                 0.5f,
                                                 0.0f));

                        _spring.connectedAnchor =
                                Vector3.Lerp(_spring.connectedAnchor,
                                             _connectedRb.transform
                                                         .InverseTransformPoint(_shiftWorld),
                                             PositionIncrement);

                        // Damage uses the raw offset, not the threshold-scaled one.
                        _damage =
                                ApplyDirectionalDamage(_anchorWeapon - _connectedAnchorWeapon).magnitude;
                }

                return _damage;
        }

        /// <summary>
        /// Scales x and z by the sharpness matching each component's sign, with zero counted as
        /// negative; y is unchanged. For example, (0.4, 0, −2) with SharpnessPosX 0.5 and
        /// SharpnessNegZ 0.25 becomes (0.2, 0, −0.5).
        /// </summary>
        private Vector3 ApplyDirectionalThresholds(Vector3 distance)
        {
                var posZ = 1.0f;
                var posX = 1.0f;
                if (distance.z > 0.0f)
                {
                        posZ = SharpnessPosZ;
                }
                else
                {
                        posZ = SharpnessNegZ;
                }

                if (distance.x > 0.0f)
                {
                        posX = SharpnessPosX;
                }
                else
                {
                        posX = SharpnessNegX;
                }

                _scaleVector = new Vector3(posX,
                                           1.0f,
                                           posZ);
                distance = Vector3.Scale(distance, _scaleVector);
                return distance;
        }

        /// <summary>
        /// Uses the same sign choice with one minus sharpness, so sharpness 1 gives no damage on
        /// that side and sharpness 0 gives the full offset.
        /// </summary>
        private Vector3 ApplyDirectionalDamage(Vector3 distance)
        {
                var negZ = 1.0f;
                var negX = 1.0f;
                if (distance.z > 0.0f)
                {
                        negZ = 1.0f - SharpnessPosZ;
                }
                else
                {
                        negZ = 1.0f - SharpnessNegZ;
                }

                if (distance.x > 0.0f)
                {
                        negX = 1.0f - SharpnessPosX;
                }
                else
                {
                        negX = 1.0f - SharpnessNegX;
                }

                _scaleVector = new Vector3(negX,
                                           1.0f,
                                           negZ);
                distance = Vector3.Scale(distance, _scaleVector);
                return distance;
        }

        /// <summary>
        /// Clamps the z the cut point would take into BladeShiftMin..BladeShiftMax and moves
        /// CleaveObject and the joint anchor there. It returns the clamped-off part as the z shift
        /// for the connected anchor. BladeShiftMax must exceed BladeShiftMin for the depth
        /// division.
        /// </summary>
        private float BladeShift(Vector3 anchorWeapon, Vector3 distance)
        {
                // Weapon anchor minus the scaled offset; with sharpness 1 on both axes this is the
                // connected anchor itself.
                _shiftDistance = (anchorWeapon - distance);                

                _newZ = Mathf.Min(Mathf.Max(BladeShiftMin,
                                            _shiftDistance.z),
                                  BladeShiftMax);

                // Zero while in range; a z of 3 with max 2.5 gives −0.5.
                _remainder = _newZ - _shiftDistance.z;


                _currentPos = new Vector3(0.0f,
                                          0.0f,
                                          _newZ);

                CleaveObject.localPosition = _currentPos;

                // Depth falls linearly from 1 at BladeShiftMin to 0.3 at BladeShiftMax; with min
                // 0.5, max 2.5 and z 1.5, 1 − 0.5 = 0.5 maps to 0.65.
                _depth = 1.0f - (_newZ - BladeShiftMin) /
                         (BladeShiftMax - BladeShiftMin);
                _depthMin = 0.3f;
                _depthMax = 1.0f;
                _depth = _depth * (_depthMax - _depthMin) + _depthMin;
                _spring.anchor = CleaveObject.localPosition;

                return _remainder;
        }


        /// <summary>
        /// Rebuilds the blade direction recorded at cleave time from the struck body's current
        /// rotation and turns it by _jointRotation about the recorded axis. It then measures, in
        /// CleaveObject space, how far the blade is off that expectation. Past the threshold, a
        /// RotationIncrement fraction is added to _jointRotation. For example, angle 20, threshold
        /// 5, increment 0.1 and SharpnessPosX 1 move the limit 2 degrees and return 20.
        /// </summary>
        private float CleaveRotation()
        {
                _anchorPos =
                        _connectedRb.transform
                                    .TransformPoint(_spring.connectedAnchor);
                _anchorVector =
                        _connectedRb.transform
                                    .TransformVector(_connectedInitialDirection);
                _anchorAxis =
                        _connectedRb.transform
                                    .TransformVector(_connectedInitialAxis);

                // Scene-view lines: magenta for the current blade right, blue for the recorded
                // direction, cyan for the expected direction after joint rotation, and red for the
                // axis.
                Debug.DrawLine(CleaveObject.position,
                               CleaveObject.position + transform.right,
                               Color.magenta);
                Debug.DrawLine(_anchorPos,
                               _anchorPos + _anchorVector,
                               Color.blue);
                Debug.DrawLine(_anchorPos,
                               _anchorPos +
                               Quaternion.AngleAxis(_jointRotation,
                                                    _anchorAxis) *
                               _anchorVector,
                               Color.cyan);
                Debug.DrawLine(_anchorPos,
                               _anchorPos + _anchorAxis,
                               Color.red);

                _inverseVector =
                        CleaveObject.InverseTransformVector(Quaternion.AngleAxis(_jointRotation,
                                                                                 _anchorAxis) *
                                                            _anchorVector);
                // Zero when the vector lies along CleaveObject's −y, and positive when it turns
                // toward −z.
                _rotationAngle = Mathf.Atan2(-_inverseVector.z,
                                             -_inverseVector.y) *
                                 Mathf.Rad2Deg;
                
                _rotationDamage = 0.0f;
                // Twist beyond ±178 degrees ends the cut; the bounds in the two checks below also
                // stop accumulation past it.
                if (_jointRotation > 178.0f || _jointRotation < -178.0f)
                {
                        RemoveSpring();
                        _whenCleaveEnd.OnNext(this);
                }
                
                
                
                if (_rotationAngle * SharpnessPosX > RotationThreshold &&
                    _jointRotation < 178.0f)
                {
                        _jointRotation +=
                                _rotationAngle * RotationIncrement;
                        SetAngularXLimit(_jointRotation);
                        _rotationDamage = _rotationAngle * SharpnessPosX;
                }

                if (_rotationAngle * SharpnessNegX < -RotationThreshold &&
                    _jointRotation > -178.0f)
                {
                        _jointRotation +=
                                _rotationAngle * RotationIncrement;
                        SetAngularXLimit(_jointRotation);
                        _rotationDamage = -_rotationAngle * SharpnessNegX;
                }

                return _rotationDamage;
        }

        private float CheckRotation(float f)
        {
                return f;
        }

        /// <summary>
        /// Clamps speed to 50 and falls linearly from a multiplier of 1 at rest to 0 at 50 or more,
        /// so a faster weapon cuts against softer springs. At speed 25 the multiplier is 0.5, which
        /// with density 1 and depth 0.5 gives stiffness 2500.01.
        /// </summary>
        private void SetSprings(float velocity)
        {
                _maxVelocity = 50.0f;
                if (velocity > _maxVelocity)
                {
                        velocity = _maxVelocity;
                }

                var mult = 1.0f - (velocity / _maxVelocity);

                SetLinearSpring(mult);
                SetXSpring(mult);
        }

        private void SetLinearSpring(float value)
        {
                // The added 0.01 keeps stiffness above zero at full speed.
                _linearSpring.spring =
                        10000.0f * _materialDensity * value * _depth + 0.01f;

                _linearSpring.damper = 1.0f;
                _spring.linearLimitSpring = _linearSpring;
        }
        private void SetXSpring(float value)
        {
                // No damper is set, so the angular spring keeps whatever damper the struct was
                // created with.
                _xSpring.spring = 10000.0f * _materialDensity *
                                  value * _depth + 0.01f;
                _spring.angularXLimitSpring = _xSpring;
        }

        /// <summary>
        /// Sets the low and high limits 0.02 degrees apart around angle, pinning twist there while
        /// the X spring lets it give. The struct copies must be assigned back for the joint to see
        /// them.
        /// </summary>
        private void SetAngularXLimit(float angle)
        {
                _xLowLimit.limit = angle - 0.01f;
                _spring.lowAngularXLimit = _xLowLimit;
                _xHighLimit.limit = angle + 0.01f;
                _spring.highAngularXLimit = _xHighLimit;
        }

        private void HandleExit(Collider other)
        {
                // Exit events from any other collider are ignored.
                if (other == CleaveTrigger.Collider)
                {
                        RemoveSpring();
                        _whenCleaveEnd.OnNext(this);
                }
        }

        /// <summary>
        /// Undoes Cleave's setup and needs an active cut, since _weapon and _sub are used
        /// unchecked. Destroy only queues the joint for removal, and resetting _jointRotation keeps
        /// the next cut centred on 0.
        /// </summary>
        private void RemoveSpring()
        {
                _weapon.IgnoreBladeCollisions(ConnectedCollider, false);
                Destroy(_spring);
                _sub.Dispose();
                _jointRotation = 0.0f;
        }
}
