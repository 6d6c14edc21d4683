/*
 * Factory contract that gets an IBloodDrips for a character's GameObject and Rigidbody, and
 * removes every active one.
 */
using UnityEngine;

namespace Assets.Components.Effects.Blood {
    internal interface IBloodDripFactory {
        IBloodDrips Get(GameObject characterGameObject, Rigidbody characterRigidbody);
        void RemoveAllActive();
    }

}
