/*
 * Supplies projected blood decals from a soft-limited pool of ProjectorController objects built
 * from a ProjectorView prefab. The constructor nests the plain pool inside a SoftLimitObjectsPool
 * with three limits. Get takes a controller, shows it with the given color, position and rotation,
 * and returns it so the caller can hurry or end it. RemoveAllActive clears every shown decal
 * through the soft pool.
 */
using Assets.Components.System.Pool;
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    internal class ProjectorFactory : IProjectorFactory {
        #region Fields

        private readonly ISoftLimitObjectsPool _softLimitPool;
        /// <summary>
        /// Scratch reference, overwritten by every Get.
        /// </summary>
        private IProjectorController _tempProjector;

        #endregion

        #region Constructors and Destructors

        public ProjectorFactory(int limitSoft, int limitMedium, int limitHard,
                                string containerNamePool, string containerNameActive, string itemName,
                                Transform containerParent, ProjectorView prefab) {
            _softLimitPool = new SoftLimitObjectsPool(containerNameActive,
                                                      new PoolableGameObjectsPool<ISoftPoolableObject>(
                                                          containerNamePool, itemName,
                                                          (x) =>
                                                          new ProjectorController(x, prefab),
                                                          containerParent),
                                                      limitSoft, limitMedium, limitHard,
                                                      containerParent);
        }

        #endregion

        #region Public Methods

        public IProjectorController Get(Color color, Vector3 position, Quaternion rotation) {
            _tempProjector = (IProjectorController)_softLimitPool.Get();
            // Show also switches the controller on.
            _tempProjector.Show(color, position, rotation);
            return _tempProjector;
        }

        public void RemoveAllActive() {
            _softLimitPool.RemoveAllActive();
        }

        #endregion
    }
}
