using System;
using UniRx;
using UnityEngine;

/// <summary>
/// Pulls an item to a hand's hold point, one step each physics frame, until its joint connection
/// reaches the point (picked up) or lies beyond reach (too far). Either ends the retrieval, and so
/// does Destroy, after which nothing more is reported.
/// </summary>
public class ItemPickupRetriever : IItemPickupRetriever
{
    /// <summary>
    /// Within this distance of the hold point the item counts as picked up.
    /// </summary>
    private const float PickupDistance = 0.2f;
    /// <summary>
    /// Beyond this distance the item is too far to pull in.
    /// </summary>
    private const float MaxDistance = 4f;
    /// <summary>
    /// Units per second the item moves toward the hold point.
    /// </summary>
    private const float PullSpeed = 12f;

    private readonly ISubject<IUsableItemController> _whenPickedUp = new Subject<IUsableItemController>();
    private readonly ISubject<IUsableItemController> _whenTooFar = new Subject<IUsableItemController>();
    private readonly IUsableItemController _item;
    private readonly Transform _holdPoint;
    private readonly Rigidbody _characterRigidbody;
    private IDisposable _fixedUpdateSub;

    public ItemPickupRetriever(IUsableItemController item, Transform holdPoint, Rigidbody characterRigidbody)
    {
        _item = item;
        _holdPoint = holdPoint;
        _characterRigidbody = characterRigidbody;
        _fixedUpdateSub = Locator.UnityEvents.WhenFixedUpdate.Subscribe(HandleFixedUpdate);
    }

    public IObservable<IUsableItemController> WhenPickedUp
    {
        get { return _whenPickedUp; }
    }

    public IObservable<IUsableItemController> WhenTooFar
    {
        get { return _whenTooFar; }
    }

    public void Destroy()
    {
        if (_fixedUpdateSub != null)
        {
            _fixedUpdateSub.Dispose();
            _fixedUpdateSub = null;
        }
    }

    /// <summary>
    /// The retrieval is ended before it is reported, so a listener that cancels or restarts the
    /// pickup sees no further step from this one.
    /// </summary>
    private void HandleFixedUpdate(Unit value)
    {
        Vector3 connection = _item.JointConnection.position;
        float distance = Vector3.Distance(connection, _holdPoint.position);

        if (distance <= PickupDistance)
        {
            Destroy();
            _whenPickedUp.OnNext(_item);
        }
        else if (distance > MaxDistance)
        {
            Destroy();
            _whenTooFar.OnNext(_item);
        }
        else
        {
            // The item moves with the character while being pulled, so a running character does
            // not leave it behind, and the pull itself moves it a fixed step.
            _item.MyRigidbody.velocity = _characterRigidbody.velocity;
            _item.MyTransform.position += Vector3.MoveTowards(connection, _holdPoint.position, PullSpeed * Time.fixedDeltaTime) - connection;
        }
    }
}
