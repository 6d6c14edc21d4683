using UnityEngine;
using UniRx;

public class BallController : MonoBehaviour {
	private DamageReceiver _damageReceiver;
	private Rigidbody _rb;
	// Use this for initialization
	void Start () {
		_rb = GetComponent<Rigidbody>();
		_damageReceiver = GetComponent<DamageReceiver>();
		_damageReceiver.WhenDamageReceived.Subscribe(HandleImpact);
	}



	/// <summary>
	/// Pushes the ball away from the hitter, scaled by how head-on the hit was.
	/// </summary>
	public void HandleImpact(IDamageInfo info)
	{
		if (info.OriginRigidbody != null)
		{
			Collision collision = info.Collision;

			// Assumes at least one contact point in the collision.
			ContactPoint contact = collision.contacts[0];

			// How much of the damage was just forward vector
			float impact = info.Impact;

			Vector3 relativeVelocity = collision.relativeVelocity;

			// 1 for a hit straight along the normal, 0 for a glancing one; sign follows the
			// relative velocity direction.
			float angleDotness = Vector3.Dot(Vector3.Normalize(relativeVelocity), contact.normal);

			// vector representing the useful part of the momentum along the normalized forward vector
			Vector3 usefulMomentum = impact * Vector3.Normalize(relativeVelocity) * angleDotness;

			// Fixed gain of 20, e.g. impact 2 at full dotness gives a force of 40 along the hit.
			_rb.AddForceAtPosition(-usefulMomentum * 20f, contact.point);
		}
	}
}
