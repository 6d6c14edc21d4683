using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Makes tribe masks from the resources held by ResourceDumpMB. Only the Chicken tribe has them.
/// </summary>
public class TribeMaskFactory : ITribeMaskFactory {
    /// <summary>
    /// A tribe without resources logs an error and gives null.
    /// </summary>
    public TribeMaskControllerMB GetMask(TribeType type) {
        if (type == TribeType.Chicken) {
            TribeMaskResources resources = ResourceDumpMB.Instance.TribeMaskChicken;
            TribeMaskControllerMB mask = Object.Instantiate(resources.MaskPrefab);
            mask.SetResources(resources);
            return mask;
        }

        Debug.LogError("TribeMaskFactory.GetMask: no mask resources for tribe " + type);
        return null;
    }
}
