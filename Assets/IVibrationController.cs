/// <summary>
/// Controller vibration for game events, grouped into weapon, humanoid and soul calls. Weapon hits,
/// slides and cleaves take an arm and a strength percentage, item pickups take an arm and an item
/// type, humanoid events take damage info or a health percentage, and HandleUpdate is a separate
/// update call. Calling SoulIncarnate with no argument passes 0.7 as the lives-remaining
/// percentage.
/// </summary>
public interface IVibrationController {
    void HandleUpdate();

    // Weapon
    void WeaponHitEnvironment(CharacterArm side, float strengthPerc);
    void WeaponHitWeapon(CharacterArm side, float strengthPerc);
    void WeaponHitCharacter(CharacterArm side, float strengthPerc);
    void WeaponSlide(CharacterArm side, float strengthPerc);
    void WeaponCleave(CharacterArm side, float strengthPerc);
    void ItemPickup(CharacterArm side, ItemType type);
    void ItemDrop(CharacterArm side);
    void CoinPickup();
    void CrownPickup();
    void ArmourPickup();

    // Humanoid
    void HumanoidDeath(IDamageInfo info);
    void HumanoidDamage(IDamageInfo info);
    void HumanoidHitEnvironment();
    void HumanoidLowHealth(float perc);

    // Soul
    void SoulSpawn();
    void SoulIncarnate(float livesRemainingPerc = 0.7f);
    void SoulDisincarnate();
    void PlayerOutOfLives();
}
