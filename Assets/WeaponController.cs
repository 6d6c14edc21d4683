/*
 * Shared base for held weapons. It wires the view's damage receiver and collision events to a
 * DamageController. It routes that controller's impact, slide and cleave events to the material
 * state and to owner vibration. It also re-publishes received damage and kill-streak state as
 * observables. A Task wrapping HandleFixedUpdate loops once per fixed update: it caps velocity,
 * stores it, calls the subclass's CustomFixedUpdate and warns horde agents in the weapon's path.
 * CanDamage gates every collision handler; pickup forces it on, and a drop that leaves no owner
 * ties it to speed.
 */
using System.Collections;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;

public abstract class WeaponController : UsableItemController, IWeaponController
{
    /// <summary>
    /// Speed at or above which PredictCollision runs in a step.
    /// </summary>
    private const float WEAPON_PREDICTION_VELOCITY_THRESHOLD = 1;
    protected IWeaponModel WeaponModel;
    private readonly IWeaponView _weaponView;
    private readonly IWeaponAudio _weaponAudio;
    private readonly DamageController _damageController;

    private Task _disableCheckTask;

    private Vector3 _velocity;
    /// <summary>
    /// Velocity captured before CustomFixedUpdate each step. RevertVelocity restores it, and the
    /// impact and slide handlers pass it to the material state.
    /// </summary>
    private Vector3 _previousVelocity;

    /// <summary>
    /// Stick value after DoAxisInputValueAveraging; zero means no input.
    /// </summary>
    protected Vector2 AxisInputValue;
    /// <summary>
    /// Raw trigger values per hand, as last given to ActionInput. SmoothActionInputs moves the
    /// smoothed values toward these.
    /// </summary>
    protected float ActionInputLeftRaw;
    protected float ActionInputRightRaw;

    private bool _weaponDebug;
    private Vector3 _debugPreviousVelocity1;
    private Vector3 _debugPreviousVelocity2;
    private Vector3 _debugPreviousVelocity3;
    private Vector3 _debugPreviousVelocity4;
    private Vector3 _debugPreviousVelocity5;
    private Vector3 _debugPreviousVelocity6;
    private Vector3 _debugPreviousVelocity7;
    private Vector3 _debugPreviousVelocity8;
    private Vector3 _debugPreviousVelocity9;
    private Vector3 _debugPreviousVelocity10;
    private readonly Task _fixedUpdateSub;

    private RaycastHit _raycastHit;

    /// <summary>
    /// Scratch fields that HandleDamageReceived overwrites on each hit.
    /// </summary>
    private Collision _collision;
    private float _impact;
    private IWeaponController _wc;
    private ContactPoint _contact;
    private float _directness;
    private Vector3 _force;

    /// <summary>
    /// Outgoing streams: damage received from another weapon, and the material's kill-streak state.
    /// </summary>
    private readonly ISubject<IDamageInfo> _whenDamageReceived = new Subject<IDamageInfo>();
    private readonly ISubject<MaterialTemperatureState> _whenKillStreakStateSet = new Subject<MaterialTemperatureState>();
    private readonly IWeaponVisualDebug _debugVisuals;

    protected WeaponController(IWeaponModel model, IWeaponView view, IWeaponAudio audio, IWeaponVisualDebug debugVisuals, ref IMaterialStateManager materialState)
        : base(model, view, ref materialState)
    {
        WeaponModel = model;
        _weaponView = view;
        _weaponAudio = audio;
        _debugVisuals = debugVisuals;
        _debugVisuals.SetWeapon(this);

        // Without a damage receiver, an error is logged and incoming damage is never handled by
        // this controller.
        if (_weaponView.DamageReceiver != null)
        {
            _weaponView.DamageReceiver.MyItemRef = this;
            _weaponView.DamageReceiver.WhenDamageReceived.Subscribe(HandleDamageReceived);
        }
        else
        {
            Debug.LogError("NOT Set damage receiver item ref for: " + MyItemType);
        }

        if (_weaponView.WeaponColliders != null)
        {
            _weaponView.WeaponColliders.WhenCollisionEntered.Subscribe(HandleCollisionEntered);
            _weaponView.WeaponColliders.WhenCollisionStayed.Subscribe(HandleCollisionStay);
            _weaponView.WeaponColliders.WhenCollisionExited.Subscribe(HandleCollisionExit);
        }

        // The DamageController turns collisions into damage events, which come back through the
        // subscriptions below.
        _damageController = new DamageController(_weaponAudio, BlackboardKey);

        // Cleave is enabled only when the view supplies a cleave component.
        if (_weaponView.Cleave != null)
        {
            _weaponView.Cleave.SetWeapon(this);
            _damageController.SetCanCleave(true, _weaponView.Cleave);
        }

        _damageController.WhenImpactHappened.Subscribe(HandleImpactGiven);
        _damageController.WhenSlideHappened.Subscribe(HandleSlideGiven);
        _damageController.WhenAllSlidingEnded.Subscribe(HandleSlideEndGiven);
        _damageController.WhenCleaveHappened.Subscribe(HandleCleaveGiven);
        _damageController.WhenCleaveEndHappened.Subscribe(HandleCleaveEndGiven);
        MaterialState.WhenKillStreakStateSet.Subscribe(x =>
        {
            _whenKillStreakStateSet.OnNext(x);
        });

        _fixedUpdateSub = new Task(HandleFixedUpdate(), true);
        Blackboard.SetWeaponType(BlackboardKey, WeaponModel.MyItemType);

        // Items not held by hand start with the at-rest check already running, so lying in the
        // world they can damage only while moving fast enough.
        if (HeldType != HeldType.Hand)
        {
            _disableCheckTask = new Task(DisableDamageWhenAtRest(), true);
        }
    }

    public bool CanDamage { get; private set; }
    public string SoundWeapon { get { return WeaponModel.ObjectSound; } }
    public string SoundMaterial { get { return WeaponModel.SoundMaterial; } }

    public IObservable<IDamageInfo> WhenDamageReceived
    {
        get { return _whenDamageReceived; }
    }

    public IObservable<MaterialTemperatureState> WhenKillStreakStateSet
    {
        get
        {
            return _whenKillStreakStateSet;
        }
    }

    /// <summary>
    /// The loops that read MyRigidbody are stopped before base teardown and before the game object
    /// is destroyed.
    /// </summary>
    public override void MyDestroy()
    {
        ResetDisableCheckTask();
        _fixedUpdateSub.Stop();
        _debugVisuals.MyDestroy();
        
        base.MyDestroy();
        Object.Destroy(MyGameObject);
    }

    /// <summary>
    /// Velocity is capped first, so the stored previous velocity never exceeds MaxVelocity.
    /// Prediction runs after the subclass update, on whatever velocity that update leaves.
    /// </summary>
    private IEnumerator HandleFixedUpdate()
    {
        while (true)
        {
            LimitVelocity();
            _previousVelocity = MyRigidbody.velocity;
            CustomFixedUpdate();

            if (MyRigidbody.velocity.magnitude >= WEAPON_PREDICTION_VELOCITY_THRESHOLD)
            {
                PredictCollision();
            }
            yield return new WaitForFixedUpdate();
        }
    }

    /// <summary>
    /// Per-step hook that runs after velocity capping and before collision prediction. The
    /// subclasses shown call SmoothActionInputs from here.
    /// </summary>
    protected abstract void CustomFixedUpdate();

    /// <summary>
    /// Moves each smoothed trigger toward its raw value by at most ActionRate times fixedDeltaTime
    /// per step, and snaps to the raw value once closer than that. Example: ActionRate 5 with
    /// fixedDeltaTime 0.02 gives a step of 0.1, so 0 to 1 takes about 10 steps, while a gap of 0.05
    /// snaps at once.
    /// </summary>
    protected void SmoothActionInputs()
    {
        if (SmoothedActionInputLeft != ActionInputLeftRaw)
        {
            if (Mathf.Abs(ActionInputLeftRaw - SmoothedActionInputLeft) < WeaponModel.ActionRate * Time.fixedDeltaTime)
            {
                SmoothedActionInputLeft = ActionInputLeftRaw;
            }
            else if (ActionInputLeftRaw > SmoothedActionInputLeft)
            {
                SmoothedActionInputLeft = SmoothedActionInputLeft + WeaponModel.ActionRate * Time.fixedDeltaTime;
            }
            else
            {
                SmoothedActionInputLeft = SmoothedActionInputLeft - WeaponModel.ActionRate * Time.fixedDeltaTime;
            }
        }
        if (SmoothedActionInputRight != ActionInputRightRaw)
        {
            if (Mathf.Abs(ActionInputRightRaw - SmoothedActionInputRight) < WeaponModel.ActionRate * Time.fixedDeltaTime)
            {
                SmoothedActionInputRight = ActionInputRightRaw;
            }
            else if (ActionInputRightRaw > SmoothedActionInputRight)
            {
                SmoothedActionInputRight = SmoothedActionInputRight + WeaponModel.ActionRate * Time.fixedDeltaTime;
            }
            else
            {
                SmoothedActionInputRight = SmoothedActionInputRight - WeaponModel.ActionRate * Time.fixedDeltaTime;
            }
        }
    }

    public void RevertVelocity()
    {
        MyRigidbody.velocity = _previousVelocity;
    }

    /// <summary>
    /// Rescales the velocity to MaxVelocity and keeps its direction. Example: with MaxVelocity 100
    /// and a speed of 150, the velocity is multiplied by 100/150, giving a speed of 100.
    /// </summary>
    private void LimitVelocity()
    {
        if (MyRigidbody != null)
        {
            _velocity = MyRigidbody.velocity;
            if (_velocity != Vector3.zero && _velocity.magnitude > WeaponModel.MaxVelocity)
            {
                _velocity = _velocity * (WeaponModel.MaxVelocity / _velocity.magnitude);
                MyRigidbody.velocity = _velocity;
            }
        }
    }

    /// <summary>
    /// Only Left and Right are stored; Both, Null or any other side changes nothing here.
    /// </summary>
    public override void ActionInput(CharacterArm inputSide, float inputValue)
    {
        if (inputSide == CharacterArm.Left)
        {
            ActionInputLeftRaw = inputValue;
        }
        else if (inputSide == CharacterArm.Right)
        {
            ActionInputRightRaw = inputValue;
        }
    }

    public override void AxisInput(Vector2 value)
    {
        DoAxisInputValueAveraging(value);
    }

    /// <summary>
    /// Averages each nonzero stick sample with the previous value to damp jitter, while a zero
    /// sample clears at once. Example: a previous value of (1,0) and a new one of (0,1) give
    /// (0.5,0.5); a further (0,1) gives (0.25,0.75).
    /// </summary>
    protected void DoAxisInputValueAveraging(Vector2 value)
    {
        if (value == Vector2.zero)
        {
            AxisInputValue = value;
        }
        else if (AxisInputValue != Vector2.zero)
        {
            AxisInputValue = (AxisInputValue + value) * 0.5f;
        }
        else
        {
            AxisInputValue = value;
        }
    }

    /// <summary>
    /// Clearing the at-rest flag, stopping its task and then forcing CanDamage on means a held
    /// weapon can damage at any speed.
    /// </summary>
    public override void PickupComplete(ICharacterController newOwner, Transform heldPivot, System.Action<IUsableItemController, IPickupInfo> createJointToItem, CharacterArm handSide = CharacterArm.Null)
    {
        base.PickupComplete(newOwner, heldPivot, createJointToItem, handSide);
        _checkForDisableDamage = false;
        ResetDisableCheckTask();
        SetCanDamage(true);

        _weaponAudio.WeaponCollect(MyGameObject);
    }

    private void ResetDisableCheckTask()
    {
        if (_disableCheckTask != null)
        {
            _disableCheckTask.Stop();
            _disableCheckTask = null;
        }
    }

    /// <summary>
    /// Debug visuals are told only when the value actually changes.
    /// </summary>
    public void SetCanDamage(bool value)
    {
        if (CanDamage != value)
        {
            CanDamage = value;
            _debugVisuals.HandleCanDamage(value);
        }
    }

    /// <summary>
    /// The at-rest check restarts only when no owner is left, so releasing one of two hands keeps
    /// CanDamage as it is. The inputs are cleared so the weapon stops acting on old trigger and
    /// stick values.
    /// </summary>
    public override void Drop(ICharacterController prevOwner)
    {
        base.Drop(prevOwner);

        if (Owners.Count == 0)
        {
            ResetDisableCheckTask();
            _disableCheckTask = new Task(DisableDamageWhenAtRest(), true);
        }
        AxisInputValue = Vector2.zero;
        SmoothedActionInputLeft = 0;
        ActionInputLeftRaw = 0;
        SmoothedActionInputRight = 0;
        ActionInputRightRaw = 0;
    }

    private bool _checkForDisableDamage;

    /// <summary>
    /// While _checkForDisableDamage is set, this loop sets CanDamage from speed each frame: below
    /// the global minimum the weapon is harmless, otherwise it can damage. The yield comes first,
    /// so the first check happens one frame after the loop starts.
    /// </summary>
    private IEnumerator DisableDamageWhenAtRest()
    {
        _checkForDisableDamage = true;
        _debugVisuals.HandleCanDamageCheck(true);

        while (_checkForDisableDamage)
        {
            yield return null;

            if (MyRigidbody != null)
            {
                if (MyRigidbody.velocity.magnitude < Locator.GlobalSettings.MinVelMagForDisableDamage)
                {
                    SetCanDamage(false);
                }
                else
                {
                    SetCanDamage(true);
                }
            }
        }
        _debugVisuals.HandleCanDamageCheck(false);
    }

    private float _diff;

    /// <summary>
    /// Heat only flows in. If the incoming hit is hotter, the difference times the transfer
    /// multiplier is added, and a cooler hit adds nothing. Example: incoming 80, own 50 and a
    /// multiplier of 0.5 add 15. Only hits whose origin weapon's object carries the weapon tag are
    /// re-published.
    /// </summary>
    private void HandleDamageReceived(IDamageInfo info)
    {
        _diff = info.Temperature - MaterialState.Temperature;
        if (_diff > 0)
        {
            MaterialState.AddTemp(_diff * Locator.Settings.TransferedTemperatureMultiplier);
        }

        _collision = info.Collision;
        _impact = info.Impact;
        _wc = info.OriginWeapon;

        if (_wc != null && _wc.MyGameObject.tag == GameConfig.WeaponTag)
        {
            if (_wc.InUse)
            {
                // Uses the first contact only. Directness is the cosine between the
                // relative-velocity direction and the contact normal, so a head-on hit gives a
                // magnitude near 1 and a glancing hit gives a value near 0.
                _contact = _collision.contacts[0];
                _directness = Vector3.Dot(Vector3.Normalize(_collision.relativeVelocity), _contact.normal);
                _force = (_impact * Vector3.Normalize(_collision.relativeVelocity) * _directness);
            }
            _whenDamageReceived.OnNext(info);
        }
    }

    /// <summary>
    /// The layer index becomes a single bit that is tested against the environment mask; for
    /// example, layer 8 gives 256. The particle is chosen from the other collider's material name,
    /// after removing the " (Instance)" suffix that Unity adds to runtime material copies.
    /// Vibration strength is (damage + slide) scaled and clamped to 0..1.
    /// </summary>
    private void HandleImpactGiven(IDamageInfo value)
    {
        if (((1 << value.Collision.gameObject.layer) & GameConfig.EnvironmentLayerMask) > 0)
        {
            MaterialState.HandleImpact(value, MyRigidbody, _previousVelocity, GetParticleFromMaterialString(value.Collision.collider.material.name.Replace(" (Instance)", string.Empty)));

            for (int i = 0; i < Owners.Count; i++)
            {
                if (Owners[i].Vibration != null)
                {
                    Owners[i].Vibration.WeaponHitEnvironment(CurrentHandSide, Mathf.Clamp01((value.Damage + value.Slide) / Locator.Settings.MaxDamage));
                }
            }
        }
        else if (value.Collision.gameObject.layer == GameConfig.WeaponLayer)
        {
            MaterialState.HandleImpact(value, MyRigidbody, _previousVelocity, GetParticleFromMaterialString(value.Collision.collider.material.name.Replace(" (Instance)", string.Empty)));

            for (int i = 0; i < Owners.Count; i++)
            {
                if (Owners[i].Vibration != null)
                {
                    // Weapon-on-weapon vibration divides by a fixed 128 rather than the global
                    // MaxDamage.
                    Owners[i].Vibration.WeaponHitWeapon(CurrentHandSide, Mathf.Clamp01((value.Damage + value.Slide) / 128f));
                }
            }
        }
        else if (value.Collision.gameObject.layer == GameConfig.CharacterLayer)
        {
            // Hits on characters only cause vibration; the material state is left alone.
            for (int i = 0; i < Owners.Count; i++)
            {
                if (Owners[i].Vibration != null)
                {
                    Owners[i].Vibration.WeaponHitCharacter(CurrentHandSide, Mathf.Clamp01((value.Damage + value.Slide) / Locator.Settings.MaxDamage));
                }
            }
        }
    }

    /// <summary>
    /// Uses the same layer routing as impacts, but contacts on the character layer produce nothing.
    /// </summary>
    private void HandleSlideGiven(IDamageInfo value)
    {
        if (((1 << value.Collision.gameObject.layer) & GameConfig.EnvironmentLayerMask) > 0)
        {
            _debugVisuals.HandleSlideGiven();

            MaterialState.HandleSlide(value, MyRigidbody, _previousVelocity, GetParticleFromMaterialString(value.Collision.collider.material.name.Replace(" (Instance)", string.Empty)));
            for (int i = 0; i < Owners.Count; i++)
            {
                if (Owners[i].Vibration != null)
                {
                    Owners[i].Vibration.WeaponSlide(CurrentHandSide, Mathf.Clamp01((value.Damage + value.Slide) / Locator.Settings.MaxDamage));
                }
            }
        }
        else if (value.Collision.gameObject.layer == GameConfig.WeaponLayer)
        {
            _debugVisuals.HandleSlideGiven();

            MaterialState.HandleSlide(value, MyRigidbody, _previousVelocity, GetParticleFromMaterialString(value.Collision.collider.material.name.Replace(" (Instance)", string.Empty)));
            for (int i = 0; i < Owners.Count; i++)
            {
                if (Owners[i].Vibration != null)
                {
                    Owners[i].Vibration.WeaponSlide(CurrentHandSide, Mathf.Clamp01((value.Damage + value.Slide) / Locator.Settings.MaxDamage));
                }
            }
        }
    }

    private void HandleSlideEndGiven(IDamageInfo value)
    {
        // The null check covers a collision whose game object no longer exists.
        if (value.Collision.gameObject != null)
        {
            if (((1 << value.Collision.gameObject.layer) & GameConfig.EnvironmentLayerMask) > 0)
            {
                _debugVisuals.HandleSlideEnd();
                MaterialState.HandleSlideEnd(value, MyRigidbody, _previousVelocity);
            }
            else if (value.Collision.gameObject.layer == GameConfig.WeaponLayer)
            {
                _debugVisuals.HandleSlideEnd();
                MaterialState.HandleSlideEnd(value, MyRigidbody, _previousVelocity);
            }
        }
    }

    /// <summary>
    /// Cleave feedback is applied only against environment or weapon objects.
    /// </summary>
    private void HandleCleaveGiven(CleaveController value)
    {
        if (((1 << value.ConnectedGo.layer) & GameConfig.EnvironmentLayerMask) > 0 || value.ConnectedGo.gameObject.layer == GameConfig.WeaponLayer)
        {
            MaterialState.HandleCleave(value, GetParticleFromMaterialString(value.ConnectedCollider.material.name.Replace(" (Instance)", string.Empty)));
        }
    }

    private void HandleCleaveEndGiven(CleaveController value)
    {
        if (((1 << value.ConnectedGo.layer) & GameConfig.EnvironmentLayerMask) > 0 || value.ConnectedGo.gameObject.layer == GameConfig.WeaponLayer)
        {
            MaterialState.HandleCleaveEnd(value, GetParticleFromMaterialString(value.ConnectedCollider.material.name.Replace(" (Instance)", string.Empty)));
        }
    }

    /// <summary>
    /// With no current owner, damage is credited to the previous owners, so a dropped or thrown
    /// weapon still carries the IDs of whoever last held it.
    /// </summary>
    private void HandleCollisionEntered(CollisionInfo value)
    {
        if (CanDamage)
        {
            if (Owners.Count > 0)
            {
                _damageController.HandleCollision(ref value, ref WeaponModel, GetCharacterIDArray(Owners), MyRigidbody, this);

            }
            else
            {
                _damageController.HandleCollision(ref value, ref WeaponModel, GetCharacterIDArray(PrevOwner), MyRigidbody, this);

            }
        }
    }

    private int[] _idList;

    /// <summary>
    /// Builds a new array on every call; _idList keeps only the most recent one.
    /// </summary>
    private int[] GetCharacterIDArray(System.Collections.Generic.List<ICharacterController> ccList)
    {
        _idList = new int[ccList.Count];
        for (int i = 0; i < _idList.Length; i++)
        {
            _idList[i] = ccList[i].Id;
        }
        return _idList;
    }

    private void HandleCollisionStay(CollisionInfo value)
    {
        if (CanDamage)
        {
            if (Owners.Count > 0)
            {
                _damageController.HandleCollisionStay(value, WeaponModel, GetCharacterIDArray(Owners), MyRigidbody, this);

            }
            else
            {
                _damageController.HandleCollisionStay(value, WeaponModel, GetCharacterIDArray(PrevOwner), MyRigidbody, this);

            }
        }
    }

    private void HandleCollisionExit(CollisionInfo value)
    {
        if (CanDamage)
        {
            if (Owners.Count > 0)
            {
                _damageController.HandleCollisionExit(value, WeaponModel, GetCharacterIDArray(Owners), MyRigidbody, this);

            }
            else
            {
                _damageController.HandleCollisionExit(value, WeaponModel, GetCharacterIDArray(PrevOwner), MyRigidbody, this);

            }
        }
    }

    public void IgnoreBladeCollisions(Collider other, bool value)
    {
        _weaponView.WeaponColliders.IgnoreBlades(other, value);
    }

    public virtual void DebugEnabledDamage(bool value)
    {
        _debugVisuals.DebugEnabledDamage(value);
    }

    public virtual void DebugEnabledSlide(bool value)
    {
        _debugVisuals.DebugEnabledSlide(value);
    }

    /// <summary>
    /// Maps a physics material name to a material type, then maps that type to its particle system.
    /// </summary>
    private static ParticleSystem GetParticleFromMaterialString(string otherMaterialString)
    {
        return Locator.MaterialTools.GetParticleSystem(Locator.MaterialTools.GetType(otherMaterialString));
    }

    /// <summary>
    /// Casts from the centre of mass along the velocity against the character layer only. The drawn
    /// ray is a quarter of the velocity long, but the cast uses a normalised direction and a fixed
    /// length of 10.
    /// </summary>
    private void PredictCollision()
    {
        Debug.DrawRay(MyRigidbody.worldCenterOfMass, MyRigidbody.velocity * 0.25f, Color.white);
        if (Physics.Raycast(new Ray(MyRigidbody.worldCenterOfMass, MyRigidbody.velocity * 0.25f), out _raycastHit, 10, 1 << GameConfig.CharacterLayer))
        {
            // With no owners, any character hit is warned. With owners, a check runs for each
            // owner whose transform differs from the hit, so with a single owner the holder's own
            // character is skipped.
            if (Owners.Count == 0)
            {
                DoPredictCollisionRaycastCheck();
            }
            else
            {
                for (int i = 0; i < Owners.Count; i++)
                {
                    if (_raycastHit.collider.transform != Owners[i].MyTransform)
                    {
                        DoPredictCollisionRaycastCheck();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Finds the hit transform among the horde's active agents and passes this weapon's blackboard
    /// key to each match.
    /// </summary>
    private void DoPredictCollisionRaycastCheck()
    {
        if (HordeManager.instance != null)
        {
            for (int i = 0; i < HordeManager.instance.ActiveAgentList.Count; i++)
            {
                if (HordeManager.instance.ActiveAgentList[i].transform == _raycastHit.collider.transform)
                {
                    HordeManager.instance.ActiveAgentList[i].WatchOutForWeapon(BlackboardKey);
                }
            }
        }
    }
}
