/*
 * Records one hit or slide, which DamageController passes to receivers and slide controllers, and
 * stamps it with Time.time when built.
 */
using UnityEngine;

public class DamageInfo : IDamageInfo
{
    public int[] OriginPlayerId { get; private set; }
    /// <summary>
    /// Damage and Slide are the only values that can be set after construction.
    /// </summary>
    public float Damage { get; set; }
    public float Impact { get; private set; }
    public float Slide { get; set; }
    public Collision Collision { get; private set; }
    public ContactPoint Contact { get; private set; }
    public Rigidbody OriginRigidbody { get; private set; }
    public IWeaponController OriginWeapon { get; private set; }
    public float Temperature { get; private set; }
    public float Fuel { get; private set; }
    public float Time { get; private set; }

    /// <summary>
    /// The damage-only form leaves the owner, collision and every other value at their defaults.
    /// </summary>
    public DamageInfo(float damage)
    {
        Damage = damage;
        Time = UnityEngine.Time.time;
    }

    public DamageInfo(int[] playerId, float damage, float slide, float impact, Collision collision, Rigidbody originRigidbody, IWeaponController originWeapon = null, float temperature = 0f, float fuel = 0f)
    {
        OriginPlayerId = playerId;
        Damage = damage;
        Slide = slide;
        Impact = impact;
        Collision = collision;

        // The first contact is copied only when the collision has one; otherwise Contact stays a
        // default ContactPoint.
        if (Collision != null && collision.contacts.Length > 0)
        {
            Contact = collision.contacts[0];
        }

        OriginRigidbody = originRigidbody;
        OriginWeapon = originWeapon;
        Temperature = temperature;
        Fuel = fuel;
        Time = UnityEngine.Time.time;
    }
}
