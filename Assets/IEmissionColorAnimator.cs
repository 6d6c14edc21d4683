/*
 * Sets an emission colour with an on flag, resets the colour, and exposes its transform.
 */
using UnityEngine;

public interface IEmissionColorAnimator {
	Transform Transform { get; }

	void SetEmissionColor (Color color, bool on);
	void ResetColor ();
}
