/*
 * Sets up a vambrace at the body location chosen in the inspector, with full protection, mass 0.1,
 * zero drag and durability 200, before running the base Awake.
 */
using UnityEngine;

class VambraceModel : EquipmentModel {
    [SerializeField] CharacterBodyLocation _location;

    protected override void Awake() {
        Location = _location;

        Mass = 0.1f;
        ObjectSound = "Vambrace";
        SoundMaterial = "Metal";
        ProtectionPercentageDamage = 1.0f;
        ProtectionPercentageSlicing = 1.0f;
        DefaultDrag = 0;
        DefaultAngularDrag = 0;
        ThresholdSpeedForCollision = 0.5f;
        CanTakeDamage = true;
        Durability = 200;

        base.Awake();
    }
}
