/*
 * Counts up or down from a set time and exposes a completion stream.
 */
using UnityEngine;
using UniRx;
public interface ITimerController {
    IObservable<Unit> WhenComplete { get; }

    void StartCountUp();
    void StartCountDown();
    void StopCountUp();
    void SetTime(float value);
}
