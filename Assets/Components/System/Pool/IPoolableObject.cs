using UnityEngine;

namespace Assets.Components.System.Pool {
    /// <summary>
    /// An object a pool hands out; it asks to go back through WhenRequestsDelete, and the pool then
    /// parents it to its container and deactivates it.
    /// </summary>
    public interface IPoolableObject {
        IObservable<IPoolableObject> WhenRequestsDelete { get; }
        void SetParent(Transform value);
        void SetActive(bool value);
    }
}
