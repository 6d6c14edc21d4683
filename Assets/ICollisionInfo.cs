/*
 * Bundles a Unity Collision, a CollisionType and a Collider into one record.
 */
using UnityEngine;

public interface ICollisionInfo {
	Collision Collision { get; }
	CollisionType Type { get; }
	Collider Collider { get; }
}
