using UnityEngine;

/// <summary>
/// Wraps a weapon GameObject and exposes its cleave controller, damage receiver and collider
/// manager. Each property is forwarded to the WeaponViewRefMB component found in the constructor.
/// </summary>
public class WeaponView : UsableItemView, IWeaponView
{
    private readonly IWeaponViewRef _ref;

    public WeaponView(GameObject go) : base(go)
    {
        _ref = MyGameObject.GetComponent<WeaponViewRefMB>();
    }

    public CleaveController Cleave
    {
        get { return _ref.Cleave; }
    }

    public IDamageReceiver DamageReceiver
    {
        get { return _ref.DamageReceiver; }
    }

    public WeaponColliderManagerMB WeaponColliders
    {
        get { return _ref.WeaponColliders; }
    }
}
