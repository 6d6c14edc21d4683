/*
 * Relays delivery-base contact for a flag. A base's trigger calls DeliveryBaseTouched or
 * DeliveryBaseExited with itself, and each call is passed straight to the subscribers of the
 * matching observable.
 */
using UniRx;
using UnityEngine;

public class FlagIO : MonoBehaviour {
    private readonly ISubject<IFlagBaseController> _whenDelieveryBaseTouched = new Subject<IFlagBaseController>();
    private readonly ISubject<IFlagBaseController> _whenDelieveryBaseExited = new Subject<IFlagBaseController>();

    #region Interface properties.
    public IObservable<IFlagBaseController> WhenDelieveryBaseTouched {
        get {
            return _whenDelieveryBaseTouched;
        }
    }

    public IObservable<IFlagBaseController> WhenDelieveryBaseExited {
        get {
            return _whenDelieveryBaseExited;
        }
    }
    #endregion
    #region Interface methods.
    public void DeliveryBaseTouched(IFlagBaseController flagBase) {
        _whenDelieveryBaseTouched.OnNext(flagBase);
    }

    public void DeliveryBaseExited(IFlagBaseController flagBase) {
        _whenDelieveryBaseExited.OnNext(flagBase);
    }
    #endregion
}
