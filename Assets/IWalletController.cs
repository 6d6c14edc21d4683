/*
 * A character's wallet: a value with an update stream, coin pickup, death handling at a position,
 * and vibration.
 */
using UnityEngine;
using UniRx;

public interface IWalletController {
    int Value { get; }
    IObservable<int> WhenUpdated { get; }

    void HandleCoinGet(ICoinController coin);
    void HandleDeath(IDamageInfo info, Vector3 pos);
    void SetVibration(IVibrationController value);
}
