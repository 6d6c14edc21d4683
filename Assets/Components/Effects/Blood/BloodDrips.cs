/*
 * A particle emitter that drips blood from a wounded character and leaves a drip puddle wherever a
 * drip lands. Setup binds the character. HandleHealthChange starts a self-repeating BleedLoop once
 * the health fraction is at or below 0.6. Each pass of the loop waits a random delay that gets
 * shorter as health falls, emits 30 particles at the character along its velocity, and schedules
 * the next pass. ParticleCollisionMB reports particle hits, and HandleParticleCollided turns each
 * one into a puddle through Locator.Blood.DripPuddle, tinted with the color from SetColor.
 * SetActive(false) and RemoveImmediately both stop the loop; only RemoveImmediately signals the
 * pool.
 */
using System.Collections;
using Assets.Components.System.Pool;
using UniRx;
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    public class BloodDrips : IBloodDrips {
        #region Constants

        /// <summary>
        /// Health fraction at or below which bleeding starts; it also weights perc in StartBleed.
        /// </summary>
        private const float StartPerc = .6f;
        /// <summary>
        /// Delay range in seconds used at high health; EndMin and EndMax give the range as health
        /// nears zero.
        /// </summary>
        private const float StartMin = 2f;
        private const float StartMax = 4f;
        private const float EndMin = .1f;
        private const float EndMax = .5f;

        #endregion

        #region Fields

        private readonly ISubject<IPoolableObject> _whenRequestsDelete = new Subject<IPoolableObject>();
        private readonly GameObject _gameObject;
        private readonly Transform _transform;
        private readonly ParticleSystem _particle;
        private readonly Renderer _particleRenderer;
        private readonly ParticleCollisionMB _particleCollision;
        private GameObject _characterGameObject;
        private Rigidbody _characterRigidBody;
        private Task _bleedTask;
        /// <summary>
        /// Scratch values for StartBleed, kept as fields and overwritten on every call.
        /// </summary>
        private float _tempRandom;
        private float _tempStart;
        private float _tempEnd;
        private float _tempValue;
        private float _tempTime;
        /// <summary>
        /// Buffer for collision events, grown when too small and never shrunk.
        /// </summary>
        private ParticleCollisionEvent[] _collisionEvents;
        /// <summary>
        /// Untinted color kept for puddles; only the particle material gets the dimmed version.
        /// </summary>
        private Color _color;

        #endregion

        #region Constructors and Destructors

        public BloodDrips(string name, GameObject prefab) {
            _gameObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
            _gameObject.name = name;
            _transform = _gameObject.transform;

            _particleCollision = _gameObject.GetComponent<ParticleCollisionMB>();
            // Subscribed once per instance, so the handler stays attached while the instance goes
            // in and out of the pool.
            _particleCollision.WhenParticleCollided.Subscribe(HandleParticleCollided);
            // Starts empty so the first collision sizes the buffer.
            _collisionEvents = new ParticleCollisionEvent[0];

            _particle = _gameObject.GetComponent<ParticleSystem>();
            _particleRenderer = _particle.GetComponent<Renderer>();
        }

        #endregion

        #region Implementation of IPoolableObject

        public IObservable<IPoolableObject> WhenRequestsDelete {
            get { return _whenRequestsDelete; }
        }

        #endregion

        #region Implementation of IBloodDrips

        public void Setup(GameObject characterGameObject, Rigidbody characterRigidbody) {
            _characterGameObject = characterGameObject;
            _characterRigidBody = characterRigidbody;
        }

        public void HandleHealthChange(float perc) {
            // Above 0.6 nothing changes, and a loop that is already running keeps its old perc.
            if (perc <= StartPerc) {
                StartBleed(perc);
            }
        }

        public void Bleed(Vector3 position, Vector3 direction, float speed, int amount) {
            HandleValueChanges(position, direction, speed, amount);
        }

        #endregion

        #region Private Methods

        private void HandleValueChanges(Vector3 position, Vector3 direction, float speed, int amount) {
            if (_particle != null) {
                _particle.transform.position = position;
                // Turns the emitter so its forward axis points along direction.
                _particle.transform.LookAt(position + direction);
                _particle.startSpeed = speed;
                _particle.Emit(amount);
            }
        }

        #endregion

        #region Implementation of IPoolableObject

        public void SetParent(Transform value) {
            _transform.parent = value;
        }

        public void SetActive(bool value) {
            _gameObject.SetActive(value);
            if (!value) {
                // Deactivating stops the loop, so a pooled, hidden emitter does not keep
                // scheduling bleeds.
                ResetBleedTask();
            }
        }

        #endregion

        #region Public Methods

        public void RemoveImmediately() {
            ResetBleedTask();
            _whenRequestsDelete.OnNext(this);
        }

        public void SetColor(Color color) {
            _color = color;
            // Halves every channel, then sets alpha to 0.5. For example, red (1,0,0,1) becomes
            // (0.5,0,0,0.5).
            var colorDamp = new Vector4(.5f, .5f, .5f, .5f);
            color *= colorDamp;
            color.a = .5f;
            _particleRenderer.material.SetColor("_TintColor", color);
        }

        #endregion

        #region Shared

        private void ResetBleedTask() {
            if (_bleedTask != null) {
                _bleedTask.Stop();
                _bleedTask = null;
            }
        }

        private void StartBleed(float perc) {
            _tempRandom = UnityEngine.Random.Range(0f, 1f);
            // One random value sets both ends. For example, r = 0.5 gives start 3 s and end 0.3 s.
            _tempStart = StartMin + _tempRandom * (StartMax - StartMin);
            _tempEnd = EndMin + _tempRandom * (EndMax - EndMin);
            // Example: perc 0.5 gives 1 - 0.3 = 0.7, so the delay is Lerp(3, 0.3, 0.7) = 1.11 s.
            // At perc 0 the delay equals the end value. Mathf.Lerp clamps t, so values above 1
            // behave as 1.
            _tempValue = 1f - perc * StartPerc;
            _tempTime = Mathf.Lerp(_tempStart, _tempEnd, _tempValue);
            // Stops any earlier loop so that only one bleed schedule runs at a time.
            ResetBleedTask();
            _bleedTask = new Task(BleedLoop(perc, _tempTime));
        }

        #endregion

        #region Routines

        /// <summary>
        /// perc stays fixed for the whole chain; only a new HandleHealthChange changes the health
        /// used.
        /// </summary>
        private IEnumerator BleedLoop(float perc, float time) {
            yield return new WaitForSeconds(time);
            // Unity's null check also treats a destroyed character as null. The chain then ends
            // without scheduling another pass.
            if (_characterGameObject != null) {
                // Drips fly along the character's velocity at twice its speed, 30 particles per
                // pass.
                Bleed(_characterGameObject.transform.position,
                      _characterRigidBody.velocity,
                      _characterRigidBody.velocity.magnitude * 2, 30);
                // Schedules the next pass with a fresh random delay, through the same StartBleed
                // used for the first.
                StartBleed(perc);
            }
        }

        #endregion

        #region EventHandlers

        private void HandleParticleCollided(GameObject other) {
            if (_particle != null) {
                // The buffer is reallocated only when the system reports more events than it
                // holds.
                var numCollisionEvents = _particle.GetSafeCollisionEventSize();
                if (_collisionEvents.Length < numCollisionEvents) {
                    _collisionEvents = new ParticleCollisionEvent[numCollisionEvents];
                }
                _particle.GetCollisionEvents(other, _collisionEvents);
                if (_collisionEvents.Length > 0) {
                    // Only the first event is used. The puddle sits 0.01 units off the surface
                    // along its normal and faces along that normal, with world up as the roll
                    // reference.
                    Vector3 pos = _collisionEvents[0].intersection +
                                  _collisionEvents[0].normal*.01f;
                    Quaternion rot = Quaternion.LookRotation(_collisionEvents[0].normal, Vector3.up);
                    Locator.Blood.DripPuddle.ShowDripPuddle(_color, pos, rot);
                }
            }
        }

        #endregion
    }
}
