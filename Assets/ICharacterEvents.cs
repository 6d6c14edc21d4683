/*
 * Extends the character state events with streams for spawning, wallet updates, item touch and
 * exit, coin collection, removal and the setting of the upper reference point.
 */
using UniRx;
using UnityEngine;

public interface ICharacterEvents : ICharacterStateEvents{
	IObservable<ICharacterController> WhenSpawn { get; }
	IObservable<ICharacterMoneyAssociation> WhenWalletUpdated { get; }
	IObservable<IUsableItemController> WhenItemTouched { get; }
	IObservable<IUsableItemController> WhenItemExited { get; }
	/// <summary>
	/// This stream carries only Unit, so a subscriber learns that a coin was collected but not
	/// which one, whereas ICharacterIO.WhenCoinTouched carries the coin.
	/// </summary>
	IObservable<Unit> WhenCoinCollected { get; }
	IObservable<ICharacterController> WhenRemove { get; }
	IObservable<Transform> WhenUpperRefPointSet { get; }
}
