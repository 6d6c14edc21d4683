/*
 * Drives a held weapon toward an aim point with a physics spring. HandleWeaponPickedup creates a
 * kinematic, gravity-free target body under Locator.WeaponContainer. Each PointWeaponCalc call
 * adds a SpringJoint from the weapon to that body if none exists, then moves the target 2.6 units
 * out from the weapon, in a direction built from the axis and action inputs that the setters
 * store. PointWeaponCancel removes only the joint and restores idle drag; HandleWeaponReleased
 * also clears the axis input and destroys the target. PointWeaponCalc writes to the target
 * transform, so HandleWeaponPickedup must run before it.
 */
using System;
using UnityEngine;

internal class PointWeaponSpring : IPointWeaponSpring
{
	private readonly IWeaponView _view;
	private readonly IPointSpringWeaponModel _model;
	private bool _weaponSpringDebug = true;
	private Transform _targetTransform;
	private GameObject _targetGameObject;
	private Vector3 _targetPos;
	private SpringJoint _targetSpring;
	private Rigidbody _targetRigidBody;
	private RaycastHit _groundCastHit;
	private float _actionInput;
	private float _actionInput2;
	private Vector2 _axisInput;
	private float _finalAngle;
	private float _angle1;
	private float _angle2;
	private Vector3 _pointSpringOffset;
	private float _pointSpringStrength;
	private float _pointSpringDamper;
	private Vector3 _pointAt;
	private Vector3 _targetRot;
	private Vector3 _groundHeightOffset;
	private Vector3 _groundHeightRayPoint;
	private float _pointWeaponAimAngle;

	public PointWeaponSpring(IWeaponView view, IPointSpringWeaponModel model)
	{
		_view = view;
		_model = model;
	}

	/// <summary>
	/// The values are cached, so a joint that CreateJoint builds later picks them up; a joint that
	/// already exists is updated at once.
	/// </summary>
	public void UpdateSpringSettings(Vector3 offset, float strength, float damper)
	{
		_pointSpringOffset = offset;
		_pointSpringStrength = strength;
		_pointSpringDamper = damper;

		if (_targetSpring != null)
		{
			SetTargetSpringValues();
		}
	}

	public void PointWeaponCalc(Transform heldPivot, Transform ownerTransform, bool twoHanded)
	{
		if (_targetSpring == null)
		{
			CreateJoint();
		}

		if (twoHanded)
		{
			// Two inputs, each clamped to 0..1 by Mathf.Lerp, blend four angles: both at 0 give
			// WeaponAngleTwo, only the first at 1 gives WeaponAngleTwo2, only the second at 1
			// gives WeaponAngleTwo3, and both at 1 give WeaponAngleTwo4.
			_angle1 = Mathf.Lerp(_model.WeaponAngleTwo, _model.WeaponAngleTwo2, _actionInput);
			_angle2 = Mathf.Lerp(_angle1, _model.WeaponAngleTwo3, _actionInput2);
			_finalAngle = Mathf.Lerp(_angle2, _model.WeaponAngleTwo4, _actionInput*_actionInput2);
		}
		else
		{
			_finalAngle = Mathf.Lerp(_model.WeaponAngleOne, _model.WeaponAngleOne2, _actionInput);
		}

		_pointWeaponAimAngle = _finalAngle;
		// The angle becomes a fraction a of 90 degrees, which tilts the axis direction upward.
		// With a=0.5 and axis (1,0) the vector is (0.5,0.5,0), 45 degrees up, and a=1 points
		// straight up. Above 1 the vertical part falls and the horizontal part flips sign, so
		// a=1.33 gives (-0.33,0.67,0), leaning back over.
		_pointWeaponAimAngle /= 90;
		_pointAt = (new Vector3(_axisInput.x*(1 - Mathf.Abs(_pointWeaponAimAngle)),
			_pointWeaponAimAngle - Mathf.Max(_pointWeaponAimAngle - 1, 0)*2,
			_axisInput.y*(1 - Mathf.Abs(_pointWeaponAimAngle)))).normalized;

		// The weapon's forward turns at most 100*fixedDeltaTime radians toward the aim, e.g. 2
		// radians for a 0.02 step. A magnitude delta of 0 keeps it at unit length, so the target
		// lands 2.6 units away.
		_targetRot = Vector3.RotateTowards(_view.MyTransform.forward, _pointAt, 100*Time.fixedDeltaTime, 0);
		_targetPos = _view.MyTransform.position + _targetRot*(2.60f);
		_groundHeightOffset = Vector3.zero;

		_groundHeightRayPoint = _targetPos;
		_groundHeightRayPoint.y = ownerTransform.position.y;

		// The ray starts 2 units above the owner's height, directly under the target point, and
		// reaches 6 units down, so it finds ground from 2 units above to 4 units below the owner.
		if (Physics.Raycast(_groundHeightRayPoint + Vector3.up*2, -Vector3.up, out _groundCastHit, 6f, GameConfig.EnvironmentLayerMask))
		{
			Debug.DrawLine(_groundHeightRayPoint, _groundCastHit.point, Color.yellow);
			Debug.DrawRay(_groundCastHit.point, _groundCastHit.normal, Color.red);
			_groundHeightOffset = _groundCastHit.point - _groundHeightRayPoint;
			_groundHeightOffset.y += 1.3f;
		}

		_targetTransform.position = _targetPos;
	}

	public void PointWeaponCancel()
	{
		RemovePointSpring();
	}

	public void HandleWeaponPickedup()
	{
		if (_targetGameObject == null)
		{
			CreateTarget();
		}
	}

	public void HandleWeaponReleased()
	{
		_axisInput = Vector2.zero;
		RemovePointSpring();
		Destroy();
	}

	/// <summary>
	/// Nulling the field lets the next PointWeaponCalc build a fresh joint.
	/// </summary>
	private void RemovePointSpring()
	{
		if (_targetSpring != null)
		{
			UnityEngine.Object.Destroy(_targetSpring);
			_targetSpring = null;
		}

		_view.SetDrag(_model.DragIdle, _model.DragAngularIdle);
	}

	public void AxisInput(Vector2 value)
	{
		_axisInput = value;
	}

	public void ActionInput(float value)
	{
		_actionInput = value;
	}

	public void ActionInput(float value, float value2)
	{
		_actionInput = value;
		_actionInput2 = value2;
	}

	public void DebugVisualsEnabled(bool value)
	{
		_weaponSpringDebug = value;
	}

	/// <summary>
	/// Destroying the GameObject also removes its Rigidbody. The spring joint sits on the weapon
	/// itself, so RemovePointSpring has to remove it separately.
	/// </summary>
	public void Destroy()
	{
		if (_targetTransform != null)
		{
			UnityEngine.Object.Destroy(_targetGameObject);
			_targetGameObject = null;
			_targetTransform = null;
			_targetRigidBody = null;
		}
	}

	private void CreateJoint()
	{
		_targetSpring = _view.MyTransform.gameObject.AddComponent<SpringJoint>();

		_targetSpring.autoConfigureConnectedAnchor = false;
		_targetSpring.connectedAnchor = Vector3.zero;

		SetTargetSpringValues();
		_view.SetDrag(_model.DragHeld, _model.DragAngularHeld);

		_targetSpring.connectedBody = _targetRigidBody;
	}

	private void CreateTarget()
	{
		_targetGameObject = new GameObject("PointWeaponSpring_Target");
		_targetTransform = _targetGameObject.transform;
		_targetTransform.parent = Locator.WeaponContainer;
		_targetRigidBody = _targetGameObject.AddComponent<Rigidbody>();
		_targetRigidBody.useGravity = false;
		_targetRigidBody.isKinematic = true;
		_targetTransform.position = _targetPos;
	}

	/// <summary>
	/// Zero min and max distance make the joint pull the anchor toward the target's exact position.
	/// </summary>
	private void SetTargetSpringValues()
	{
		_targetSpring.anchor = _pointSpringOffset;
		_targetSpring.spring = _pointSpringStrength;
		_targetSpring.damper = _pointSpringDamper;
		_targetSpring.minDistance = 0;
		_targetSpring.maxDistance = 0;
	}
}
