/*
 * Gets a projector for a color, position and rotation, and can remove every active one.
 */
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    public interface IProjectorFactory {
        IProjectorController Get(Color color, Vector3 position, Quaternion rotation);
        void RemoveAllActive();
    }
}
