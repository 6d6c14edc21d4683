/*
 * Plays a vibration envelope over time by sampling an AnimationCurve each frame and exposing the
 * current strength through Vibration for other code to read; it does not drive a device itself.
 * Calling Start again stops the running routine and begins anew.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

class VibrateRoutine : IVibrateRoutine
{
    public float Vibration { get; private set; }

    private float _curTime = 0f;
    private Task _task;
    private readonly string _name;
    private readonly bool _debug;

    public VibrateRoutine(string name, bool debug = false)
    {
        _name = name;
        _debug = debug;
    }

    public void Start(float totalTime, float multiplier, AnimationCurve curve)
    {
        if (_debug) { Debug.Log(_name + " - VibrateRoutine.Start( totalTime = " + totalTime + ". multiplier = " + multiplier + " )"); }

        if (_task != null)
        {
            _task.Stop();
            _task = null;
        }

        _task = new Task(Routine(totalTime, multiplier, curve));
    }

    private IEnumerator Routine(float totalTime, float multiplier, AnimationCurve curve)
    {
        Vibration = 0f;
        _curTime = 0f;

        while (_curTime < totalTime)
        {
            // The curve is read over normalized time 0 to 1; with totalTime 0.5 and multiplier 2,
            // at 0.25 seconds Vibration is curve(0.5) * 2. A totalTime of zero or less skips the
            // loop, leaving Vibration at 0.
            Vibration = curve.Evaluate(_curTime / totalTime) * multiplier;
            _curTime += Time.deltaTime;
            yield return null;
        }

        // Reset to zero at the end so readers see no vibration once the envelope is over.
        Vibration = 0f;
        _task = null;

        if (_debug){ Debug.Log(_name + " - VibrateRoutine.Routine COMPLETE. ( totalTime = " + totalTime + ". multiplier = " + multiplier + " )"); }
    }
}
