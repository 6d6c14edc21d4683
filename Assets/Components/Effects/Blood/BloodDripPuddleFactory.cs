/*
 * Shows blood drip puddles taken from a soft-limited pool. The constructor wraps a
 * PoolableGameObjectsPool of BloodDripPuddle objects, each made from the given prefab, inside a
 * SoftLimitObjectsPool with three limits and an active container. ShowDripPuddle takes a puddle,
 * switches it on, then places it and starts its fade. RemoveAllActive passes straight through to
 * the soft pool.
 */
using Assets.Components.System.Pool;
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    public class BloodDripPuddleFactory : IBloodDripPuddleFactory {
        #region Fields

        private readonly ISoftLimitObjectsPool _softLimitPool;
        /// <summary>
        /// Scratch reference, overwritten on each ShowDripPuddle.
        /// </summary>
        private IBloodDripPuddle _tempPuddle;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The three limits go to the soft pool unchanged. BloodFactory passes 48, 56 and 64.
        /// </summary>
        public BloodDripPuddleFactory(int limitSoft, int limitMedium, int limitHard,
                                      string containerNamePool, string containerNameActive, string itemName,
                                      Transform containerParent, GameObject prefab) {
            _softLimitPool = new SoftLimitObjectsPool(containerNameActive,
                                                     new PoolableGameObjectsPool<ISoftPoolableObject>(containerNamePool,
                                                                                                      itemName,
                                                                                                      x =>
                                                                                                      new
                                                                                                      BloodDripPuddle(x,
                                                                                                                      prefab),
                                                                                                      containerParent),
                                                     limitSoft, limitMedium, limitHard, containerParent);
        }

        #endregion

        #region Implementation of IBloodDripPuddleFactory

        public void ShowDripPuddle(Color color, Vector3 position, Quaternion rotation) {
            _tempPuddle = (IBloodDripPuddle)_softLimitPool.Get();
            // The puddle is switched on before ShowDripPuddle positions it and starts its fade
            // coroutine.
            _tempPuddle.SetActive(true);
            _tempPuddle.ShowDripPuddle(color, position, rotation);
        }

        #endregion

        #region Public Methods

        public void RemoveAllActive() {
            _softLimitPool.RemoveAllActive();
        }

        #endregion
    }
}
