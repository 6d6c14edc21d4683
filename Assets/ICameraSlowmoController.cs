/*
 * Declares a slow-motion controller that publishes its active state as bools and can be allowed or
 * disallowed.
 */
using UnityEngine;
using UniRx;


public interface ICameraSlowmoController {
	IObservable<bool> WhenActiveUpdate { get; }
	void SlowmoAllowed (bool value);
}
