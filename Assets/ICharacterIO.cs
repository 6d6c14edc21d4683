/*
 * Declares a character's raw collision streams: item pickups touched and exited, coins and
 * equipment touched, instant kills, and damage received.
 */
using UniRx;
using UnityEngine;

public interface ICharacterIO {
	IObservable<IUsableItemController> WhenItemPickupTouched { get; }
	IObservable<IUsableItemController> WhenItemPickupExited { get; }
	IObservable<ICoinController> WhenCoinTouched { get; }
	IObservable<IEquipmentController> WhenEquipmentTouched { get; }
	/// <summary>
	/// An instant kill carries only Unit, while received damage arrives with its full IDamageInfo.
	/// </summary>
	IObservable<Unit> WhenInstantKill { get; }
	IObservable<IDamageInfo> WhenDamageReceived { get; }
}
