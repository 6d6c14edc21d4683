/*
 * Shows a drip puddle with a color, position and rotation, and can remove every active puddle.
 */
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    public interface IBloodDripPuddleFactory {
        void ShowDripPuddle(Color color, Vector3 position, Quaternion rotation);
        void RemoveAllActive();
    }

}
