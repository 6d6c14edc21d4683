using System.Collections;
using UniRx;
using UnityEngine;

/// <summary>
/// A wearable piece. Lying free it offers itself to any character that touches it; worn, it rides
/// on its wearer's attach point and wears down under hits until it breaks and asks to be dropped.
/// The tuning comes from the EquipmentModel subclass on the same object.
/// </summary>
public class EquipmentController : MonoBehaviour, IEquipmentController {
    /// <summary>
    /// A decaying piece lies still this long, then shrinks away over DecayShrinkTime.
    /// </summary>
    const float DecayDelay = 2f;
    const float DecayShrinkTime = 1f;

    /// <summary>
    /// The point of the piece that sits on the wearer's attach point.
    /// </summary>
    [SerializeField]
    Transform _offset = null;

    readonly ISubject<EquipmentController> _whenRequestDrop = new Subject<EquipmentController>();
    readonly ISubject<EquipmentController> _whenOwnerDied = new Subject<EquipmentController>();

    EquipmentModel _model;
    Rigidbody _rigidbody;
    IEquipmentManager _owner;
    bool _decaying;

    public CharacterBodyLocation Location {
        get { return _model.Location; }
    }

    public Transform Transform { get; private set; }

    public Transform Offset {
        get { return _offset; }
    }

    public float ProtectionPercentageDamage {
        get { return _model.ProtectionPercentageDamage; }
    }

    public float ProtectionPercentageSlicing {
        get { return _model.ProtectionPercentageSlicing; }
    }

    public bool Broken { get; private set; }

    public IObservable<EquipmentController> WhenRequestDrop {
        get { return _whenRequestDrop; }
    }

    public IObservable<EquipmentController> WhenOwnerDied {
        get { return _whenOwnerDied; }
    }

    void Awake() {
        _model = GetComponent<EquipmentModel>();
        _rigidbody = GetComponent<Rigidbody>();
        Transform = transform;
    }

    /// <summary>
    /// Only a free, whole piece is offered, and only to the character interaction layer, as coins
    /// are.
    /// </summary>
    void OnTriggerEnter(Collider other) {
        GameObject go = other.gameObject;
        if (_owner == null && !Broken && !_decaying && go.layer == GameConfig.CharacterInteractionLayer) {
            CharacterIO io = go.GetComponent<CharacterIO>();
            if (io != null) {
                io.HandleEquipmentTouched(this);
            }
        }
    }

    /// <summary>
    /// The wearer's manager parents the piece; physics is held off while it is worn.
    /// </summary>
    public void HandlePickedUp(IEquipmentManager equipmentManager) {
        _owner = equipmentManager;
        _rigidbody.isKinematic = true;
    }

    public void HandleDrop() {
        _owner = null;
        Transform.parent = null;
        _rigidbody.isKinematic = false;
        if (Broken) {
            Decay();
        }
    }

    /// <summary>
    /// The piece leaves with the velocity of the body that struck the hit; a death with no hit
    /// info just lets it fall.
    /// </summary>
    public void HandleDrop(IDamageInfo info) {
        HandleDrop();
        if (info != null && info.OriginRigidbody != null) {
            _rigidbody.AddForce(info.OriginRigidbody.velocity, ForceMode.VelocityChange);
        }
    }

    /// <summary>
    /// Hits wear the durability down by their damage; at zero the piece breaks and asks its wearer
    /// to drop it. Pieces that cannot take damage never break.
    /// </summary>
    public void ReceiveDamage(IDamageInfo value) {
        if (_model.CanTakeDamage && !Broken) {
            _model.Durability -= value.Damage;
            if (_model.Durability <= 0) {
                Broken = true;
                _whenRequestDrop.OnNext(this);
            }
        }
    }

    public void HandleOwnerDeath() {
        _whenOwnerDied.OnNext(this);
    }

    /// <summary>
    /// A worn piece first asks to be dropped, so its wearer lets go of it before it goes.
    /// </summary>
    public void Decay() {
        if (!_decaying) {
            _decaying = true;
            RequestDropIfOwned();
            StartCoroutine(DecayRoutine());
        }
    }

    public void Destroy() {
        RequestDropIfOwned();
        Destroy(gameObject);
    }

    void RequestDropIfOwned() {
        if (_owner != null) {
            _whenRequestDrop.OnNext(this);
        }
    }

    IEnumerator DecayRoutine() {
        yield return new WaitForSeconds(DecayDelay);

        Vector3 startScale = Transform.localScale;
        float elapsedTime = 0f;
        while (elapsedTime < DecayShrinkTime) {
            Transform.localScale = Vector3.Lerp(startScale, Vector3.zero, elapsedTime / DecayShrinkTime);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        Destroy(gameObject);
    }
}
