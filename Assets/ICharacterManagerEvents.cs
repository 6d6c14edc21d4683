/*
 * Declares manager-level streams for spawns, damage taken, deaths and wallet updates; damage and
 * death carry the character together with its damage info.
 */
using UniRx;


public interface ICharacterManagerEvents {
	IObservable<ICharacterController> WhenCharacterSpawned { get; }
	IObservable<ICharacterDamageAssociation> WhenCharacterDamageTaken { get; }
	IObservable<ICharacterDamageAssociation> WhenCharacterDied { get; }
	IObservable<ICharacterMoneyAssociation> WhenWalletUpdated { get; }
}
