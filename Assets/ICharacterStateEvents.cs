/*
 * Declares state-level streams: readiness as Unit, damage and death as character-damage pairs, and
 * item set and release as the item itself.
 */
using UniRx;

public interface ICharacterStateEvents {
	IObservable<Unit> WhenReady { get; }
	IObservable<ICharacterDamageAssociation> WhenDamageTaken { get; }
	IObservable<ICharacterDamageAssociation> WhenDeath { get; }
	IObservable<IUsableItemController> WhenItemSet { get; }
	IObservable<IUsableItemController> WhenItemReleased { get; }
}
