/*
 * A trigger collider with streams for colliders entering and leaving it.
 */
using UnityEngine;
using UniRx;

public interface ITriggerController {
    Collider Collider { get; }
    IObservable<Collider> WhenEntered { get; }
    IObservable<Collider> WhenExited{ get; }
}
