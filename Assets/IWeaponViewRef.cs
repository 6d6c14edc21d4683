/*
 * Weapon scene references: cleave, damage receiver, weapon colliders and its transform.
 */
using UnityEngine;

public interface IWeaponViewRef : IUsableItemViewRef {
    CleaveController Cleave { get; }
    DamageReceiver DamageReceiver { get; }
    WeaponColliderManagerMB WeaponColliders { get; }
    Transform MyTransform { get; }
}
