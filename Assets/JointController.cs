/*
 * Builds a ConfigurableJoint on a given object that pins it to a connected body, or to the world
 * when none is given, using tight spring-backed limits. It also adds a JointViewMB whose break
 * callback is republished as this controller on WhenJointBroken. The joint starts unbreakable.
 * SetBreakable or MomentaryInvulnerable later applies the stored break force and torque, and
 * DoDestroy removes both added components.
 */
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;
using UniRx;

public class JointController : IJointController
{
	private const float InvulnerableTime = 0.5f;

	private readonly ConfigurableJoint _myJoint;
	private readonly SoftJointLimit _linearLimit;
	private readonly SoftJointLimit _xLowLimit;
	private readonly SoftJointLimit _xHighLimit;
	private readonly SoftJointLimit _yLimit;
	private readonly SoftJointLimitSpring _limitSpring;

	private readonly ISubject<IJointController> _whenJointBroken = new Subject<IJointController>();
	private Task _jointBreakTask;
	private readonly IJointView _jointView;

	private readonly float _breakForce;
	private readonly float _breakTorque;

	public JointController(Transform jointObject, Rigidbody connectedBody, Transform locator, float springStrength, float breakForce, float breakTorque)
	{
		// Both thresholds stay infinite until the end of the constructor. The joint's own
		// breakForce and breakTorque are not set here, so they keep Unity's infinite default.
		_breakForce = float.PositiveInfinity;
		_breakTorque = float.PositiveInfinity;

		// Create joint, set initial settings
		_myJoint = jointObject.gameObject.AddComponent<ConfigurableJoint>();
		_jointView = jointObject.gameObject.AddComponent<JointViewMB>();
		_jointView.WhenJointBroken.Subscribe(HandleJointBroken);

		_myJoint.autoConfigureConnectedAnchor = false;
		_myJoint.anchor = locator.localPosition; // especially our anchor
		if (connectedBody == null)
		{
			_myJoint.configuredInWorldSpace = true;
		}

		// LOCKED MOTION
		_myJoint.xMotion = ConfigurableJointMotion.Locked;
		_myJoint.yMotion = ConfigurableJointMotion.Locked;
		_myJoint.zMotion = ConfigurableJointMotion.Locked;

		// Free angular motion on purpose
		_myJoint.angularXMotion = ConfigurableJointMotion.Free;
		_myJoint.angularYMotion = ConfigurableJointMotion.Free;
		_myJoint.angularZMotion = ConfigurableJointMotion.Locked;

		// Set linear limits
		_linearLimit.limit = 0.01f;
		_myJoint.linearLimit = _linearLimit; 
		
		// Set xJointLimits
		_xLowLimit.limit = -0.01f;
		_myJoint.lowAngularXLimit = _xLowLimit;
		
		_xHighLimit.limit = 0.01f;
		_myJoint.highAngularXLimit = _xHighLimit;

		// Set yJointLimits
		_yLimit.limit = 0.01f;
		_myJoint.angularYLimit = _yLimit;

		// Set spring strength
		_limitSpring.spring = springStrength;
		// SoftJointLimitSpring is a struct, so each assignment copies it and raising spring
		// afterwards leaves the angular springs unchanged. With springStrength 50, the angular
		// springs get 50 and the linear spring gets 500.
		_myJoint.angularXLimitSpring = _limitSpring;
		_myJoint.angularYZLimitSpring = _limitSpring;

		_limitSpring.spring = springStrength*10f;
		_myJoint.linearLimitSpring = _limitSpring;

		// Connect
		if (connectedBody != null)
		{
			// The connected body is placed on the locator before it is attached, so both bodies
			// already line up at the anchor when the joint takes hold.
			connectedBody.position = locator.position; // position it perfectly corresponding to the locator
			connectedBody.transform.localRotation = locator.transform.localRotation; // set rotation to match perfectly too

			_myJoint.connectedBody = connectedBody;
		}

		_breakForce = breakForce;
		_breakTorque = breakTorque;
	}

	public IObservable<IJointController> WhenJointBroken
	{
		get { return _whenJointBroken; }
	}

	public void MomentaryInvulnerable()
	{
		// Repeated calls stop the earlier task before starting another, so each call begins a
		// fresh 0.5-second window.
		if (_jointBreakTask != null)
		{
			_jointBreakTask.Stop();
			_jointBreakTask = null;
		}

		_jointBreakTask = new Task(SetJointBreakableRoutine(), true);
	}

	public void SetBreakable(bool value)
	{
		// Unity's overloaded null check is true for destroyed components, so after DoDestroy this
		// does nothing.
		if (_myJoint != null)
		{
			if (value)
			{
				_myJoint.breakForce = _breakForce;
				_myJoint.breakTorque = _breakTorque;
			}
			else
			{
				_myJoint.breakForce = float.PositiveInfinity;
				_myJoint.breakTorque = float.PositiveInfinity;
			}
		}
	}

	public void DoDestroy()
	{
		_jointView.DoDestroy();
		Object.Destroy(_myJoint);
	}

	private void HandleJointBroken(float breakForce)
	{
		_whenJointBroken.OnNext(this);
	}

	private IEnumerator SetJointBreakableRoutine()
	{
		SetBreakable(false);
		yield return new WaitForSeconds(InvulnerableTime);
		SetBreakable(true);
	}
}
