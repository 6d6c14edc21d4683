/*
 * A pooled burst of blood particles. ShowSplash moves it, tints it, emits the requested number of
 * particles at the given speed and schedules its own removal two seconds later. RemoveImmediately
 * cancels that timer, stops the particle system and sends WhenRequestsDelete so the pool can
 * reclaim the splash. _task holds the single pending removal.
 */
using System;
using System.Collections;
using Assets.Components.System.Pool;
using UniRx;
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    internal class BloodSplash : IBloodSplash {
        #region Fields

        private readonly ISubject<IPoolableObject> _whenRequestsDelete = new Subject<IPoolableObject>();
        private readonly ParticleSystem _particles;
        private readonly GameObject _gameObject;
        private readonly Transform _transform;
        private readonly Renderer _renderer;
        private Task _task;

        #endregion

        #region Constructors and Destructors

        public BloodSplash(string name, GameObject prefab) {
            // Created at the origin; ShowSplash sets the real position.
            _gameObject = (GameObject)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            _gameObject.name = name;
            _transform = _gameObject.transform;
            _particles = _gameObject.GetComponent<ParticleSystem>();
            _renderer = _particles.GetComponent<Renderer>();
        }

        #endregion

        #region Implementation of IPoolableObject

        public IObservable<IPoolableObject> WhenRequestsDelete {
            get { return _whenRequestsDelete; }
        }

        public void SetParent(Transform value) {
            _transform.parent = value;
        }

        public void SetActive(bool value) {
            _gameObject.SetActive(value);
        }

        #endregion

        #region IBloodSplash

        public void ShowSplash(Color color, Vector3 position, float speed, int amount) {
            _transform.position = position;
            _renderer.material.SetColor("_TintColor", color);
            _particles.startSpeed = speed;
            _particles.Emit(amount);
            // Cancels a removal left over from an earlier show, so a reused splash is not cut
            // short.
            ResetRemoveTask();
            _task = new Task(RemoveAfterTimeRoutine(2f));
        }

        private IEnumerator RemoveAfterTimeRoutine(float time) {
            // Runs only if ResetRemoveTask has not cancelled the task first.
            yield return new WaitForSeconds(time);
            RemoveImmediately();
        }

        public void RemoveImmediately() {
            // Clears the timer first, so a removal made before the two seconds pass leaves no
            // pending task.
            ResetRemoveTask();
            _particles.Stop();
            _whenRequestsDelete.OnNext(this);
        }

        private void ResetRemoveTask() {
            if (_task != null) {
                _task.Stop();
                _task = null;
            }
        }

        #endregion
    }
}
