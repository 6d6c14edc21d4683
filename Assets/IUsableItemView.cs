/*
 * Physical view of a usable item: joint and hand connection transforms and its visual object,
 * pickup-trigger enter and exit streams with a switch to enable that trigger, and calls to cancel
 * velocity, toggle gravity, set drag and ignore collisions.
 */
using UnityEngine;

public interface IUsableItemView : IObjectView {
    Transform JointConnection { get; }
    Transform HandConnectionRight { get; }
    Transform HandConnectionLeft { get; }
    GameObject VisualObj { get; }


    IObservable<Collider> WhenPickupTriggerEntered { get; }
    IObservable<Collider> WhenPickupTriggerExited { get; }

    void CancelVelocity();
    void SetGravity(bool value);
    void SetDrag(float drag, float angularDrag);
    void IgnoreCollision(Collider collider, bool value);
    void IgnoreCollision(ColliderManager collider, bool value);

    void PickupTriggerSetEnabled(bool value);
}
