/*
 * A component on a hittable object that forwards each kind of hit DamageController hands it to a
 * matching observable, so other code reacts by subscribing rather than being called directly.
 */
using UnityEngine;
using UniRx;

public class DamageReceiver : MonoBehaviour, IDamageReceiver
{
    /// <summary>
    /// DamageController's owner check reads this. When it is null on a weapon-layer object, that
    /// check logs an error using MyGameObjectName and refuses the hit.
    /// </summary>
    public IUsableItemController MyItemRef { get; set; }

    private readonly ISubject<IDamageInfo> _whenDamageReceived = new Subject<IDamageInfo>();
    public IObservable<IDamageInfo> WhenDamageReceived { get { return _whenDamageReceived; } }

    private readonly ISubject<ISlideController> _whenSlidingReceived = new Subject<ISlideController>();
    public IObservable<ISlideController> WhenSlidingReceived { get { return _whenSlidingReceived; } }

    private readonly ISubject<ISlideController> _whenSlideEndReceived = new Subject<ISlideController>();
    public IObservable<ISlideController> WhenSlideEndReceived { get { return _whenSlideEndReceived; } }

    private readonly ISubject<CleaveController> _whenCleavingReceived = new Subject<CleaveController>();
    public IObservable<CleaveController> WhenCleavingReceived { get { return _whenCleavingReceived; } }

    public string MyGameObjectName { get { return gameObject.name; } }

    /// <summary>
    /// Each Receive method only re-emits its argument on the matching subject, which delivers it to
    /// current subscribers.
    /// </summary>
    public void ReceiveDamage(IDamageInfo info)
    {
        _whenDamageReceived.OnNext(info);
    }

    public void ReceiveSliding(ISlideController slide)
    {
        _whenSlidingReceived.OnNext(slide);
    }

    public void ReceiveSlideEnd(ISlideController slide)
    {
        _whenSlideEndReceived.OnNext(slide);
    }

    public void ReceiveCleave(CleaveController cleave)
    {
        _whenCleavingReceived.OnNext(cleave);
    }
}
