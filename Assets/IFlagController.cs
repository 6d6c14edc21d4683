/*
 * Declares the flag: it is set up with a usable item, can burn and be repaired, attaches to a base
 * at a holder transform, and can block or allow pickup for a given player. Its streams emit
 * burning, repair and the character who picks it up.
 */
using UniRx;
using UnityEngine;

public interface IFlagController {
	Rigidbody MyRigidbody { get; }
	bool Broken { get; }
	IObservable<IFlagController> WhenFlagBurnt { get; }
	IObservable<IFlagController> WhenFlagRepaired { get; }
	IObservable<ICharacterController> WhenPickedUp { get; }

	void SetupItem(IUsableItemController item);
	void Burn ();
	void Repair ();
	void HandleAttachedToBase (IFlagBaseController flagBase, Transform flagHolder);
	void BlacklistPickup (IPlayerController player, bool setEnabled);
}
