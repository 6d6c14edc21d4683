/*
 * Relays character events to observers through UniRx subjects. Each Handle method pushes its
 * argument into the matching subject, and subscribers run synchronously inside that call. Only the
 * IObservable side is exposed, so outside code can subscribe but cannot push events. A plain
 * Subject does not replay, so subscribers see only events raised after they subscribe.
 */
using System;
using UniRx;
using UnityEngine;

public class CharacterIO : MonoBehaviour, ICharacterIO
{
    private readonly ISubject<IUsableItemController> _whenItemPickupTouched = new Subject<IUsableItemController>();
    private readonly ISubject<IUsableItemController> _whenItemPickupExited = new Subject<IUsableItemController>();
    private readonly ISubject<ICoinController> _whenCoinTouched = new Subject<ICoinController>();
    private readonly ISubject<IEquipmentController> _whenEquipmentTouched = new Subject<IEquipmentController>();
    /// <summary>
    /// Unit carries no data; the event itself is the signal.
    /// </summary>
    private readonly ISubject<Unit> _whenInstantKill = new Subject<Unit>();
    private readonly ISubject<IDamageInfo> _whenDamageReceived = new Subject<IDamageInfo>();

    public IObservable<IUsableItemController> WhenItemPickupTouched
    {
        get { return _whenItemPickupTouched; }
    }

    public IObservable<IUsableItemController> WhenItemPickupExited
    {
        get { return _whenItemPickupExited; }
    }

    public IObservable<ICoinController> WhenCoinTouched
    {
        get { return _whenCoinTouched; }
    }

    public IObservable<IEquipmentController> WhenEquipmentTouched
    {
        get { return _whenEquipmentTouched; }
    }

    public IObservable<Unit> WhenInstantKill
    {
        get { return _whenInstantKill; }
    }

    public IObservable<IDamageInfo> WhenDamageReceived
    {
        get { return _whenDamageReceived; }
    }

    public void HandleItemPickupTouched(IUsableItemController value)
    {
        _whenItemPickupTouched.OnNext(value);
    }

    public void HandleItemPickupExited(IUsableItemController value)
    {
        _whenItemPickupExited.OnNext(value);
    }

    public void HandleCoinTouched(ICoinController coin)
    {
        _whenCoinTouched.OnNext(coin);
    }

    /// <summary>
    /// Takes the concrete EquipmentController but publishes it as IEquipmentController.
    /// </summary>
    public void HandleEquipmentTouched(EquipmentController equipment)
    {
        _whenEquipmentTouched.OnNext(equipment);
    }

    public void HandleInstantKill()
    {
        _whenInstantKill.OnNext(Unit.Default);
    }

    public void HandleDamage(IDamageInfo info)
    {
        _whenDamageReceived.OnNext(info);
    }
}
