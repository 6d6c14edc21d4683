/*
 * Declares an internal body location with a box collider, a cleave-exit trigger controller and a
 * debug damage display call.
 */
using UnityEngine;

interface IBodyLocation {
	BoxCollider Collider { get; }
	TriggerController CleaveExitTrigger { get; }

	void ShowDebugDamage();
}
