/*
 * Takes movement input: the two stick axes as Vector2 values, and jump and dash as float values.
 */
using UnityEngine;



public interface ICharacterMovement {
	void LeftAxisInput (Vector2 value);
	void RightAxisInput (Vector2 value);
	void JumpInput (float value);
	void DashInput(float value);
}
