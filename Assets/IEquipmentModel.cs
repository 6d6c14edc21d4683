/*
 * Holds equipment data: body location, mass, default drag values, protection percentages for
 * damage and slicing, and a damage flag. Durability is the only writable value.
 */
using UnityEngine;

public interface IEquipmentModel {
	CharacterBodyLocation Location { get; }
	float Mass { get; }
	float DefaultDrag { get; }
	float DefaultAngularDrag { get; }
	float ProtectionPercentageDamage { get; }
	float ProtectionPercentageSlicing { get; }
	float Durability { get; set; }
	bool CanTakeDamage { get; }
}
