/*
 * Coin view that merges physical collisions and trigger entries, taken from the components on its
 * GoldCoinViewRef, into one WhenTriggered stream of colliders. It destroys its GameObject through
 * Locator.UnityEvents when removed.
 */
using UniRx;
using UnityEngine;

public class GoldCoinView : ObjectView, ICoinView {
    readonly ISubject<Collider> _whenTriggered;

    public GoldCoinView(GameObject go) : base(go) {
        _whenTriggered = new Subject<Collider>();
        GoldCoinViewRef viewRef = MyGameObject.GetComponent<GoldCoinViewRef>();

        viewRef.Colliders.WhenCollisionEntered.Subscribe(OnCollision);
        viewRef.Trigger.WhenEntered.Subscribe(HandleTriggered);
    }

    public IObservable<Collider> WhenTriggered {
        get {
            return _whenTriggered;
        }
    }

    public void Remove() {
        Locator.UnityEvents.DestroyObj(MyGameObject);
    }

    void OnCollision(CollisionInfo value) {
        // For a collision, the collider passed on is the one reported by the Collision, so both
        // sources emit the same type.
        _whenTriggered.OnNext(value.Collision.collider);
    }

    void HandleTriggered(Collider value) {
        _whenTriggered.OnNext(value);
    }
}
