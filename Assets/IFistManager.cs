/*
 * Manages a character's fists. Setup takes the character collider, the item pickups of both hands
 * and a callback that sets a hand target for an arm. The fists can be enabled per arm and are told
 * of pickups, drops, death and colour.
 */
using UnityEngine;
using System;

public interface IFistManager {
	void Setup (ColliderManager characterCollider, IItemPickup leftItemPickup, IItemPickup rightItemPickup, Action<CharacterArm, IUsableItemController> setHandTarget);
	void SetEnabled (bool b, CharacterArm both);
	void HandleItemPickedUp (IUsableItemController item);
	void HandleItemDropped (IUsableItemController item);
	void HandleDeath ();
	void SetCharacterColor (Color value);
}
