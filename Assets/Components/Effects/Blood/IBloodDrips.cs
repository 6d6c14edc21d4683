/*
 * A pooled blood-drip effect bound to a character's GameObject and Rigidbody by Setup, then driven
 * by health-percentage changes, explicit Bleed bursts and a color; RemoveImmediately clears it.
 */
using Assets.Components.System.Pool;
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    public interface IBloodDrips : IPoolableObject {
        void Setup(GameObject characterGameObject, Rigidbody characterRigidbody);
        void HandleHealthChange(float perc);
        void Bleed(Vector3 position, Vector3 direction, float speed, int amount);
        void RemoveImmediately();
        void SetColor(Color color);
    }
}
