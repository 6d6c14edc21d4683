/*
 * Receives damage, slide start, slide end and cleave calls, and offers a stream for each of those
 * four kinds. It also exposes its game object's name.
 */
using UnityEngine;
using UniRx;

public interface IDamageReceiver {
	IObservable<IDamageInfo> WhenDamageReceived { get; }
	IObservable<ISlideController> WhenSlidingReceived { get; }
	IObservable<ISlideController> WhenSlideEndReceived { get; } 
	IObservable<CleaveController> WhenCleavingReceived { get;  }
	string MyGameObjectName { get; }
	/// <summary>
	/// MyItemRef has a setter, so an item reference can be attached to the receiver after it is
	/// created.
	/// </summary>
	IUsableItemController MyItemRef { get; set; }

	void ReceiveDamage (IDamageInfo damage);
	void ReceiveSliding (ISlideController slide);
	void ReceiveSlideEnd (ISlideController slide);
	void ReceiveCleave(CleaveController cleave);
}
