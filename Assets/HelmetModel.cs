/// <summary>
/// Sets up the helmet as head equipment with full protection, mass 0.1, zero drag and durability
/// 200, before running the base Awake.
/// </summary>
class HelmetModel : EquipmentModel {

    protected override void Awake() {
        Location = CharacterBodyLocation.Head;

        Mass = 0.1f;
        ObjectSound = "Helmet";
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
