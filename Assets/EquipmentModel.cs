using UnityEngine;

/// <summary>
/// Tuning for one equipment piece. Each subclass fills the values in its Awake and then calls
/// base.Awake, which applies the physics values to the piece's rigidbody.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public abstract class EquipmentModel : MonoBehaviour, IEquipmentModel {
    public CharacterBodyLocation Location { get; protected set; }
    public float Mass { get; protected set; }
    public string ObjectSound { get; protected set; }
    public string SoundMaterial { get; protected set; }
    public float ProtectionPercentageDamage { get; protected set; }
    public float ProtectionPercentageSlicing { get; protected set; }
    public float DefaultDrag { get; protected set; }
    public float DefaultAngularDrag { get; protected set; }
    public float ThresholdSpeedForCollision { get; protected set; }
    public bool CanTakeDamage { get; protected set; }
    public float Durability { get; set; }

    protected virtual void Awake() {
        Rigidbody body = GetComponent<Rigidbody>();
        body.mass = Mass;
        body.drag = DefaultDrag;
        body.angularDrag = DefaultAngularDrag;
    }
}
