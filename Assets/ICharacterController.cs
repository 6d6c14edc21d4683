/*
 * Declares the full character contract. It combines the state events and character events with
 * identity, Unity component handles, input, statistics and vibration. It also covers the item,
 * pickup state and hand target for each hand, and commands for spawning, moving, killing,
 * equipping and dropping.
 */
using UnityEngine;

public interface ICharacterController : ICharacterStateEvents, ICharacterEvents {
	int Id{ get; }
	/// <summary>
	/// BlackboardKey and IsBlackboardSet are both writable, so a caller can store a key and mark it
	/// as set in separate steps.
	/// </summary>
	int BlackboardKey{ get; set; }
	bool IsBlackboardSet{ get; set; }
	GameObject MyGameObject { get; }
	Transform MyTransform { get; }
	ColliderManager MyCollider { get; }
	Rigidbody MyRigidbody { get; }

	IControlsInputReceiver Input{get;}
	IVisualOptionModel VisualOption{get;}
	ICharacterStatisticsController Statistics{ get; }
	/// <summary>
	/// Each hand has its own item, pickup state and hand target transform, with one property per
	/// side.
	/// </summary>
	IUsableItemController ItemLeft { get; }
	IUsableItemController ItemRight { get; }
	ItemPickupState ItemPickupStateLeft { get; }
	ItemPickupState ItemPickupStateRight { get; }
	Transform HandTargetLeft { get; }
	Transform HandTargetRight { get; }
	IVibrationController Vibration { get; }

	/// <summary>
	/// The Vibration property has no setter, so the controller is replaced through SetVibration.
	/// </summary>
	void SetVibration (IVibrationController value);
	void InstantKill ();
	void Remove ();
	void HandleKillStreakUpdate (int value);
	void MoveTo (Transform value);
	
	/// <summary>
	/// Equipment, items and a tribe mask are each handed over by a separate call. The tribe mask is
	/// taken back with RemoveTribeMask, and items go back through Drop.
	/// </summary>
	void GiveEquipment (IEquipmentController value);
	void GiveItem (IUsableItemController item);
	void GiveTribeMask (ITribeMaskController value);
	void RemoveTribeMask ();

	void Drop (IUsableItemController item);
	void SetIgnoreInput (bool value);
	void FaceToward(Transform target);
	void Spawn (Vector3 spawnPosition);

	void SetVisualOption (IVisualOptionModel value);
	void ReceiveAward (GameObject value);
	void ReceiveResultsFeathers(Transform value);
}
