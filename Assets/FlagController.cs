/*
 * A capturable flag whose upper part is held to its body by a breakable spring joint. When that
 * joint breaks, or damage taken while on a base exceeds Health, the flag switches to its snapped
 * mesh, becomes unpickable and leaves its base. It then burns away over three seconds, is
 * force-dropped and raises WhenFlagBurnt. Repair rebuilds the joint and fades the flag back in.
 * Touching a base through FlagIO, or being dropped over one, hands the flag to that base, and
 * picking it up detaches it; these paths use the item stored by SetupItem.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class FlagController : MonoBehaviour, IFlagController {
    private const float BurnTime = 3f;
    private const float RepairTime = 3f;

    /// <summary>
    /// Damage allowed while attached to a base; going past it burns the flag.
    /// </summary>
    public float Health = 40f;
    private float _shaftSpringStrength = 100f;
    private float _shaftSpringForce = 150f;
    private float _shaftSpringTorque = 250f;

    public GameObject Cloth;
    public Transform Upper;
    public Transform UpperLocator;
    public Transform BaseLocator;

    public Obi.ObiWorld ObiWorld;

    public Renderer ShaftRenderer;
    public Renderer ShaftBaseRenderer;
    public Renderer ShaftUpperRenderer;

    public FlagIO IO;

    private IUsableItemController _myItem;
    private Renderer _clothRenderer;
    private Material _shaft;
    private Material _clothFront;
    private Material _clothBack;

    private Rigidbody _upperRigidbody;

    private float _damageTaken;

    private IJointController _shaftJoint;

    private float _curBurnTime;
    private float _curBurnPerc;

    private float _curRepairTime;
    private float _curRepairPerc;

    private IFlagBaseController _curDeliveryBaseAvailable;
    private IFlagBaseController _curDeliveryBaseAttached;

    private readonly ISubject<IFlagController> _whenFlagBurnt = new Subject<IFlagController>();
    private readonly ISubject<IFlagController> _whenFlagRepaired = new Subject<IFlagController>();
    private readonly ISubject<ICharacterController> _whenPickedUp = new Subject<ICharacterController>();

    private Quaternion _upperStartingRotation;

    private System.IDisposable _shaftJointBreakSub;

    #region Interface properties
    public Rigidbody MyRigidbody {
        get;
        private set;
    }

    public bool Broken {
        get;
        private set;
    }

    public IObservable<IFlagController> WhenFlagBurnt {
        get {
            return _whenFlagBurnt;
        }
    }

    public IObservable<IFlagController> WhenFlagRepaired {
        get {
            return _whenFlagRepaired;
        }
    }

    public IObservable<ICharacterController> WhenPickedUp {
        get {
            return _whenPickedUp;
        }
    }
    #endregion
    #region Interface methods
    /// <summary>
    /// Damage is tracked only when the item is also a weapon. Drop and pickup events drive delivery
    /// and detachment.
    /// </summary>
    public void SetupItem(IUsableItemController item) {
        _myItem = item;

        IWeaponController weapon = item as IWeaponController;
        if (weapon != null) {
            weapon.WhenDamageReceived.Subscribe(HandleDamageReceived);
        }

        _myItem.WhenDropped.Subscribe(HandleFlagDropped);
        _myItem.WhenPickedUp.Subscribe(HandleFlagPickedup);
    }

    /// <summary>
    /// Broken is set first so that further damage cannot start a second burn. The flag is then
    /// released from any base it is on.
    /// </summary>
    public void Burn() {
        Broken = true;

        _myItem.SetPickupAllowed(false);

        StartCoroutine(BurnRoutine());

        if (_curDeliveryBaseAttached != null) {
            _curDeliveryBaseAttached.ReleaseFlag(this);
        }
    }

    public void Repair() {
        _damageTaken = 0;
        Broken = false;
        _myItem.SetPickupAllowed(true);

        // The shaft joint is destroyed when it breaks, so a repair after a snap builds a new one.
        // In either case the joint is briefly invulnerable.
        if (_shaftJoint == null) {
            CreateNewShaftJoint();
        }

        _shaftJoint.MomentaryInvulnerable();

        SnappedMesh(false);

        StartCoroutine(RepairRoutine());
    }

    public void HandleAttachedToBase(IFlagBaseController flagBase, Transform flagHolder) {
        _curDeliveryBaseAttached = flagBase;

        // Bases marked invulnerable make the shaft unbreakable while attached; other bases protect
        // it only for a moment. The flag is then snapped to the holder with a fixed 270 degree x
        // rotation.
        if (flagBase.FlagInvulnerableOnThisBase) {
            _shaftJoint.SetBreakable(false);
        } else {
            _shaftJoint.MomentaryInvulnerable();
        }

        transform.position = flagHolder.position;
        transform.rotation = Quaternion.Euler(new Vector3(270f, 0, 0));
    }

    public void BlacklistPickup(IPlayerController player, bool setEnabled) {
        if (_myItem == null) {
            Debug.Log("FlagController.BlacklistPickup: _myItem null");
        }

        if (player == null) {
            Debug.Log("FlagController.BlacklistPickup: player null");
        }

        _myItem.BlacklistPickup(player, setEnabled);
    }
    #endregion

    private void Awake() {
        MyRigidbody = GetComponent<Rigidbody>();

        _clothRenderer = Cloth.GetComponent<Renderer>();
        _clothFront = _clothRenderer.materials[0];
        _clothBack = _clothRenderer.materials[1];
        _shaft = ShaftRenderer.material;

        // One material instance is shared by all three shaft renderers, so a single _Cutoff change
        // updates the intact and the snapped meshes alike.
        ShaftRenderer.material = _shaft;
        ShaftBaseRenderer.material = _shaft;
        ShaftUpperRenderer.material = _shaft;

        _upperRigidbody = Upper.GetComponent<Rigidbody>();
        _upperStartingRotation = Upper.localRotation;

        Obi.ObiActor actor = Cloth.AddComponent<Obi.ObiActor>();
        actor.Initialize(ObiWorld);

        IO.WhenDelieveryBaseTouched.Subscribe(HandleDeliveryBaseTouched);
        IO.WhenDelieveryBaseExited.Subscribe(HandleDeliveryBaseExited);

        CreateNewShaftJoint();
    }

    private void CreateNewShaftJoint() {
        _shaftJoint = new JointController(transform, _upperRigidbody, UpperLocator, _shaftSpringStrength, _shaftSpringForce, _shaftSpringTorque);
        
        if (_shaftJointBreakSub != null) {
            Debug.LogError("_shaftJointBreakSub not unsubbed properly");
        }

        _shaftJointBreakSub = _shaftJoint.WhenJointBroken.Subscribe(HandleShaftJointBroken);
    }

    /// <summary>
    /// Disposes and clears the break subscription so CreateNewShaftJoint can run again, shows the
    /// snapped mesh, burns the flag and destroys the joint.
    /// </summary>
    private void HandleShaftJointBroken(IJointController value) {
        _shaftJointBreakSub.Dispose();
        _shaftJointBreakSub = null;

        SnappedMesh(true);

        Burn();
        _shaftJoint.DoDestroy();
        _shaftJoint = null;
    }

    /// <summary>
    /// Counts three seconds down and sets _Cutoff to the remaining fraction, from 1 to 0; 1.5
    /// seconds in, it is 0.5. When the count ends, the item is forced out of the holder's hands and
    /// the burnt event fires.
    /// </summary>
    private IEnumerator BurnRoutine() {
        _curBurnTime = BurnTime;

        while (_curBurnTime > 0) {
            _curBurnTime -= Time.deltaTime;
            _curBurnPerc = Mathf.Clamp01(_curBurnTime / BurnTime);
            SetFlagBurnVisual(_curBurnPerc);

            yield return null;
        }

        _myItem.ForceDrop();
        _whenFlagBurnt.OnNext(this);
    }

    private IEnumerator RepairRoutine() {
        _curRepairTime = RepairTime;

        while (_curRepairTime > 0) {
            _curRepairTime -= Time.deltaTime;
            // The reverse of the burn: _Cutoff rises from 0 to 1, for example 0.25 after 0.75
            // seconds.
            _curRepairPerc = Mathf.Clamp01(1f - (_curRepairTime / RepairTime));
            SetFlagBurnVisual(_curRepairPerc);

            yield return null;
        }

        _whenFlagRepaired.OnNext(this);
    }

    private void SetFlagBurnVisual(float value) {
        _clothFront.SetFloat("_Cutoff", value);
        _clothBack.SetFloat("_Cutoff", value);
        _shaft.SetFloat("_Cutoff", value);
    }

    private void SnappedMesh(bool snapped) {
        // The single shaft renderer shows when the flag is intact; the base and upper pieces show
        // when it is snapped.
        ShaftRenderer.enabled = !snapped;
        ShaftBaseRenderer.enabled = snapped;
        ShaftUpperRenderer.enabled = snapped;
    }

    private void HandleDeliveryBaseTouched(IFlagBaseController flagBase) {
        _curDeliveryBaseAvailable = flagBase;

        // Attaches straight away only if nobody holds the flag and it is not already on a base.
        // Otherwise the base is remembered for HandleFlagDropped.
        if (!_myItem.InUse && _curDeliveryBaseAttached == null) {
            flagBase.ReceiveFlag(this);
        }
    }

    private void HandleDeliveryBaseExited(IFlagBaseController flagBase) {
        _curDeliveryBaseAvailable = null;
    }

    #region Events
    private void HandleFlagDropped(Unit value) {
        if (_curDeliveryBaseAvailable != null && _curDeliveryBaseAttached == null) {
            _curDeliveryBaseAvailable.ReceiveFlag(this);
        }
    }

    /// <summary>
    /// Lifting the flag off a base makes the base joint breakable, gives the shaft momentary
    /// invulnerability and forgets the base.
    /// </summary>
    private void HandleFlagPickedup(ICharacterController owner) {
        _whenPickedUp.OnNext(owner);

        if (_curDeliveryBaseAttached != null) {
            _curDeliveryBaseAttached.HandleFlagPickedup();

            _shaftJoint.MomentaryInvulnerable();
            _curDeliveryBaseAttached = null;
        }
    }

    /// <summary>
    /// Damage counts only while on a base and adds up across hits. With Health 40, hits of 25 and
    /// 20 total 45 and burn the flag.
    /// </summary>
    private void HandleDamageReceived(IDamageInfo info) {
        if (_curDeliveryBaseAttached != null) {
            _damageTaken += info.Damage;

            if (_damageTaken > Health && Broken == false) {
                Burn();
            }
        }
    }
    #endregion
}
