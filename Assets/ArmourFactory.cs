/*
 * Creates armour equipment by instantiating prefabs held on the ResourceDumpMB singleton.
 * RandomArmour picks any entry of the singleton's armour prefab list, while GetArmour clones the
 * single prefab stored for one body location.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class ArmourFactory : IArmourFactory {
    /// <summary>
    /// The empty list is replaced in the constructor, so after construction this refers to whatever
    /// list ArmorPrefabs returned at that moment.
    /// </summary>
    readonly List<GameObject> _armourPrefabs = new List<GameObject>();

    public ArmourFactory() {
        _armourPrefabs = ResourceDumpMB.Instance.ArmorPrefabs;
    }

    public IEquipmentController RandomArmour() {
        int max = _armourPrefabs.Count;
        // The integer overload of Random.Range excludes max, so with 3 prefabs the index is 0, 1
        // or 2; an empty list gives 0 and the indexing throws.
        int index = Random.Range(0, max);
        GameObject armourObj = Object.Instantiate(_armourPrefabs[index]) as GameObject;
        // Returns null when the chosen prefab has no EquipmentController component.
        return armourObj.GetComponent<EquipmentController>();
    }

    /// <summary>
    /// Each location is matched to its own prefab; Object.Instantiate returns the field's type,
    /// which must convert to IEquipmentController.
    /// </summary>
    public IEquipmentController GetArmour(CharacterBodyLocation location) {
        if (location == CharacterBodyLocation.Head) {
            return Object.Instantiate(ResourceDumpMB.Instance.ArmourHead);
        }
        
        if (location == CharacterBodyLocation.ShoulderRight) {
            return Object.Instantiate(ResourceDumpMB.Instance.ArmourShoulderRight);
        }
        
        if (location == CharacterBodyLocation.ShoulderLeft) {
            return Object.Instantiate(ResourceDumpMB.Instance.ArmourShoulderLeft);
        }
        
        if (location == CharacterBodyLocation.ArmRightUpper) {
            return Object.Instantiate(ResourceDumpMB.Instance.ArmourArmRightUpper);
        }
        
        if (location == CharacterBodyLocation.ArmRightLower) {
            return Object.Instantiate(ResourceDumpMB.Instance.ArmourArmRightLower);
        }
        
        if (location == CharacterBodyLocation.ArmLeftUpper) {
            return Object.Instantiate(ResourceDumpMB.Instance.ArmourArmLeftUpper);
        }
        
        if (location == CharacterBodyLocation.ArmLeftLower) {
            return Object.Instantiate(ResourceDumpMB.Instance.ArmourArmLeftLower);
        }
        
        if (location == CharacterBodyLocation.Torso) {
            return Object.Instantiate(ResourceDumpMB.Instance.ArmourTorso);
        }
        
        if (location == CharacterBodyLocation.LegRightUpper) {
            return Object.Instantiate(ResourceDumpMB.Instance.ArmourLegRightUpper);
        }
        
        if (location == CharacterBodyLocation.LegRightLower) {
            return Object.Instantiate(ResourceDumpMB.Instance.ArmourLegRightLower);
        }
        
        if (location == CharacterBodyLocation.LegLeftUpper) {
            return Object.Instantiate(ResourceDumpMB.Instance.ArmourLegLeftUpper);
        }
        
        if (location == CharacterBodyLocation.LegLeftLower) {
            return Object.Instantiate(ResourceDumpMB.Instance.ArmourLegLeftLower);
        }

        // Reached for any location not matched above, so callers get null and no object is
        // created.
        return null;
    }
}
