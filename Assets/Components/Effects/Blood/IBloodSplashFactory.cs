/*
 * Shows a blood splash by color, position, speed and amount, and clears every active splash.
 */
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    public interface IBloodSplashFactory {
        void ShowSplash(Color color, Vector3 position, float speed, int amount);
        void RemoveAllActive();
    }

}
