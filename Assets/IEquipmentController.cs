/*
 * Controls one piece of equipment at a body location. It exposes protection percentages, a broken
 * flag, and a transform and offset. It takes drop, decay, pickup, owner-death, damage and destroy
 * calls. HandleDrop has an overload that takes damage info, and both streams emit the concrete
 * EquipmentController.
 */
using UnityEngine;
using UniRx;

public interface IEquipmentController {
	CharacterBodyLocation Location { get; }
	Transform Transform { get; }
	Transform Offset { get; }
	float ProtectionPercentageDamage { get; }
	float ProtectionPercentageSlicing { get; }
	bool Broken { get; }

	void HandleDrop ();
	void HandleDrop (IDamageInfo info);
	void Decay ();
	void HandlePickedUp (IEquipmentManager equipmentManager);
	void HandleOwnerDeath ();
	void Destroy ();
	void ReceiveDamage (IDamageInfo value);

	IObservable<EquipmentController> WhenRequestDrop { get; }
	IObservable<EquipmentController> WhenOwnerDied { get; }
}
