/*
 * Manages the items in a character's two hands. It publishes item set and release, and hand-open
 * and hand-target changes for each side. It is set up with its character and given a view, a
 * parent and a colour. It takes fixed-update ticks, axis and action input, pickup touches and
 * joint breaks.
 */
using UnityEngine;
using UniRx;

public interface ICharacterItemManager : IActionReceiverItem{
	IObservable<IUsableItemController> WhenItemSet { get; }
	IObservable<IUsableItemController> WhenItemReleased { get; }
	IObservable<bool> WhenHandOpenLeft { get; }
	IObservable<bool> WhenHandOpenRight { get; }
	IObservable<Transform> WhenHandTargetChangeLeft { get; }
	IObservable<Transform> WhenHandTargetChangeRight { get; }
	IUsableItemController ItemLeft { get; }
	IUsableItemController ItemRight { get; }
	ItemPickupState ItemPickupStateLeft { get; }
	ItemPickupState ItemPickupStateRight { get; }

	/// <summary>
	/// Receives the owning character controller; ICharacterState exposes this manager and declares
	/// SetupItemManager.
	/// </summary>
	void Setup(ICharacterController character);
	/// <summary>
	/// This is not a Unity message name, so the owner has to call MyFixedUpdate explicitly.
	/// </summary>
	void MyFixedUpdate ();
	void SetActive (bool value);
	void LowerAxisInput(Vector2 value);
	void HandleDeath ();

	void DetachItem (CharacterArm side);
	bool PrevItemGracePeriod (IUsableItemController checkWeapon);

	/// <summary>
	/// Touch and exit come as a pair for each item, mirroring the pickup touched and exited streams
	/// of ICharacterIO.
	/// </summary>
	void ItemPickupTouched (IUsableItemController value);
	void ItemPickupExited (IUsableItemController value);
	/// <summary>
	/// The signature matches Unity's OnJointBreak(float breakForce) message.
	/// </summary>
	void OnJointBreak (float breakForce);
	bool GameObjectIsHeld (GameObject value);
	void SetView (ICharacterViewController view);
	void SetParent (Transform myTransform);
	/// <summary>
	/// The arm defaults to CharacterArm.Both when the caller gives none.
	/// </summary>
	void GiveItem (IUsableItemController value, CharacterArm arm = CharacterArm.Both);

	void DestroyImmediately ();
	void ActionThreeInput(float value);
	void SetCharacterColor (Color value);
}
