/*
 * A pooled splash effect shown in a color at a position with a speed and an amount, or removed
 * immediately.
 */
using UnityEngine;
using Assets.Components.System.Pool;

namespace Assets.Components.Effects.Blood {
    internal interface IBloodSplash : IPoolableObject {
        void ShowSplash(Color color, Vector3 position, float speed, int amount);
        void RemoveImmediately();
    }
 
}
