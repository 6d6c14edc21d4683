/// <summary>
/// Sets up the cuirass as torso equipment with full protection, mass 0.1, zero drag and durability
/// 300, before running the base Awake.
/// </summary>
class CuirassModel : EquipmentModel {

    protected override void Awake() {
        Location = CharacterBodyLocation.Torso;

        Mass = 0.1f;
        ObjectSound = "Cuirass";
        SoundMaterial = "Metal";
        ProtectionPercentageDamage = 1.0f;
        ProtectionPercentageSlicing = 1.0f;
        DefaultDrag = 0;
        DefaultAngularDrag = 0;
        ThresholdSpeedForCollision = 0.5f;
        CanTakeDamage = true;
        Durability = 300;

        base.Awake();
    }
}
