/*
 * Extends the object view with a stream of the colliders that trigger the coin, and a remove call.
 */
using UnityEngine;
using System;
using UniRx;

public interface ICoinView : IObjectView{
	IObservable<Collider> WhenTriggered { get; }
	void Remove ();
}
