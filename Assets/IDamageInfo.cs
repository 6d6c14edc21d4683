/*
 * Describes one damage event: origin player ids, damage and slide amounts, impact, collision and
 * contact, origin rigidbody and weapon, temperature, fuel and time. Only Damage and Slide are
 * writable.
 */
using UnityEngine;

public interface IDamageInfo {
    /// <summary>
    /// The origin player ids come as an array, so one damage record can carry more than one id.
    /// </summary>
    int[] OriginPlayerId { get; }
	float Damage { get; set; }
	float Slide { get; set; }
	float Impact { get; }
	Collision Collision { get; }
	ContactPoint Contact { get; }
	Rigidbody OriginRigidbody { get; }
	IWeaponController OriginWeapon { get; }
	float Temperature { get; }
	float Fuel { get; }
	float Time { get; }
}
