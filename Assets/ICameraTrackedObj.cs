/*
 * Exposes two transforms a camera can follow: a velocity prediction point and a look direction.
 */
using UnityEngine;

public interface ICameraTrackedObj {
	Transform VelocityPrediction { get; }
	Transform LookDirection { get; }
}
