/*
 * Looks up the weapon prefab GameObject for an item type.
 */
using UnityEngine;

public interface IWeaponResourceRef {
    GameObject GetWeaponPrefab(ItemType type);
}
