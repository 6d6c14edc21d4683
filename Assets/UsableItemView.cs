/*
 * Wraps an item GameObject and its UsableItemViewRefMB, passing physics calls to the rigidbody and
 * collider managers that component holds. Pickup-trigger enter and exit events are re-published
 * through this view's own subjects.
 */
using System;
using UniRx;
using UnityEngine;

public class UsableItemView : ObjectView, IObjectView, IUsableItemView {
    protected IUsableItemViewRef ViewRef;
    protected readonly ISubject<Collider> _whenPickupTriggerEntered = new Subject<Collider>();
    protected readonly ISubject<Collider> _whenPickupTriggerExited = new Subject<Collider>();

    public UsableItemView(GameObject go) : base(go) {
        ViewRef = MyGameObject.GetComponent<UsableItemViewRefMB>();
        // Marks setup as done; if this runs before the component's Start, that Start skips its own
        // factory setup.
        ViewRef.HandleSetupComplete();
        // Without a pickup trigger the subjects still exist but never emit, so subscribers simply
        // get no events.
        if (ViewRef.PickupTrigger != null) {
            ViewRef.PickupTrigger.WhenEntered.Subscribe(x => _whenPickupTriggerEntered.OnNext(x));
            ViewRef.PickupTrigger.WhenExited.Subscribe(x => _whenPickupTriggerExited.OnNext(x));
        }
    }

    public Transform JointConnection { get { return ViewRef.JointConnection; } }
    public Transform HandConnectionRight { get { return ViewRef.HandConnectionRight; } }
    public Transform HandConnectionLeft { get { return ViewRef.HandConnectionLeft; } }
    public GameObject VisualObj { get { return ViewRef.VisualObj; } }

    public IObservable<Collider> WhenPickupTriggerEntered {
        get { return _whenPickupTriggerEntered; }
    }

    public IObservable<Collider> WhenPickupTriggerExited {
        get { return _whenPickupTriggerExited; }
    }

    public void CancelVelocity() {
        ViewRef.Rigidbodies.CancelVelocity();
    }

    public void SetGravity(bool b) {
        ViewRef.Rigidbodies.SetGravity(b);
    }

    public void SetDrag(float drag, float angularDrag) {
        ViewRef.Rigidbodies.SetDrag(drag, angularDrag);
    }

    public void IgnoreCollision(Collider collider, bool value) {
        ViewRef.Colliders.IgnoreCollision(collider, value);
    }

    public void IgnoreCollision(ColliderManager collider, bool value) {
        ViewRef.Colliders.IgnoreCollision(collider, value);
    }

    /// <summary>
    /// Does nothing when no pickup trigger is assigned.
    /// </summary>
    public void PickupTriggerSetEnabled(bool value) {
        if (ViewRef.PickupTrigger != null) {
            ViewRef.PickupTrigger.SetEnabled(value);
        }
    }
}
