/*
 * Set up on a view object, given fuel, and streams damage info.
 */
using System;
using UnityEngine;
using UniRx;

public interface ITemperatureStateManager {
    IObservable<IDamageInfo> WhenDamage { get; }
    void Setup(GameObject viewObject);
    void SetFuel(float potentialFuel);
}
