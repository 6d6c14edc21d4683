/*
 * Declares one call that sets a Vector3 look-at point for a character.
 */
using UnityEngine;

public interface ICharacterRotate {
	void SetLookAt (Vector3 lookAt);
}
