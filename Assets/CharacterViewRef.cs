/*
 * Serves as the per-prefab reference hub of a character. Inspector-assigned fields point at
 * transforms, joints and colliders inside the prefab. Awake looks up the sibling components on the
 * same GameObject, and read-only properties expose both groups. Consumers such as
 * CharacterViewStandard read these properties once the object has woken, then call SetModel to
 * hand the model to this object and to its animator.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes Unity add these five components whenever this one is added, so their
/// lookups in Awake find them. Rigidbody, the animator, CharacterRotate, CharacterLean and
/// CharacterMovementView are not required, so their properties stay null if the prefab lacks them.
/// </summary>
[RequireComponent(typeof(DamageReceiver)), 
 RequireComponent(typeof(AbstractCharacterCorpseMB)), 
 RequireComponent(typeof(CharacterDamageVisual)), 
 RequireComponent(typeof(AbstractCharacterMaterialControllerMB)), 
 RequireComponent(typeof(EquipmentConnectionRef))]
public class CharacterViewRef : MonoBehaviour, IItemManagerView, ICharacterViewRef
{
    public CharacterGroundTrigger GroundTriggerRef;
    public GameObject VisualRef;

    public Transform HeadTipTransformRef;

    public GameObject WeaponPivotLeftRef;
    public GameObject WeaponPivotRightRef;
    public HingeJoint PivotHingeLeftRef;
    public HingeJoint PivotHingeRightRef;
    public Transform ButtBoneRef;

    /// <summary>
    /// Hand IK targets that CharacterViewStandard.SetHandTarget reparents onto whatever transform
    /// it is given.
    /// </summary>
    public Transform HandTargetLeftRef;
    public Transform HandTargetRightRef;

    [SerializeField]
    private CharacterBodyLocationViewRefMB _characterLocationViewRef = null;
    [SerializeField]
    private ColliderManager _colliderManager = null;
    [SerializeField]
    private CapsuleCollider _capsuleCollider = null;
    [SerializeField]
    private CharacterIO _io = null;

    public ICharacterModel Model
    {
        get;
        private set;
    }
    public Rigidbody MyRigidbody
    {
        get;
        private set;
    }
    public ICharacterMaterialController Material
    {
        get;
        private set;
    }
    public CharacterDamageVisual DamageVisual
    {
        get;
        private set;
    }
    public ICharacterCorpse Corpse
    {
        get;
        private set;
    }
    public ICharacterAnimator Animator
    {
        get;
        private set;
    }
    public CharacterRotate Rotate
    {
        get;
        private set;
    }
    public CharacterLean Lean
    {
        get;
        private set;
    }
    public DamageReceiver DamageReceiver
    {
        get;
        private set;
    }
    /// <summary>
    /// IO, LocationViewRef, ColliderManager and CapsuleCollider come from serialized fields rather
    /// than GetComponent, so they can live on child objects and must be assigned in the inspector.
    /// </summary>
    public CharacterIO IO
    {
        get
        {
            return _io;
        }
    }
    public EquipmentConnectionRef EquipmentConnection
    {
        get;
        private set;
    }
    public GameObject Visual
    {
        get
        {
            return VisualRef;
        }
    }
    public Transform HeadTipTransform
    {
        get
        {
            return HeadTipTransformRef;
        }
    }
    public CharacterBodyLocationViewRefMB LocationViewRef
    {
        get
        {
            return _characterLocationViewRef;
        }
    }
    public CharacterMovementView MovementView
    {
        get;
        private set;
    }
    public ColliderManager ColliderManager
    {
        get
        {
            return _colliderManager;
        }
    }
    public CapsuleCollider CapsuleCollider
    {
        get
        {
            return _capsuleCollider;
        }
    }
    public GameObject WeaponPivotLeft
    {
        get
        {
            return WeaponPivotLeftRef;
        }
    }
    public GameObject WeaponPivotRight
    {
        get
        {
            return WeaponPivotRightRef;
        }
    }

    public HingeJoint PivotHingeLeft
    {
        get
        {
            return PivotHingeLeftRef;
        }
    }
    public HingeJoint PivotHingeRight
    {
        get
        {
            return PivotHingeRightRef;
        }
    }

    public Transform ButtBone
    {
        get
        {
            return ButtBoneRef;
        }
    }

    public Transform HandTargetLeft
    {
        get
        {
            return HandTargetLeftRef;
        }
    }
    public Transform HandTargetRight
    {
        get
        {
            return HandTargetRightRef;
        }
    }

    /// <summary>
    /// Caches each component once, so every cached property is null until Unity runs Awake. The
    /// animator is looked up through its abstract MonoBehaviour base and exposed only as the
    /// ICharacterAnimator interface.
    /// </summary>
    public void Awake()
    {
        MyRigidbody = GetComponent<Rigidbody>();
        Material = GetComponent<AbstractCharacterMaterialControllerMB>();
        DamageVisual = GetComponent<CharacterDamageVisual>();
        Corpse = GetComponent<AbstractCharacterCorpseMB>();
        Animator = GetComponent<AbstractCharacterAnimatorMB>();
        Rotate = GetComponent<CharacterRotate>();
        Lean = GetComponent<CharacterLean>();
        DamageReceiver = GetComponent<DamageReceiver>();
        EquipmentConnection = GetComponent<EquipmentConnectionRef>();
        MovementView = GetComponent<CharacterMovementView>();
    }

    /// <summary>
    /// Needs Awake to have run first, because it forwards the model to Animator, which is null
    /// before that.
    /// </summary>
    public void SetModel(ICharacterModel value)
    {
        Model = value;
        Animator.SetModel(value);
    }
}
