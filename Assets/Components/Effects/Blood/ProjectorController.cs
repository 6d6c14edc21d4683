/*
 * Adapts a ProjectorView decal to the pool interfaces so it can live in a soft-limited pool. Show
 * switches the view on and starts its animation. When the view's animation completes, that is
 * forwarded as a delete request. Hurry and end-quickly calls go straight to the view.
 * RemoveImmediately stops the animation and requests deletion at once.
 */
using System;
using Assets.Components.System.Pool;
using UniRx;
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    internal class ProjectorController : IProjectorController, ISoftPoolableObject {
        #region Fields

        private readonly ISubject<IPoolableObject> _whenRequestsDelete = new Subject<IPoolableObject>();
        private readonly ProjectorView _splatterProjector;

        #endregion

        #region Constructors and Destructors

        public ProjectorController(string name, ProjectorView prefab) {
            _splatterProjector =
                (ProjectorView)UnityEngine.Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            // Subscribed once at construction, so every completed animation of this instance asks
            // its pool to reclaim it.
            _splatterProjector.WhenAnimationComplete.Subscribe(x => _whenRequestsDelete.OnNext(this));
            _splatterProjector.gameObject.name = name;
        }

        #endregion

        #region Implementation of IPoolableObject

        public IObservable<IPoolableObject> WhenRequestsDelete {
            get { return _whenRequestsDelete; }
        }

        public void SetParent(Transform value) {
            _splatterProjector.transform.parent = value;
        }

        public void SetActive(bool value) {
            _splatterProjector.gameObject.SetActive(value);
        }

        #endregion

        #region Implementation of IProjectorObject

        public void Show(Color color, Vector3 position, Quaternion rotation) {
            // Show switches itself on, so ProjectorFactory never calls SetActive.
            SetActive(true);
            _splatterProjector.StartAnimation(color, position, rotation);
        }

        public void HurryAnimation() {
            _splatterProjector.HurryAnimation();
        }

        public void EndAnimationQuickly() {
            _splatterProjector.EndAnimationQuickly();
        }

        public void RemoveImmediately() {
            // The animation is stopped before the delete request is sent.
            _splatterProjector.StopAnimation();
            _whenRequestsDelete.OnNext(this);
        }

        #endregion
    }
}
