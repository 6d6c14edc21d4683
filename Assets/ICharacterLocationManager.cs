/*
 * Declares an internal manager that handles item set and release and maps a collider to a
 * CharacterBodyLocation.
 */
using UnityEngine;

interface ICharacterLocationManager {
	void HandleItemSet (IUsableItemController value);
	void HandleItemRelease (IUsableItemController value);
	CharacterBodyLocation WhichLocation (Collider value);
}
