/*
 * Hurts characters that enter this object's trigger. On Awake it subscribes to TriggerController
 * enter events; colliders on the character interaction layer that carry a CharacterIO then receive
 * one fixed DamageInfo.
 */
using UniRx;
using UnityEngine;

public class FirePlace : MonoBehaviour {
	private TriggerController _trigger;

	private void Awake() {
		_trigger = GetComponent<TriggerController>();

		_trigger.WhenEntered.Subscribe(HandleTriggerEntered);
	}

	private void HandleTriggerEntered(Collider value) {
		var other = value.gameObject;
		if (other.layer == GameConfig.CharacterInteractionLayer) {
			var ch = other.GetComponent<CharacterIO>();
			if (ch != null) {
				ch.HandleDamage(new DamageInfo(new int[0], 1, 0, 0, null, null, null, 10, 10));
			}
		}
	}
}
