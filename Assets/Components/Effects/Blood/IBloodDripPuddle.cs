/*
 * A pooled, soft-poolable drip puddle that is shown with a color, position and rotation, or
 * removed at once.
 */
using UnityEngine;
using Assets.Components.System.Pool;

namespace Assets.Components.Effects.Blood {
    public interface IBloodDripPuddle : IPoolableObject, ISoftPoolableObject {
        void ShowDripPuddle(Color color, Vector3 position, Quaternion rotation);
        void RemoveImmediately();
    }
 
}
