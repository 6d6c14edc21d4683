/*
 * Caches a weapon object's components for WeaponView and stores a preferred vector. At start, it
 * passes itself to the weapon factory when self-setup is enabled.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add DamageReceiver and WeaponColliderManagerMB alongside this
/// component, so Awake finds both; CleaveController is not required.
/// </summary>
[RequireComponent(typeof(DamageReceiver)), RequireComponent(typeof(WeaponColliderManagerMB))]
public class WeaponViewRefMB : UsableItemViewRefMB, IWeaponViewRef
{
    public Vector3 PreferredVector;

    public CleaveController Cleave { get; private set; }
    public DamageReceiver DamageReceiver { get; private set; }
    public WeaponColliderManagerMB WeaponColliders { get; private set; }
    public Transform MyTransform { get; private set; }

    internal override void Awake()
    {
        base.Awake();

        this.MyTransform = this.transform;
        this.MyGameObject = this.gameObject;
        this.Cleave = GetComponent<CleaveController>();
        this.DamageReceiver = GetComponent<DamageReceiver>();
        this.WeaponColliders = GetComponent<WeaponColliderManagerMB>();
    }

    protected override void Start()
    {
        // The null checks skip setup, rather than throwing, when GameManager or its factory is
        // absent.
        if (DoSelfSetup && GameManager.Instance != null && GameManager.Instance.MyWeaponFactory != null)
            GameManager.Instance.MyWeaponFactory.SetupExistingWeapon(this);
    }

    public void SetPreferredVector(Vector3 vector)
    {
        this.PreferredVector = vector;
    }

    public Vector3 GetPreferredVector()
    {
        return this.PreferredVector;
    }
}
