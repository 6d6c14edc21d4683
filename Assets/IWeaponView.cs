/*
 * Weapon view adding a cleave controller, damage receiver and weapon colliders to the usable-item
 * view.
 */
using UnityEngine;

public interface IWeaponView : IObjectView, IUsableItemView {
    CleaveController Cleave { get; }
    IDamageReceiver DamageReceiver { get; }
    WeaponColliderManagerMB WeaponColliders { get; }
    
}
