/*
 * Holds a flag on a base. ReceiveFlag pins an intact flag to the holder transform with an
 * unbreakable spring joint and raises WhenFlagDelivered. A pickup makes that joint breakable, and
 * when it breaks or ReleaseFlag is called the joint is destroyed and WhenFlagRetrieved is raised.
 * Only bases set as delivery points listen to their trigger, passing flag colliders on to the
 * flag's FlagIO.
 */
using UnityEngine;
using UniRx;

public class FlagBaseControllerMB : MonoBehaviour, IFlagBaseController {
    private const float BaseSpringStrength = 1000;
    private const float BaseSpringForce = 200;
    private const float BaseSpringTorque = 250;

    public bool FlagDeliveryPoint;
    public bool FlagSpawnPoint;
    public bool FlagInvulnerableOnThisBaseRef;
    public Transform FlagHolderRef;
    public TriggerController TriggerRef;


    private IFlagController _currentFlag;
    private IJointController _baseJoint;
    private System.IDisposable _jointBreakSub;

    private readonly ISubject<IFlagController> _whenFlagDelivered = new Subject<IFlagController>();
    private readonly ISubject<IFlagController> _whenFlagRetrieved = new Subject<IFlagController>();

    #region Interface properties.
    public bool FlagInvulnerableOnThisBase {
        get {
            return FlagInvulnerableOnThisBaseRef;
        }
    }

    public IObservable<IFlagController> WhenFlagDelivered {
        get {
            return _whenFlagDelivered;
        }
    }

    public IObservable<IFlagController> WhenFlagRetrieved {
        get {
            return _whenFlagRetrieved;
        }
    }
    #endregion

    private void Awake() {
        if (FlagDeliveryPoint) {
            TriggerRef.WhenEntered.Subscribe(HandleTriggered);
            TriggerRef.WhenExited.Subscribe(HandleExited);
        }
    }

    #region Interface methods.
    /// <summary>
    /// The flag is repaired before it is received, because ReceiveFlag rejects a broken flag.
    /// </summary>
    public void RespawnFlag(IFlagController flag) {
        if (FlagSpawnPoint) {
            flag.Repair();
            ReceiveFlag(flag);
        } else {
            Debug.LogError("FlagBase not set as spawn point but called RespawnFlag.");
        }
    }

    public void ReceiveFlag(IFlagController flag) {
        _currentFlag = flag;

        if (!flag.Broken) {
            flag.HandleAttachedToBase(this, FlagHolderRef);

            // A joint is created only when none exists. It starts unbreakable, so the flag cannot
            // be knocked off until HandleFlagPickedup is called.
            if (_baseJoint == null) {
                _baseJoint = new JointController(transform, flag.MyRigidbody, FlagHolderRef, BaseSpringStrength, BaseSpringForce, BaseSpringTorque);
                _jointBreakSub = _baseJoint.WhenJointBroken.Subscribe(HandleBaseJointBroken);
                _baseJoint.SetBreakable(false);
            }

            _whenFlagDelivered.OnNext(flag);
        } else {
            Debug.LogError("Tried to place flag on base when it was broken. Not allowed.");
        }
    }

    public void ReleaseFlag(IFlagController flag) {
        // Destroys and forgets the joint so the next ReceiveFlag builds a new one. The retrieved
        // event is raised even when there was no joint.
        if (_baseJoint != null) {
            _baseJoint.DoDestroy();
            _baseJoint = null;
        } else {
            Debug.Log("FlagBase.ReleaseFlag was called but _baseJoint was null.");
        }

        _whenFlagRetrieved.OnNext(flag);
    }

    public void HandleFlagPickedup() {
        if (_baseJoint != null) {
            _baseJoint.SetBreakable(true);
        }
    }
    #endregion

    private void HandleTriggered(Collider value) {
        if (value.gameObject.tag == GameConfig.FlagTag) {
            FlagIO io = value.gameObject.GetComponent<FlagIO>();

            if (io != null) {
                io.DeliveryBaseTouched(this);
            }
        }
    }

    private void HandleExited(Collider value) {
        if (value.gameObject.tag == GameConfig.FlagTag) {
            FlagIO io = value.gameObject.GetComponent<FlagIO>();

            if (io != null) {
                io.DeliveryBaseExited(this);
            }
        }
    }

    /// <summary>
    /// When the joint breaks, the break subscription is disposed and the flag remembered by
    /// ReceiveFlag is released.
    /// </summary>
    private void HandleBaseJointBroken(IJointController joint) {
        // Clear up.
        _jointBreakSub.Dispose();

        ReleaseFlag(_currentFlag);
    }
}
