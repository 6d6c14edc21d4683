/*
 * Creates weapons by type at a position, wraps existing weapon views, builds weapon packs under a
 * parent, toggles damage debugging and elemental weapons, and resets.
 */
using UnityEngine;

public interface IWeaponFactory {
    void Reset();
    IWeaponController GetWeapon(ItemType weapon, Vector3 pos);
    IWeaponController SetupExistingWeapon(IWeaponViewRef existingView);
    GameObject CreateWeaponPack(Transform parent, Vector3 pos, Quaternion rotation);
    void SetDebugEnabledDamage(bool value);
    void SetElementalWeaponsEnabled(bool value);
}
