/*
 * Reports through observables when an item is picked up or gets too far, and is torn down with
 * Destroy.
 */
using UniRx;

public interface IItemPickupRetriever 
{
    IObservable<IUsableItemController> WhenPickedUp { get; }

    IObservable<IUsableItemController> WhenTooFar { get; }

    void Destroy();
}
