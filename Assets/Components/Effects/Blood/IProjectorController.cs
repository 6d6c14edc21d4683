/*
 * A pooled, soft-poolable projector shown with a color, position and rotation; IProjectorFactory
 * hands these out.
 */
using UnityEngine;
using Assets.Components.System.Pool;

namespace Assets.Components.Effects.Blood {
    public interface IProjectorController : IPoolableObject, ISoftPoolableObject {
        void Show(Color color, Vector3 position, Quaternion rotation);
    }
}
