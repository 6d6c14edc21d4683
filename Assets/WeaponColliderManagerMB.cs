/*
 * Sorts a weapon's collisions by which of its own colliders made the first contact. An edge
 * collider gives Edge, a point collider gives Point, and anything else gives Normal. Enter, stay
 * and exit events are republished with that type and collider through the base class's subjects.
 * One CollisionInfo instance is reused for every event, so subscribers must copy what they need
 * before the next physics callback. IgnoreBlades switches collisions between a given collider and
 * every blade collider on or off.
 */
using UnityEngine;

// --------------------------------------------------------
public class WeaponColliderManagerMB : ColliderManager {
#region PUBLIC | COMPONENTS
// --------------------------------------------------------
	[Tooltip("Blade Colliders: colliders to ignore while cleaving")]
	public Collider[] BladeColliders;
	[Tooltip("Edge Colliders: used to detect cut/slice. z = edge normal, x = along edge")]
	public Collider[] EdgeColliders;
	[Tooltip("Point Colliders: used to detect stab. z = point normal, x = along edge")]
	public Collider[] PointColliders;
#endregion COMPONENTS

	// Helper variables
	private bool matchEdge;
	private bool matchPoint;
	private CollisionType type;
	private Collider _col;
	
	/// <summary>
	/// A single shared instance, overwritten by every callback.
	/// </summary>
	private CollisionInfo myCollisionInfo = new CollisionInfo(null, CollisionType.Normal, null);
	
	public override void OnCollisionEnter(Collision other) {
		myCollisionInfo.Collision = other;
		myCollisionInfo.Type = GetType(other);
		myCollisionInfo.Collider = GetCollider(other);
		_whenCollisionEntered.OnNext(myCollisionInfo);
	}
	
	public override void OnCollisionStay(Collision other) {
		myCollisionInfo.Collision = other;
		myCollisionInfo.Type = GetType(other);
		myCollisionInfo.Collider = GetCollider(other);
		_whenCollisionStayed.OnNext(myCollisionInfo);
	}

	public override void OnCollisionExit(Collision other) {
		myCollisionInfo.Collision = other;
		myCollisionInfo.Type = GetType(other);
		myCollisionInfo.Collider = GetCollider(other);
		_whenCollisionExited.OnNext(myCollisionInfo);
	}
	
	// private helper functions
	private CollisionType GetType(Collision other) {
		// A collision with no contacts stays Normal.
		type = CollisionType.Normal;
		if(other.contacts.Length > 0){
			// Only the first contact's own collider is considered.
			_col = other.contacts[0].thisCollider;

			// check the edge colliders
			int i = 0;
			matchEdge = false;
			while(i < EdgeColliders.Length && !matchEdge){
				if(EdgeColliders[i] == _col){
					matchEdge = true;
				}
				++i;
			}
			if(matchEdge){
				type = CollisionType.Edge;
			}

			// check the point colliders
			i = 0;
			// Points are checked after edges, so a collider listed in both arrays is reported as
			// Point.
			matchPoint = false;
			while(i < PointColliders.Length && !matchPoint){
				if(PointColliders[i] == _col){
					matchPoint = true;
				}
				++i;
			}
			if(matchPoint){
				type = CollisionType.Point;
			}	
		}
		return type;
	}
	
	private Collider GetCollider(Collision other) {
		// Returns null when the collision has no contacts, matching GetType's Normal result for
		// the same case.
		if (other.contacts.Length > 0) {
			return other.contacts[0].thisCollider;
		}
		
		return null;
	}
	
	public void IgnoreBlades(Collider other, bool setting) {
		// A null or destroyed collider changes nothing. Passing true ignores collisions; passing
		// false restores them.
		if (other) {
			for (int i = 0; i < BladeColliders.Length; ++i) {
				Physics.IgnoreCollision(other, BladeColliders[i], setting);
			}	
		}
	}
}
