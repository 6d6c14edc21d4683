/*
 * Holds the item for a single pickup, its ItemPickupState and the time the pickup started. It
 * offers normal, forced and instant pickup, a switch between single- and dual-handed holding,
 * handover to another pickup, detaching and cancelling. WhenTooFar reports an item that has moved
 * out of range.
 */
using UniRx;
using UnityEngine;

public interface IItemPickup 
{
    IObservable<IUsableItemController> WhenTooFar { get; }

    IUsableItemController Item { get; }

    ItemPickupState CurrentState { get; }

    float TimeItemPickupStarted { get; }

    void Pickup(IUsableItemController item, bool forcePickup = false);

    void InstantPickup(IUsableItemController item);

    void SingleHandedToDualHanded(IUsableItemController item, bool pickup);

    void PassItemTo(IItemPickup otherPickup);

    /// <summary>
    /// Takes the item together with the IPickupInfo spring settings used to hold it.
    /// </summary>
    void ReceivePrevDuelWieldedItem(IUsableItemController item, IPickupInfo info);

    void DetachItem(bool drop = true);

    void CancelPickupAndDrop();

    bool PrevItemGracePeriod(IUsableItemController checkItem);
}
