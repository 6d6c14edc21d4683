/*
 * Relays each hit reported by the sibling DamageReceiver as a Shatter message carrying the contact
 * point.
 */
using System;
using UniRx;
using UnityEngine;

public class BreakableController : MonoBehaviour
{
	private IDamageReceiver _damage;

	void Start()
	{
		_damage = GetComponent<DamageReceiver>();
		_damage.WhenDamageReceived.Subscribe(HandleDamage);
	}

	void HandleDamage(IDamageInfo info)
	{
		SendMessage("Shatter", info.Contact.point);
	}
}
