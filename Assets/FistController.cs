/*
 * Component on a fist object that exposes the weapon model's spring and left-hand offset values
 * and passes collisions from its ColliderManager to damage handling while damage is enabled.
 */
using UnityEngine;
using UniRx;

public class FistController : MonoBehaviour
{
    private const float Drag = 1f;
    private const float HeldDrag = 10f;

    private ColliderManager _weaponColliders;

    private IWeaponModel _model;

	private int[] _curOwner;

    public float Spring { get { return _model.HeldSpringStrength; } }
    public float Damper { get { return _model.HeldSpringDamper; } }
    public float MinDistance { get { return _model.HeldSpringMinDistance; } }
    public float MaxDistance { get { return _model.HeldSpringMaxDistance; } }

    public Vector3 WeaponOffset {  get { return _model.HandOffsetLeft; } }
    public Vector3 WeaponOffset2 {  get { return _model.HandOffsetLeft2; } }

    private readonly DamageController _damageController;

    private void Awake()
    {
        _weaponColliders = GetComponent<ColliderManager>();

        // This collision subscription lasts until DestroyFist disposes it.
        _sub = _weaponColliders.WhenCollisionEntered.Subscribe(HandleCollisionEntered);

        myRigidBody = GetComponent<Rigidbody>();
    }

    private bool _canDamage;
	private System.IDisposable _sub;

    Rigidbody myRigidBody;

    private void HandleCollisionEntered(CollisionInfo value)
    {
        if (_canDamage) 
        {
            _damageController.HandleCollision(ref value, ref _model, _curOwner, myRigidBody, null);
        }
    }

    /// <summary>
    /// Enabling damage also raises drag from 1 to 10 and turns the fist's colliders on; disabling
    /// reverses both.
    /// </summary>
    public void SetCanDamage(bool value)
    {
        Debug.Log("Fists set canDamage");
        _canDamage = value;
        myRigidBody.drag = _canDamage == false ? Drag : HeldDrag;
        _weaponColliders.SetEnabled(_canDamage);
    }
    
    public void IgnoreCollider(Collider otherCollider)
    {
        _weaponColliders.IgnoreCollision(otherCollider, true);
    }

    public void DestroyFist()
    {
		_sub.Dispose();

        // Destroy(this) removes only this component, not the fist's GameObject.
        Destroy(this);
    }
}
