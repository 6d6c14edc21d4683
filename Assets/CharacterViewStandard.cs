/*
 * Drives the visible side of one character. The constructor prebuilds three inactive copies of the
 * model's prefab. Each Spawn activates the next copy, caches its CharacterViewRef, wires the
 * damage colliders, pushes nearby rigidbodies away and publishes the new ref on WhenRefUpdated.
 * Damage, slide, cleave, item and death calls are then forwarded to the components of that current
 * ref, tinted with the color stored by SetVisual. Most members read _ref, so they need a prior
 * Spawn, and later calls reread the BodyLocationDamage setting, so they assume it has not changed
 * since Spawn.
 */
using UnityEngine;
using UniRx;

internal class CharacterViewStandard : IItemManagerView, ICharacterViewController
    , IMaterialVisualUser
{
    private const string MAN_HURT = "Character/Voice/Man_Hurt";
    private const string MAN_DIE = "Character/Voice/Man_Die";

    /// <summary>
    /// Size of the instance pool; Spawn cycles through it, so the fourth Spawn reuses the first
    /// instance.
    /// </summary>
    private const int MAX_CHARACTERS = 3;

    private Color _color;
    private readonly GameObject[] _characterPrefabPool = new GameObject[MAX_CHARACTERS];
    private readonly CharacterViewRef[] _characterViewRefArray = new CharacterViewRef[MAX_CHARACTERS];
    private CharacterViewRef _ref;
    private MaterialVisualController _materialVisualController;
    private readonly ICharacterModel _model;
    private readonly ISubject<CharacterViewRef> _whenRefUpdated = new Subject<CharacterViewRef>();

    private CharacterBodyLocationManager _characterBodyLocation;
    private Vector3 _handScale;
    private string _name;

    private int _poolIndex = 0;

    /// <summary>
    /// Instantiates every pool instance up front, parents it under Locator.CharacterContainer, tags
    /// it with the model tag and names it Name_Id (a model named Knight with Id 7 gives Knight_7).
    /// It then deactivates the instance so it stays hidden until Spawn.
    /// </summary>
    public CharacterViewStandard(ICharacterModel model)
    {
        _model = model;

        _name = _model.Name + "_" + _model.Id;

        for (int i = 0; i < _characterPrefabPool.Length; i++)
        {
            _characterPrefabPool[i] = GameObject.Instantiate(_model.Prefab);
            _characterPrefabPool[i].transform.parent = Locator.CharacterContainer;
            _characterPrefabPool[i].tag = _model.Tag;
            _characterPrefabPool[i].name = _name;
            _characterPrefabPool[i].SetActive(false);
            _characterViewRefArray[i] = _characterPrefabPool[i].GetComponent<CharacterViewRef>();
        }
    }

    public GameObject MyGameObject
    {
        get;
        private set;
    }
    public Transform MyTransform
    {
        get;
        private set;
    }
    public ColliderManager MyCollider
    {
        get;
        private set;
    }
    public Rigidbody MyRigidbody
    {
        get;
        private set;
    }
    public MaterialType MaterialType
    {
        get
        {
            return _model.MaterialType;
        }
    }
    public GameObject WeaponPivotLeft
    {
        get
        {
            return _ref.WeaponPivotLeftRef;
        }
    }
    public GameObject WeaponPivotRight
    {
        get
        {
            return _ref.WeaponPivotRightRef;
        }
    }

    public HingeJoint PivotHingeLeft
    {
        get
        {
            return _ref.PivotHingeLeftRef;
        }
    }

    public HingeJoint PivotHingeRight
    {
        get
        {
            return _ref.PivotHingeRightRef;
        }
    }

    public Transform ButtBone
    {
        get
        {
            return _ref.ButtBoneRef;
        }
    }

    /// <summary>
    /// Read by MoveTo, which places the character 2 units above its target transform.
    /// </summary>
    public Vector3 GroundPivotOffset
    {
        get
        {
            return Vector3.up * 2f;
        }
    }
    public IObservable<CharacterViewRef> WhenRefUpdated
    {
        get
        {
            return _whenRefUpdated;
        }
    }

    /// <summary>
    /// Takes the instance at _poolIndex, then advances the index modulo the pool size (0→1, 1→2,
    /// 2→0). Spawn itself does not deactivate the previously spawned instance, but MyGameObject,
    /// MyTransform and _ref switch to the new one, so later calls act only on it.
    /// </summary>
    public void Spawn(Vector3 spawnPosition)
    {
        MyGameObject = _characterPrefabPool[_poolIndex];
        MyGameObject.transform.position = spawnPosition + _model.SpawnOffset;
        MyGameObject.transform.rotation = Quaternion.identity;
        MyGameObject.SetActive(true);

        MyTransform = MyGameObject.transform;
        _ref = _characterViewRefArray[_poolIndex];
        _poolIndex = (_poolIndex + 1) % _characterPrefabPool.Length;

        // Recorded from the right hand target at spawn, then reapplied as local scale to either
        // hand by SetHandTarget after reparenting.
        _handScale = _ref.HandTargetRight.lossyScale;
        MyCollider = _ref.ColliderManager;
        MyRigidbody = _ref.MyRigidbody;

        _ref.DamageVisual.Setup(MyGameObject, MyRigidbody);

        // With body location damage, a location manager takes over hit detection and the capsule
        // is disabled. Otherwise the capsule is enabled and handed to the ColliderManager.
        if (Locator.GlobalSettings.BodyLocationDamage)
        {
            _characterBodyLocation = new CharacterBodyLocationManager(_ref.LocationViewRef, _ref.ColliderManager);
            _ref.CapsuleCollider.enabled = false;
        }
        else
        {
            _ref.CapsuleCollider.enabled = true;
            _ref.ColliderManager.AddColliders(new Collider[] { _ref.CapsuleCollider });
        }

        // Knockback
        float range = 2.5f;
        float force = 2000f;

        Vector3 pos = MyTransform.position;
        // Apply force to nearby rigidbodies.
        Collider[] colliders = Physics.OverlapSphere(pos, range);
        foreach (Collider nextHit in colliders)
        {
            Rigidbody rb = nextHit.GetComponent<Rigidbody>();
            if (rb != null && rb != MyRigidbody)
            {
                rb.AddExplosionForce(force, pos, range, 1f, ForceMode.Acceleration);
            }
        }

        // Emitted last, so subscribers receive a ref whose colliders and damage visual are already
        // set up.
        _whenRefUpdated.OnNext(_ref);
    }

    /// <summary>
    /// The color stored here tints every later damage, slide, cleave and corpse visual.
    /// </summary>
    public void SetVisual(IVisualOptionModel option)
    {
        _color = option.Color;
        _ref.Material.SetVisualOption(option.Name);
        _ref.DamageVisual.SetVisualOption(_model);
    }

    public void HandleDamage(IDamageInfo info)
    {
        if (Locator.GlobalSettings.BodyLocationDamage)
        {
            _characterBodyLocation.HandleDamage(info);
        }
        _ref.DamageVisual.ShowDamage(info, _color);
    }

    public void HandleSlide(ISlideController slide)
    {
        _ref.DamageVisual.ShowSlide(slide.LatestDamageInfo, _color);
    }

    public void HandleSlideEnd(ISlideController slide)
    {
        _ref.DamageVisual.ShowSlideEnd(slide, _color);
    }

    public void HandleCleave(CleaveController cleave)
    {
        _ref.DamageVisual.ShowCleave(cleave, _color);
    }

    public void HandleCleaveEnd(CleaveController cleave)
    {
        _ref.DamageVisual.ShowCleaveEnd(cleave, _color);
    }

    /// <summary>
    /// Only a positive remaining fraction shows wear and plays the hurt voice; at 0 or below
    /// nothing happens here.
    /// </summary>
    public void HandleHealthChange(float perc)
    {
        if(perc > 0f)
        {
            _ref.DamageVisual.HandleHealthChange(perc);
            Locator.Audio.PlaySoundPositional(MAN_HURT, MyGameObject);
        }
    }

    public void HandOpen(CharacterArm side, bool value)
    {
        _ref.Animator.HandOpen(side, value);
    }

    /// <summary>
    /// Reparents the chosen hand target under value and snaps it to the parent's origin and
    /// rotation, so the hand follows that transform. Any side other than Left is treated as the
    /// right hand, and a null target on the ref is skipped.
    /// </summary>
    public void SetHandTarget(CharacterArm side, Transform value)
    {
        if (side == CharacterArm.Left)
        {
            if (_ref.HandTargetLeft != null)
            {
                _ref.HandTargetLeft.parent = value;
                _ref.HandTargetLeft.localRotation = Quaternion.identity;
                _ref.HandTargetLeft.localPosition = Vector3.zero;
                _ref.HandTargetLeft.localScale = _handScale;
            }
        }
        else
        {
            if (_ref.HandTargetRight != null)
            {
                _ref.HandTargetRight.parent = value;
                _ref.HandTargetRight.localRotation = Quaternion.identity;
                _ref.HandTargetRight.localPosition = Vector3.zero;
                _ref.HandTargetRight.localScale = _handScale;
            }
        }
    }

    /// <summary>
    /// Kinematic is on while teleporting and both velocities are cleared, so the body arrives at
    /// rest. For example, a target at (5, 0, 3) places the character at (5, 2, 3) with the target's
    /// rotation.
    /// </summary>
    public void MoveTo(Transform value)
    {
        MyRigidbody.isKinematic = true;
        MyTransform.position = value.position + GroundPivotOffset;
        MyTransform.rotation = value.rotation;
        MyRigidbody.velocity = Vector3.zero;
        MyRigidbody.angularVelocity = Vector3.zero;
        MyRigidbody.isKinematic = false;
    }

    /// <summary>
    /// Valid only in body-location mode, because the manager is created only then.
    /// </summary>
    public CharacterBodyLocation WhichLocation(Collider value)
    {
        return _characterBodyLocation.WhichLocation(value);
    }

    /// <summary>
    /// Destroys only the instance from the latest Spawn.
    /// </summary>
    public void DestroyImmediately()
    {
        if (Locator.GlobalSettings.BodyLocationDamage && _characterBodyLocation != null)
        {
            _characterBodyLocation.DestroyImmediately();
        }

        GameObject.Destroy(MyGameObject);
    }

    /// <summary>
    /// Does nothing before the first Spawn. Otherwise it stops the animator, rotation, lean, damage
    /// visual and movement. It then frees the rigidbody's constraints with angular drag 1 so the
    /// body can tumble, removes the CharacterIO component, retags the object as a corpse and passes
    /// the color to the corpse before playing the death voice.
    /// </summary>
    public void HandleDeath(IDamageInfo info)
    {
        if (_ref != null)
        {
            _ref.Animator.HandleDeath();
            _ref.Rotate.HandleDeath();
            _ref.Lean.HandleDeath();
            _ref.DamageVisual.HandleDeath();
            _ref.MovementView.HandleDeath();

            if(Locator.GlobalSettings.BodyLocationDamage)
            {
                _characterBodyLocation.HandleDeath();
            }
            else
            {
                // Without location colliders, the capsule gets the feet physics material from
                // ResourceDumpMB.
                _ref.CapsuleCollider.material = ResourceDumpMB.Instance.PhysicsMaterialFeet;
            }

            MyGameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            MyGameObject.GetComponent<Rigidbody>().angularDrag = 1f;

            GameObject.Destroy(_ref.IO);

            MyGameObject.tag = GameConfig.CorpseTag;
            _ref.Corpse.HandleDeath(_color);

            Locator.Audio.PlaySoundPositional(MAN_DIE, MyGameObject);
        }
    }

    public void HandleItemSet(IUsableItemController value)
    {
        if (Locator.GlobalSettings.BodyLocationDamage)
        {
            _characterBodyLocation.HandleItemSet(value);
        }
        _ref.Animator.HandleItemSet(value);
    }

    public void HandleItemRelease(IUsableItemController value)
    {
        if (Locator.GlobalSettings.BodyLocationDamage)
        {
            _characterBodyLocation.HandleItemRelease(value);
        }
        _ref.Animator.HandleItemRelease();
    }

    /// <summary>
    /// Cleans up the previous controller before replacing it. If no instance has spawned yet, the
    /// new controller is stored without Setup.
    /// </summary>
    public void SetVisualController(IMaterialState materialState)
    {
        if(_materialVisualController != null)
        {
            _materialVisualController.Cleanup();
        }


        _materialVisualController = materialState.Visual;

        if(_ref != null)
        {
            Debug.Log("CharacterView.SetVisualController for Id: " + _model.Id + ". _ref.VisualRef = " + _ref.VisualRef + ". _ref.Visual = " + _ref.Visual);
            _materialVisualController.Setup(_ref.VisualRef, _model);
        }
    }
}
