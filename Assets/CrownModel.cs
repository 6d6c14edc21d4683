/// <summary>
/// Sets up the crown as head equipment that cannot take damage, with durability 1000, low 0.1
/// protection and zero drag, before running the base Awake.
/// </summary>
class CrownModel : EquipmentModel {

    protected override void Awake() {
        Location = CharacterBodyLocation.Head;

        Mass = 1.0f;
        ObjectSound = "Crown";
        SoundMaterial = "Metal";
        ProtectionPercentageDamage = 0.1f;
        ProtectionPercentageSlicing = 0.1f;
        DefaultDrag = 0f;
        DefaultAngularDrag = 0f;
        ThresholdSpeedForCollision = 0.5f;
        CanTakeDamage = false;
        Durability = 1000f;

        base.Awake();
    }
}
