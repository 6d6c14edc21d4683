/*
 * A pooled floor puddle left by a blood drip. It appears with a random size and shrinks to
 * nothing, by default over two seconds, then asks its pool to take it back through
 * WhenRequestsDelete. ShowDripPuddle resets the speed state and starts the FadeOut coroutine
 * inside a Task. HurryAnimation and EndAnimationQuickly change _timerMultiplier and _endQuick,
 * which FadeOut reads on every frame. RemoveImmediately, called from outside or at the end of
 * FadeOut, stops the task and sends the delete request.
 */
using System;
using System.Collections;
using Assets.Components.System.Pool;
using UniRx;
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    public class BloodDripPuddle : IBloodDripPuddle, ISoftPoolableObject {
        #region Constants

        private const float FadeOutTime = 2f;
        private const float MinScale = .5f;
        private const float MaxScale = 1f;

        #endregion

        #region Fields

        private readonly ISubject<IPoolableObject> _whenRequestsDelete = new Subject<IPoolableObject>();
        private readonly GameObject _gameObject;
        private readonly Transform _transform;
        private readonly Renderer _renderer;
        private Vector3 _scale;
        private bool _endQuick;
        private Task _puddleTask;
        /// <summary>
        /// Speed factor for the fade clock: 1 is real time, and each HurryAnimation adds 1.
        /// </summary>
        private float _timerMultiplier = 1f;

        #endregion

        #region Constructors and Destructors

        public BloodDripPuddle(string name, GameObject prefab) {
            _gameObject = (GameObject)UnityEngine.Object.Instantiate(prefab);
            _gameObject.name = name;
            _transform = _gameObject.transform;
            _renderer = _gameObject.GetComponent<Renderer>();
        }

        #endregion

        #region Implementation of IPoolableObject

        public IObservable<IPoolableObject> WhenRequestsDelete {
            get { return _whenRequestsDelete; }
        }

        #endregion

        #region Implementation of IBloodDripPuddle

        public void ShowDripPuddle(Color color, Vector3 position, Quaternion rotation) {
            _transform.position = position;
            _transform.rotation = rotation;
            // The object is reused from the pool, so speed and quick-end state from its last
            // showing must be reset here.
            _timerMultiplier = 1f;
            _endQuick = false;

            _renderer.material.SetColor("_TintColor", color);
            // Uniform random size from 0.5 to 1. For example 0.8 gives (0.8, 0.8, 0.8). The size
            // is applied on FadeOut's first frame, where the timer is 0.
            _scale = Vector3.one*UnityEngine.Random.Range(MinScale, MaxScale);
            _puddleTask = new Task(FadeOut());
        }

        public void HurryAnimation() {
            // After three calls the multiplier is 4, so a two-second fade takes about half a
            // second.
            _timerMultiplier++;
        }

        public void EndAnimationQuickly() {
            // FadeOut then calls HurryAnimation on every frame, so the speed keeps rising by 1 per
            // frame until the fade ends.
            _endQuick = true;
        }

        public void RemoveImmediately() {
            if (_puddleTask != null) {
                _puddleTask.Stop();
                _puddleTask = null;
            }
            // Subscribers, such as the owning pool, take this as the signal to reclaim the puddle.
            _whenRequestsDelete.OnNext(this);
        }

        #endregion

        #region Implementation of IPoolableObject

        public void SetParent(Transform value) {
            _transform.parent = value;
        }

        public void SetActive(bool value) {
            _gameObject.SetActive(value);
        }

        #endregion

        #region Private Methods

        private IEnumerator FadeOut() {
            float timer = 0f;
            // The timer advances by scaled frame time. At 60 fps and multiplier 1 that is about
            // 0.0167 per frame, or roughly 120 frames to pass 2 seconds.
            while (timer <= FadeOutTime) {
                if (_endQuick) {
                    HurryAnimation();
                }
                _transform.localScale = Vector3.Lerp(_scale, Vector3.zero,
                                                     timer/FadeOutTime);
                timer += Time.deltaTime*_timerMultiplier;
                yield return null;
            }
            // A finished fade returns the puddle through the same path as an outside removal.
            RemoveImmediately();
        }

        #endregion
    }
}
