/*
 * Hands out pooled blood drip emitters, one per bleeding character. The constructor makes a
 * "Drips_Active" container under the given parent and a pool whose items are BloodDrips built from
 * the drip prefab in ResourceDumpMB. Get takes an item from the pool, moves it under the active
 * container, binds it to the character's object and rigidbody, and only then switches it on.
 * RemoveAllActive asks every item the pool lists as active to remove itself.
 */
using Assets.Components.System.Pool;
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    internal class BloodDripFactory : IBloodDripFactory {
        #region Fields

        private readonly PoolableGameObjectsPool<IPoolableObject> _pool;
        private readonly Transform _containerActive;
        /// <summary>
        /// Scratch reference, overwritten by each Get and each pass of RemoveAllActive.
        /// </summary>
        private IBloodDrips _tempDrips;

        #endregion

        #region Constructors and Destructors

        public BloodDripFactory(Transform containerParent) {
            _containerActive = new GameObject("Drips_Active").transform;
            _containerActive.parent = containerParent;

            _pool = new PoolableGameObjectsPool<IPoolableObject>(
                "Drips_Pool",
                "BloodDrips",
                x => new BloodDrips(x, ResourceDumpMB.Instance.BloodDripsPrefab),
                containerParent);
        }

        #endregion

        #region Public Methods

        public IBloodDrips Get(GameObject characterGameObject, Rigidbody characterRigidbody) {
            _tempDrips = (IBloodDrips)_pool.GetObj();
            _tempDrips.SetParent(_containerActive);
            // Setup runs before SetActive(true), so the character is bound before the emitter
            // becomes active.
            _tempDrips.Setup(characterGameObject, characterRigidbody);
            _tempDrips.SetActive(true);
            return _tempDrips;
        }

        public void RemoveAllActive() {
            // Walks the list backwards so indices stay valid if RemoveImmediately shrinks
            // ActiveObjects during the loop.
            for (int i = _pool.ActiveObjects.Count - 1; i >= 0; --i) {
                _tempDrips = (IBloodDrips)_pool.ActiveObjects[i];
                _tempDrips.RemoveImmediately();
            }
        }

        #endregion
    }
}
