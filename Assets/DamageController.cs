/*
 * Turns a weapon's physics contacts into damage, slide and cleave events and routes them by the
 * layer of the object that was hit. HandleCollision scores a hit from relative velocity, mass and
 * how head-on the contact is. It may start a cleave through the CleaveController given to
 * SetCanCleave, then raises WhenImpactHappened, plays a hit sound through DamageSoundManager and
 * hands a DamageInfo to the target's DamageReceiver. HandleCollisionStay and HandleCollisionExit
 * feed SlideManager, which keeps one slide per origin weapon and calls back into
 * HandleSlideEndedSelf; WhenAllSlidingEnded fires once no slide is left. Every handler writes its
 * intermediate values into shared instance fields, so NotSameOwnerOrNotWeapon and
 * CheckAllSlidingEnded read whatever the last handler stored.
 */
using System;
using System.Linq;
using UnityEngine;
using UniRx;
using UnityEngine.Analytics;

public class DamageController
{
    /// <summary>
    /// When true, HandleCollisionStay multiplies each sampled slide value by SlideSpacing; because
    /// this is a const set to true, that branch always runs.
    /// </summary>
    private const bool EnableSlideSpacing = true;
    /// <summary>
    /// HandleCollisionStay only does work once _counter reaches this value and then resets it, so
    /// with 2 only every second call is processed.
    /// </summary>
    private const int SlideSpacing = 2; //Every 2 frame allow sliding particles/effects
    private const double SoundMinThreshold = 0.03f; //Amount of audio volume required to trigger a sound effect
    /// <summary>
    /// The base cut-plus-slice magnitude a cleave must exceed; HandleCollision scales it by the
    /// point multiplier and by the other material's density.
    /// </summary>
    private const float CleaveThreshold = 3f;

    /// <summary>
    /// Raised for each qualifying hit on a weapon, character, breakable or environment layer; a hit
    /// whose layer matches more than one branch raises it once per branch.
    /// </summary>
    private readonly ISubject<IDamageInfo> _whenImpactHappened = new Subject<IDamageInfo>();
    public IObservable<IDamageInfo> WhenImpactHappened { get { return _whenImpactHappened; } }

    /// <summary>
    /// Raised by HandleCollisionStay for environment contacts and for weapon contacts that pass the
    /// owner check; character and enemy slides go to their receiver instead.
    /// </summary>
    private readonly ISubject<IDamageInfo> _whenSlideHappened = new Subject<IDamageInfo>();
    public IObservable<IDamageInfo> WhenSlideHappened { get { return _whenSlideHappened; } }

    /// <summary>
    /// Raised by CheckAllSlidingEnded with the most recently built DamageInfo once SlideManager
    /// holds no slides.
    /// </summary>
    private readonly ISubject<IDamageInfo> _whenAllSlidingEnded = new Subject<IDamageInfo>();
    public IObservable<IDamageInfo> WhenAllSlidingEnded { get { return _whenAllSlidingEnded; } }

    /// <summary>
    /// Carries cleave updates whose connected object is on an environment or weapon layer; cleaves
    /// on characters and enemies go to the cleave's own DamageReceiver instead.
    /// </summary>
    private readonly ISubject<CleaveController> _whenCleaveHappened = new Subject<CleaveController>();
    public IObservable<CleaveController> WhenCleaveHappened { get { return _whenCleaveHappened; } }

    private readonly ISubject<CleaveController> _whenCleaveEndHappened = new Subject<CleaveController>();
    public IObservable<CleaveController> WhenCleaveEndHappened { get { return _whenCleaveEndHappened; } }

    /// <summary>
    /// Key under which Blackboard.ItemCleave records whether this item is cleaving: it is set true
    /// when a cleave starts and false in HandleCleaveEnd.
    /// </summary>
    private readonly int _itemsBlackboardKey;

    private readonly SlideManager _slideManager;
    private readonly DamageSoundManager _soundManager;

    /// <summary>
    /// Subscriptions to the current cleave's update and end streams; they are created when a cleave
    /// starts and disposed in HandleCleaveEnd.
    /// </summary>
    private IDisposable _cleaveSub;
    private IDisposable _cleaveEndSub;

    /// <summary>
    /// HandleCollision checks for cleaving only after SetCanCleave has enabled it, and that same
    /// call supplies the _cleave controller used at that point.
    /// </summary>
    private bool _thisItemCleavingAllowed = false;

    private int _counter;
    private CleaveController _cleave;
    /// <summary>
    /// These scratch fields are overwritten by each handler call and carry only the last values
    /// written from one call to the next.
    /// </summary>
    private Collision _myCollision;
    private Vector3 _velocity;
    private Vector3 _directionVector;
    private Vector3 _normalVector;
    private float _directness;
    private float _otherMaterialHardness;
    private CleaveReceiver _cleaveReceiver;
    private float _damage;
    private float _slice;
    private float _impact;
    private float _fuel;
    private float _temp;
    private float _volume;
    private GameObject _collidedGo;
    private Vector3 _bladeVector;
    private Vector3 _edgeVector;
    private float _alignment;
    private float _edgeAngle;
    private float _edgeAlignment;
    private float _cutMagnitude;
    private float _sliceMagnitude;
    private float _slide;
    private ISlideController _slideController;
    private float _pointMultiplier;
    private IDamageReceiver _collisionOtherObjectDamageReceiver;
    private IDamageInfo _info;

    /// <summary>
    /// SlideManager receives this instance so that slides which end on their own can call back into
    /// HandleSlideEndedSelf.
    /// </summary>
    public DamageController(IWeaponAudio weaponAudio, int itemsBlackboardKey)
    {
        _itemsBlackboardKey = itemsBlackboardKey;
        _soundManager = new DamageSoundManager(weaponAudio);
        _slideManager = new SlideManager(this, weaponAudio);
    }

    /// <summary>
    /// Does nothing unless the squared relative speed reaches model.ThresholdSpeedForDamage, so a
    /// threshold of 4 corresponds to a speed of 2. Above it, the hit may start a cleave, and is
    /// then scored and dispatched by layer.
    /// </summary>
    public void HandleCollision(ref CollisionInfo collisionInfo, ref IWeaponModel model, int[] owner, Rigidbody collisionRigidbody, IWeaponController originWeapon)
    {
        _myCollision = collisionInfo.Collision;

        if (_myCollision.relativeVelocity.sqrMagnitude >= model.ThresholdSpeedForDamage)
        {
            _velocity = _myCollision.relativeVelocity;
            _directionVector = _velocity.normalized;
            _normalVector = _myCollision.contacts[0].normal;
            // Directness is the cosine between the travel direction and the contact normal,
            // clamped to 0..1. It is 1 for a head-on hit and 0 for a grazing or receding one, and
            // it splits the energy between damage and slice.
            _directness = Mathf.Clamp01(Vector3.Dot(_directionVector, _normalVector));

            _collidedGo = _myCollision.gameObject;
            if (_collidedGo != null)
            {
                // NotSameOwnerOrNotWeapon reads this later and the cleave receives it, so it must
                // be set before the owner check below.
                _collisionOtherObjectDamageReceiver = _myCollision.gameObject.GetComponent<DamageReceiver>();
            }

            if (_thisItemCleavingAllowed && collisionInfo != null && (collisionInfo.Type == CollisionType.Edge || collisionInfo.Type == CollisionType.Point) &&
                NotSameOwnerOrNotWeapon(originWeapon))
            {
                // Unity names instanced materials with a " (Instance)" suffix; stripping it gives
                // the base name that MaterialTools maps to a type and density.
                _otherMaterialHardness = Locator.MaterialTools.GetDensity(Locator.MaterialTools.GetType(_myCollision.collider.material.name.Replace(" (Instance)", string.Empty)));
                // Only materials with a density below 1 can be cleaved.
                if (_otherMaterialHardness < 1f)
                {
                    // The blade direction is taken as the opposite of the hitting collider's
                    // forward axis, and the edge direction as its up axis.
                    _bladeVector = -_myCollision.contacts[0].thisCollider.transform.forward;
                    _edgeVector = _myCollision.contacts[0].thisCollider.transform.up;
                    _alignment = Mathf.Clamp01(Vector3.Dot(_directionVector, _bladeVector));
                    _edgeAngle = Mathf.Clamp01(Vector3.Dot(_normalVector, _bladeVector));
                    _edgeAlignment = Mathf.Clamp01(Mathf.Abs(Vector3.Dot(_directionVector, _edgeVector)));

                    // Cut grows with speed along the blade into the surface on direct hits, while
                    // slice grows with speed along the edge on glancing hits, so each kind of hit
                    // feeds a different term.
                    _cutMagnitude = _velocity.magnitude * collisionRigidbody.mass * _alignment * _edgeAngle * _directness;
                    _sliceMagnitude = _velocity.magnitude * collisionRigidbody.mass * _edgeAlignment * _edgeAngle * (1f - _directness);

                    _pointMultiplier = 1f;

                    if (collisionInfo.Type == CollisionType.Point)
                    {
                        // A point contact needs only 0.3 of the threshold. With density 0.5 the
                        // bar is 3 × 0.3 × 0.5 = 0.45, against 1.5 for an edge.
                        _pointMultiplier = 0.3f;
                    }

                    if ((_cutMagnitude + _sliceMagnitude) > CleaveThreshold * _pointMultiplier * _otherMaterialHardness)
                    {
                        _cleaveReceiver = _myCollision.gameObject.GetComponent<CleaveReceiver>();
                        if (_cleaveReceiver)
                        {
                            if (originWeapon!=null)
                            {
                                originWeapon.RevertVelocity();
                            }
                            
                            // The item is marked as cleaving here, and the mark is cleared only in
                            // HandleCleaveEnd.
                            Blackboard.ItemCleave(_itemsBlackboardKey, true);
                            
                            _cleave.Cleave(_myCollision.contacts[0].point, collisionInfo.Collider, _myCollision.rigidbody,
                                _myCollision.contacts[0].otherCollider,
                                _cleaveReceiver.Volume, _otherMaterialHardness, owner, _collisionOtherObjectDamageReceiver, model);

                            // HandleCleaveEnd disposes these, so each cleave gets its own pair of
                            // subscriptions.
                            _cleaveSub = _cleave.WhenCleaveUpdate.Subscribe(HandleCleaving);
                            _cleaveEndSub = _cleave.WhenCleaveEnd.Subscribe(HandleCleaveEnd);
                        }
                    }
                }
            }

            // Damage, slice and impact use squared speed. Speed 4, mass 2, multiplier 1 and
            // directness 0.5 give damage 16 × 2 × 1 × 0.5 = 16, while slice takes the remaining 1
            // − directness share.
            _damage = _velocity.sqrMagnitude * collisionRigidbody.mass * model.DamageMultiplier * _directness;
            _slice = _velocity.sqrMagnitude * collisionRigidbody.mass * model.SliceMultiplier * (1f - _directness);
            _impact = _velocity.sqrMagnitude * collisionRigidbody.mass * model.ImpactMultiplier * _directness;

            // Without an origin weapon, the info carries zero fuel and temperature.
            _fuel = 0f;
            _temp = 0f;

            if (originWeapon != null)
            {
                _fuel = originWeapon.MaterialState.Fuel;
                _temp = originWeapon.MaterialState.Temperature;
            }

            _info = new DamageInfo(owner, _damage, _slice, _impact, _myCollision, collisionRigidbody, originWeapon, _temp, _fuel);
            // Volume is the fourth root of damage as a fraction of MaxDamage, clamped to 0..1. A
            // hit at one sixteenth of MaxDamage plays at 0.5, and only a hit below about 0.0000008
            // of MaxDamage falls under SoundMinThreshold.
            _volume = Mathf.Pow(Mathf.Clamp01(_damage / Locator.Settings.MaxDamage), 0.25f);

            // The layer branches below are independent ifs, not else-ifs; weapon hits are
            // dispatched only when the owner check allows it.
            if (_collidedGo.layer == GameConfig.WeaponLayer && NotSameOwnerOrNotWeapon(originWeapon))
            {
                _whenImpactHappened.OnNext(_info);

                // Damage above 50 slows time by 0.4; the 0.1 branch is reached only when damage is
                // at most 50 yet above MaxDamage.
                if (_damage > 50f)
                {
                    Locator.Time.SlowmoWeaponHit(0.4f);
                }
                else if (_damage > Locator.Settings.MaxDamage)
                {
                    Locator.Time.SlowmoWeaponHit(0.1f);
                }

                if (_volume > SoundMinThreshold)
                {
                    // The hit sound is looked up by object sound and material; for example,
                    // ObjectSound "Sword" on material "Wood (Instance)" gives
                    // "Sword/Hit/Sword_Hit_Wood".
                    _soundManager.PlaySound(model.ObjectSound + "/Hit/" + model.ObjectSound + "_Hit_" + _myCollision.collider.material.name.Replace(" (Instance)", string.Empty), _volume, _myCollision.contacts[0].point, collisionRigidbody.gameObject);
                }

                PassDamage(_collisionOtherObjectDamageReceiver, _info);
            }

            // Characters, enemies and character locations take damage without an owner check, and
            // here slow motion needs more than twice MaxDamage.
            if (_collidedGo.layer == GameConfig.CharacterLayer || 
                _collidedGo.layer == GameConfig.EnemyLayer ||
                _collidedGo.layer == GameConfig.CharacterLocationsLayer)
            {
                _whenImpactHappened.OnNext(_info);

                if (_damage > Locator.Settings.MaxDamage * 2f)
                {
                    Locator.Time.SlowmoWeaponHit(0.4f);
                }

                if (_volume > SoundMinThreshold)
                {
                    // Body hits use one sound per object, ObjectSound plus "_Hit_Man", without the
                    // material.
                    _soundManager.PlaySound(model.ObjectSound + "_Hit_Man", _volume, _myCollision.contacts[0].point, collisionRigidbody.gameObject);
                }

                PassDamage(_collisionOtherObjectDamageReceiver, _info);
            }

            if (_collidedGo.layer == GameConfig.BreakableLayer)
            {
                _whenImpactHappened.OnNext(_info);

                // Breakables receive damage before their sound plays, and unlike weapons they need
                // no owner check.
                PassDamage(_collidedGo.GetComponent<DamageReceiver>(), _info);

                if (_volume > SoundMinThreshold)
                {
                    _soundManager.PlaySound(model.ObjectSound + "/Hit/" + model.ObjectSound + "_Hit_" + _myCollision.collider.material.name.Replace(" (Instance)", string.Empty), _volume, _myCollision.contacts[0].point, collisionRigidbody.gameObject);
                }
            }

            // Shifting 1 by the layer index gives that layer's bit, so the test is true when the
            // layer is in the environment mask. Environment hits only raise the event and play a
            // sound; they pass no damage.
            if ((1 << _collidedGo.layer & GameConfig.EnvironmentLayerMask) > 0)
            {
                _whenImpactHappened.OnNext(_info);

                if (_volume > SoundMinThreshold)
                {
                    _soundManager.PlaySound(model.ObjectSound + "/Hit/" + model.ObjectSound + "_Hit_" + _myCollision.collider.material.name.Replace(" (Instance)", string.Empty), _volume, _myCollision.contacts[0].point, collisionRigidbody.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the hit object is not on the weapon layer, or when it is a weapon the
    /// hitting item may damage. It relies on _collidedGo and _collisionOtherObjectDamageReceiver
    /// having been set by the calling handler. A weapon with no receiver, or whose MyItemRef is
    /// null, yields false.
    /// </summary>
    private bool NotSameOwnerOrNotWeapon(IUsableItemController originWeapon)
    {
        if (_collidedGo.layer != GameConfig.WeaponLayer)
        {
            return true;
        }

        if (_collidedGo != null && _collisionOtherObjectDamageReceiver != null)
        {
            if (_collisionOtherObjectDamageReceiver.MyItemRef != null)
            {
                if (_collisionOtherObjectDamageReceiver.MyItemRef.Owners.Count == 0) // Some items will have no owner (ie. platforms) so they should be taking damage from weapons that do have owners
                {
                    if (_collisionOtherObjectDamageReceiver.MyItemRef.Mode == ItemMode.PickingUp) // But if the Item never had an owner and the player activated to pickup mode
                        // Then they should be able to damage it.
                    {
                        return false;
                    }
                    return true;
                }
                if (_collisionOtherObjectDamageReceiver.MyItemRef.Owners.Count ==
                    1) // And if the one item that the weapon hit has an owner, make sure it's not this players weapon that hit them)
                {
                    // originWeapon may be null here, since HandleCollisionStay only logs when it is
                    // null before calling this.
                    if (originWeapon != null && originWeapon.Owners.Count == 1)
                    {
                        // When both sides have exactly one owner, damage is allowed only if the
                        // owner ids differ; a null originWeapon, or one with several owners, is
                        // allowed.
                        if (_collisionOtherObjectDamageReceiver.MyItemRef.Owners[0].Id !=
                            originWeapon.Owners[0].Id)
                        {
                            return true;
                        }
                        return false;
                    }
                    return true;
                }
                // A target with two or more owners is always damageable.
                return true;
            }
            Debug.LogError(Time.time + " DamageController.NotSameOwnerOrNotWeapon: Weapon that was hit's MyItemRef is null. _collisionOtherObjectDamageReceiver.GameObject.name = " + _collisionOtherObjectDamageReceiver.MyGameObjectName);
            return false;
        }
        return false;
    }

    /// <summary>
    /// Samples every SlideSpacing-th call: the first call only raises _counter to 1 and returns,
    /// and the second one processes and resets it to 0.
    /// </summary>
    public void HandleCollisionStay(CollisionInfo collisionInfo, IWeaponModel model, int[] owner, Rigidbody rigidbody, IWeaponController originWeapon = null)
    {
        _myCollision = collisionInfo.Collision;
        _counter++;

        if (_counter < SlideSpacing)
        {
            return;
        }
        
        if (_myCollision.relativeVelocity.sqrMagnitude >= model.ThresholdSpeedForDamage)
        {
            _collidedGo = _myCollision.gameObject;
            if (_collidedGo != null)
            {
                _collisionOtherObjectDamageReceiver = _myCollision.gameObject.GetComponent<DamageReceiver>();
            }

            // Unlike in HandleCollision, directness is not clamped here, so it lies in −1..1 and
            // the (1 − directness) factor lies in 0..2.
            _directness = Vector3.Dot(_myCollision.relativeVelocity.normalized, _myCollision.contacts[0].normal);
            _slide = _myCollision.relativeVelocity.sqrMagnitude * rigidbody.mass * (1f - _directness);

            if (EnableSlideSpacing)
            {
                // Doubling the sampled value lets sampling on every second call add up to roughly
                // what sampling on every call would.
                _slide *= SlideSpacing;
            }

            if (_collidedGo.layer == GameConfig.CharacterLayer || _collidedGo.layer == GameConfig.EnemyLayer)
            {
                // For characters and enemies, the slide is further scaled by SliceMultiplier and
                // by how closely the motion follows the weapon's forward axis. A non-positive
                // SliceMultiplier cancels it, and without an origin weapon it stays unscaled.
                if (model.SliceMultiplier > 0)
                {
                    if (originWeapon != null)
                    {
                        _slide *= model.SliceMultiplier * Mathf.Abs(Vector3.Dot(_myCollision.relativeVelocity.normalized, originWeapon.MyTransform.forward));
                    }
                }
                else
                {
                    _slide = 0f;
                }
            }

            // Slide-only info, with damage and impact set to zero.
            _info = new DamageInfo(owner, 0f, _slide, 0f, _myCollision, rigidbody, originWeapon);

            if (_collidedGo.layer == GameConfig.CharacterLayer || _collidedGo.layer == GameConfig.EnemyLayer)
            {
                if (_damage > Locator.Settings.MaxDamage * 2f)
                {
                    Locator.Time.SlowmoWeaponHit(0.4f);
                }

                // The character's receiver gets the slide controller that SlideManager returns,
                // whether it is new or updated.
                PassSliding(_collidedGo.GetComponent<DamageReceiver>(), _slideManager.HandleSlide(_info, model.ObjectSound, _myCollision.collider.material.name));
            }

            if ((1 << _collidedGo.layer & GameConfig.EnvironmentLayerMask) > 0)
            {
                _whenSlideHappened.OnNext(_info);

                // Environment and weapon slides also update SlideManager, but they announce
                // themselves only through WhenSlideHappened and reach no receiver.
                _slideManager.HandleSlide(_info, model.ObjectSound, _myCollision.collider.material.name);
            }

            if (_collidedGo.layer == GameConfig.WeaponLayer)
            {
                if (originWeapon == null)
                {
                    Debug.Log("Collision stay and origin weapon null " + rigidbody.name);
                }
                if (NotSameOwnerOrNotWeapon(originWeapon))
                {
                    _whenSlideHappened.OnNext(_info);

                    _slideManager.HandleSlide(_info, model.ObjectSound, _myCollision.collider.material.name);
                }
            }
        }

        // The counter is reset even when the speed was below the threshold, so a slow call still
        // uses up its turn.
        _counter = 0;
    }

    /// <summary>
    /// Ends the origin weapon's slide for character, enemy, environment and weapon layers, then
    /// checks whether any slide remains. Only characters and enemies are told through their
    /// receiver, and only if a slide existed.
    /// </summary>
    public void HandleCollisionExit(CollisionInfo collisionInfo, IWeaponModel model, int[] owner, Rigidbody rigidbody, IWeaponController originWeapon)
    {
        _myCollision = collisionInfo.Collision;

        _collidedGo = _myCollision.gameObject;
        if (_collidedGo != null)
        {
            _collisionOtherObjectDamageReceiver = _myCollision.gameObject.GetComponent<DamageReceiver>();
        }

        _directness = 0f;

        // An exit may report no contacts; then directness stays 0 and the whole squared-speed term
        // counts as slide.
        if (_myCollision.contacts.Length > 0)
        {
            _directness = Vector3.Dot(_myCollision.relativeVelocity.normalized, _myCollision.contacts[0].normal);
        }

        // Based only on the contact's relative velocity, mass and directness.
        _slide = _myCollision.relativeVelocity.sqrMagnitude * rigidbody.mass * (1f - _directness);
        _info = new DamageInfo(owner, 0f, _slide, 0f, _myCollision, rigidbody, originWeapon);

        if (_collidedGo.layer == GameConfig.CharacterLayer || _collidedGo.layer == GameConfig.EnemyLayer)
        {
            _slideController = _slideManager.HandleSlideEnd(_info);
            CheckAllSlidingEnded();

            if (_slideController != null)
            {
                PassSlideEnd(_collidedGo.GetComponent<DamageReceiver>(), _slideController);
            }
        }

        if ((1 << _collidedGo.layer & GameConfig.EnvironmentLayerMask) > 0)
        {
            _slideManager.HandleSlideEnd(_info);
            CheckAllSlidingEnded();
        }

        if (_collidedGo.layer == GameConfig.WeaponLayer)
        {
            _slideManager.HandleSlideEnd(_info);
            CheckAllSlidingEnded();
        }
    }

    /// <summary>
    /// Uses whatever _info the last handler stored; while slides remain, it logs how many are left.
    /// </summary>
    private void CheckAllSlidingEnded()
    {
        if (_slideManager.SlideCount == 0)
        {
            _whenAllSlidingEnded.OnNext(_info);
        }
        else
        {
            Debug.Log(_slideManager.SlideCount);
        }
    }

    /// <summary>
    /// Called on each WhenCleaveUpdate of the active cleave. Characters and enemies get the update
    /// through the cleave's own DamageReceiver, and environment and weapon layers through
    /// WhenCleaveHappened.
    /// </summary>
    private void HandleCleaving(CleaveController cleave)
    {
        if (cleave.ConnectedGo.layer == GameConfig.CharacterLayer || cleave.ConnectedGo.layer == GameConfig.EnemyLayer)
        {
            PassCleaving(cleave);
        }

        if ((1 << cleave.ConnectedGo.layer & GameConfig.EnvironmentLayerMask) > 0)
        {
            _whenCleaveHappened.OnNext(cleave);
        }

        if (cleave.ConnectedGo.layer == GameConfig.WeaponLayer)
        {
            _whenCleaveHappened.OnNext(cleave);
        }
    }

    /// <summary>
    /// Clears the blackboard cleave flag first, then routes the end the same way HandleCleaving
    /// routes updates. The layer checks run only while ConnectedGo still exists, but the flag reset
    /// and the disposal happen regardless.
    /// </summary>
    private void HandleCleaveEnd(CleaveController cleave)
    {
        Blackboard.ItemCleave(_itemsBlackboardKey, false);

        if (cleave.ConnectedGo)
        {
            if (cleave.ConnectedGo.layer == GameConfig.CharacterLayer || cleave.ConnectedGo.layer == GameConfig.EnemyLayer)
            {
                PassCleaving(cleave);
            }

            if ((1 << cleave.ConnectedGo.layer & GameConfig.EnvironmentLayerMask) > 0)
            {
                _whenCleaveEndHappened.OnNext(cleave);
            }

            if (cleave.ConnectedGo.layer == GameConfig.WeaponLayer)
            {
                _whenCleaveEndHappened.OnNext(cleave);
            }
        }

        // Disposing both subscriptions stops this cleave's events from reaching these handlers
        // after it has ended.
        _cleaveSub.Dispose();
        _cleaveEndSub.Dispose();
    }

    /// <summary>
    /// A target without a DamageReceiver gets nothing, and the three Pass helpers share this null
    /// rule.
    /// </summary>
    private void PassDamage(IDamageReceiver damageReciever, IDamageInfo info)
    {
        if (damageReciever != null)
        {
            damageReciever.ReceiveDamage(info);
        }
    }

    private void PassSliding(IDamageReceiver damageReciever, ISlideController slideController)
    {
        if (damageReciever != null)
        {
            damageReciever.ReceiveSliding(slideController);
        }
    }

    private void PassSlideEnd(IDamageReceiver damageReciever, ISlideController slideController)
    {
        if (damageReciever != null)
        {
            damageReciever.ReceiveSlideEnd(slideController);
        }
    }

    /// <summary>
    /// Uses the receiver stored on the cleave, not the one found for the current collision.
    /// </summary>
    private void PassCleaving(CleaveController cleave)
    {
        if (cleave.DamageReceiver != null)
        {
            cleave.DamageReceiver.ReceiveCleave(cleave);
        }
    }

    /// <summary>
    /// Cleaving needs a non-null controller here when b is true, because HandleCollision calls
    /// _cleave.Cleave without checking it.
    /// </summary>
    public void SetCanCleave(bool b, CleaveController cleave)
    {
        _thisItemCleavingAllowed = b;
        _cleave = cleave;
    }

    /// <summary>
    /// SlideManager calls this back after a slide ended by itself and was removed from its list.
    /// </summary>
    public void HandleSlideEndedSelf()
    {
        CheckAllSlidingEnded();
    }
}
