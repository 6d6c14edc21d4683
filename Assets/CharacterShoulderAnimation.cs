/*
 * Each LateUpdate, after animation has posed the rig, this measures both hands in Parent's local
 * space and twists the shoulder bones to follow them. Bones turn about the right axis by the
 * hands' depth difference plus their sideways average, and about up by their forward offset.
 * ReverseBones get the difference and forward terms negated. Each elbow target's local z is set to
 * its hand's local height minus one.
 */
using UnityEngine;


public class CharacterShoulderAnimation : MonoBehaviour {
	public Transform Parent;
	public Transform[] Bones;
	public Transform[] ReverseBones;
	public Transform LeftHand;
	public Transform RightHand;
	public Transform ElbowLeft;
	public Transform ElbowRight;
	public float ForwardZero;
	public float ForwardValue;
	public float SideValue;
	public float DifferenceValue;

	Vector3 _leftLocal;
	Vector3 _rightLocal;
	Vector3 _handAverage;
	
	float _difference;
	float _forward;
	float _side;
	Quaternion _yRotation;
	Quaternion _reverseYRotation;
	Quaternion _xRotation;
	Quaternion _reverseXRotation;
	
	float _leftElbowZ;
	float _rightElbowZ;
	Vector3 _leftElbowPos;
	Vector3 _rightElbowPos;
	
	void LateUpdate() {
		// The whole frame is skipped when Parent or either hand is unassigned.
		if (Parent != null && LeftHand != null && RightHand != null) {
			_leftLocal = Parent.InverseTransformPoint(LeftHand.position);
			_rightLocal = Parent.InverseTransformPoint(RightHand.position);
			_handAverage = (_leftLocal + _rightLocal) * 0.5f;
			
			// For example, left z 0.4, right z 0.2 and DifferenceValue 30 give 6 degrees.
			_difference = (_leftLocal.z - _rightLocal.z) * DifferenceValue;
			_forward = (_handAverage.z - ForwardZero) * ForwardValue;
			_side = _handAverage.x * SideValue;
			
			_yRotation = Quaternion.AngleAxis(_difference + _side, Vector3.right);
			_reverseYRotation = Quaternion.AngleAxis(-_difference + _side, Vector3.right);
			_xRotation = Quaternion.AngleAxis(_forward, Vector3.up);
			_reverseXRotation = Quaternion.AngleAxis(-_forward, Vector3.up);
			
			foreach (var bone in Bones) {
				// Rotations are multiplied onto the bone's current rotation each frame rather than
				// set outright.
				bone.rotation *= _yRotation;
				bone.rotation *= _xRotation;
			}
			foreach (var bone in ReverseBones) {
				bone.rotation *= _reverseYRotation;
				bone.rotation *= _reverseXRotation;
			}
			
			_leftElbowZ = _leftLocal.y - 1;
			_rightElbowZ = _rightLocal.y - 1;
			
			_leftElbowPos = ElbowLeft.localPosition;
			_leftElbowPos.z = _leftElbowZ;
			ElbowLeft.localPosition = _leftElbowPos;
			
			_rightElbowPos = ElbowRight.localPosition;
			_rightElbowPos.z = _rightElbowZ;
			ElbowRight.localPosition = _rightElbowPos;
		}
	}
}
