/*
 * Keeps a pool of blood splashes, each built from the shared splash prefab, under the given parent
 * transform. ShowSplash takes one from the pool, moves it under its own "Splashes_Active"
 * container and emits it. RemoveAllActive sends every active splash back.
 */
using Assets.Components.System.Pool;
using UnityEngine;

namespace Assets.Components.Effects.Blood {
	public class BloodSplashFactory : IBloodSplashFactory {
		#region Fields

		private readonly Transform _containerActive;
		private readonly PoolableGameObjectsPool<IPoolableObject> _pool;
		private IBloodSplash _tempSplash;

		#endregion

		#region Constructors and Destructors

		public BloodSplashFactory(Transform containerParent) {
			_containerActive = new GameObject("Splashes_Active").transform;
			_containerActive.parent = containerParent;

			_pool = new PoolableGameObjectsPool<IPoolableObject>("Splashes_Pool", "BloodSplash",
			                                                     (x) =>
			                                                     new BloodSplash(x, ResourceDumpMB.Instance.BloodSplashPrefab),
			                                                     containerParent);
		}

		#endregion

		#region Implementation of IBloodSplashFactory

		/// <summary>
		/// Taken from the pool and moved under Splashes_Active before emitting.
		/// </summary>
		public void ShowSplash(Color color, Vector3 position, float speed, int amount) {
			// The pool is typed to IPoolableObject, but its factory delegate only builds
			// BloodSplash, so this cast holds.
			_tempSplash = (IBloodSplash)_pool.GetObj();
			_tempSplash.SetParent(_containerActive);
			_tempSplash.ShowSplash(color, position, speed, amount);
		}

		/// <summary>
		/// Each removal requests deletion from the pool.
		/// </summary>
		public void RemoveAllActive() {
			// Walking from the end keeps the remaining indices valid if a removal drops the splash
			// from ActiveObjects.
			for (int i = _pool.ActiveObjects.Count - 1; i >= 0; --i) {
				_tempSplash = (IBloodSplash)_pool.ActiveObjects[i];
				_tempSplash.RemoveImmediately();
			}
		}

		#endregion
	}
}
