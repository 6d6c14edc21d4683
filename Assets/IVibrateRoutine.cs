/*
 * Runs a vibration over a total time, scaled by a multiplier and shaped by a curve, and exposes
 * the current value.
 */
using UnityEngine;

public interface IVibrateRoutine {
    float Vibration { get; }
    void Start(float totalTime, float multiplier, AnimationCurve curve);   
}
