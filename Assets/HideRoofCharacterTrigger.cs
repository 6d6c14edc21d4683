/*
 * Hides a roof object when a collider on the character layer enters the trigger and shows it again
 * when one leaves.
 */
using System;
using UnityEngine;
using UniRx;

public class HideRoofCharacterTrigger : MonoBehaviour
{
	[SerializeField]
	private TriggerController _trigger;

	[SerializeField]
	private GameObject _roof;

	private void Awake()
	{
		_trigger.WhenEntered.Subscribe(HandleEntered);
		_trigger.WhenExited.Subscribe(HandleExited);
	}

	private void HandleEntered(Collider value)
	{
		// Only the character layer counts; other colliders that enter or leave leave the roof as
		// it is.
		if (value.gameObject.layer == GameConfig.CharacterLayer)
		{
			_roof.SetActive(false);
		}
	}

	private void HandleExited(Collider value)
	{
		if (value.gameObject.layer == GameConfig.CharacterLayer)
		{
			_roof.SetActive(true);
		}
	}
}
