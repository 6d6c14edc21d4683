/*
 * Wraps a pool with three count thresholds that are checked before each Get, pressing older active
 * objects to finish as the active count grows. Every handed-out object is parented under this
 * class's own active container.
 */
using UnityEngine;
using UniRx;

namespace Assets.Components.System.Pool {
    internal class SoftLimitObjectsPool : ISoftLimitObjectsPool {

        public SoftLimitObjectsPool(string activeContainerName,
            PoolableGameObjectsPool<ISoftPoolableObject> pool, int limitSoft, int limitMedium, int limitHard, Transform containerParent) {

            _countLimitSoft = limitSoft;
            _countLimitMedium = limitMedium;
            _countLimitHard = limitHard;

            _pool = pool;

            _containerActive = new GameObject(activeContainerName).transform;
            _containerActive.parent = containerParent;
        }

        private readonly int _countLimitSoft;
        private readonly int _countLimitMedium;
        private readonly int _countLimitHard;
        private readonly Transform _containerActive;
        private readonly PoolableGameObjectsPool<ISoftPoolableObject> _pool;
        private ISoftPoolableObject _tempObject;

        public ISoftPoolableObject Get() {
            // The counts are checked before GetObj runs, so they leave out the object being
            // requested. With limits 5, 8 and 10 and nine objects active, all nine are hurried and
            // the oldest is told to end quickly.
            if (_pool.ActiveObjects.Count >= _countLimitSoft) {
                for (int i = 0; i < _pool.ActiveObjects.Count; i ++) {
                    _tempObject = (ISoftPoolableObject)_pool.ActiveObjects[i];
                    _tempObject.HurryAnimation();
                }

                // Index 0 is the object held longest, because GetObj appends to ActiveObjects.
                if (_pool.ActiveObjects.Count >= _countLimitHard) {
                    _tempObject = (ISoftPoolableObject)_pool.ActiveObjects[0];
                    _tempObject.RemoveImmediately();
                }

                // The count is read again here, so if the hard-limit removal shrank the list, this
                // acts on the next oldest object.
                if (_pool.ActiveObjects.Count >= _countLimitMedium) {
                    _tempObject = (ISoftPoolableObject)_pool.ActiveObjects[0];
                    _tempObject.EndAnimationQuickly();
                }
            }

            // The object is moved from the pool's idle container to the active container.
            ISoftPoolableObject newObj = _pool.GetObj();
            newObj.SetParent(_containerActive);
            return newObj;
        }

        public void RemoveAllActive() {
            // Iterates from the end because removal may shrink ActiveObjects during the loop, so
            // no object is skipped.
            for (int i = _pool.ActiveObjects.Count - 1; i >= 0; i --) {
                ISoftPoolableObject activeObject = (ISoftPoolableObject)_pool.ActiveObjects[i];
                activeObject.RemoveImmediately();
            }
        }
    }
}
