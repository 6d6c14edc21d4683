/*
 * Weapon model that adds point-spring settings: one offset, strength and damper set with the
 * Single suffix and one with Dual, each matching the three arguments of
 * IPointWeaponSpring.UpdateSpringSettings.
 */
using UnityEngine;

public interface IPointSpringWeaponModel : IVisualMaterialModel, IPickupInfo, IUsableItemModel, IWeaponModel {
    Vector3 PointSpringOffsetSingle { get; }
    float PointSpringStrengthSingle { get; }
    float PointSpringDamperSingle { get; }

    Vector3 PointSpringOffsetDual { get; }
    float PointSpringStrengthDual { get; }
    float PointSpringDamperDual { get; }

}
