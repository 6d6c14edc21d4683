/*
 * Kills characters instantly when they enter the child trigger; only colliders on the character
 * interaction layer that carry a CharacterIO are affected, and anything else passes through.
 */
using UniRx;
using UnityEngine;

public class DeathZoneController : MonoBehaviour
{
	public TriggerController DeathTrigger;

	void Awake()
	{
		DeathTrigger = GetComponentInChildren<TriggerController>();
		DeathTrigger.WhenEntered.Subscribe(Kill);
	}

	void Kill(Collider value)
	{
		if (value.gameObject.layer == GameConfig.CharacterInteractionLayer) {
			var hitbox = value.gameObject.GetComponent<CharacterIO>();
			if (hitbox) {
				hitbox.HandleInstantKill();
			}
		}
	}
}
