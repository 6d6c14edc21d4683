/*
 * Moves a time value by Time.deltaTime on every frame of the shared update stream and pushes its
 * ratio to winTime to the display. Run sets the direction and subscribes only if no subscription
 * exists, so switching direction mid-run reuses the running one. Reaching either bound disposes
 * the subscription.
 */
using System;
using UniRx;
using UnityEngine;

/// <summary>
/// A capture-the-flag score clock shown as a progress bar: it counts game time up to winTime, where
/// WhenComplete fires once, or back down to zero.
/// </summary>
public class ProgressTimerController : ITimerController
{
    private readonly ISubject<Unit> _whenComplete = new Subject<Unit>();
    private readonly IProgressDisplayController _display;
    private readonly float _winTime;

    private float _time;
    private float _direction;
    private bool _complete;
    private IDisposable _updateSub;

    public ProgressTimerController(IProgressDisplayController display, float winTime)
    {
        _display = display;
        _winTime = winTime;
    }

    public IObservable<Unit> WhenComplete { get { return _whenComplete; } }

    public void StartCountUp()
    {
        Run(1f);
    }

    public void StartCountDown()
    {
        Run(-1f);
    }

    public void StopCountUp()
    {
        if (_updateSub != null)
        {
            _updateSub.Dispose();
            _updateSub = null;
        }
    }

    public void SetTime(float value)
    {
        // Clamping keeps the shown progress in 0..1: with winTime 30, SetTime(35) stores 30 and
        // shows 1. winTime must be above zero for the ratio to mean anything.
        _time = Mathf.Clamp(value, 0f, _winTime);
        _display.SetProgress(_time / _winTime);
    }

    private void Run(float direction)
    {
        _direction = direction;
        if (_updateSub == null)
            _updateSub = Locator.UnityEvents.WhenUpdate.Subscribe(HandleUpdate);
    }

    private void HandleUpdate(Unit value)
    {
        // Game time is used, so a timeScale of 0 stops the clock; counting down at 60 fps
        // subtracts about 0.0167 per frame.
        SetTime(_time + _direction * Time.deltaTime);

        if (_direction > 0f && _time >= _winTime)
        {
            StopCountUp();
            // _complete is never reset, so the event fires at most once per instance, even if the
            // bar drains and fills again.
            if (!_complete)
            {
                _complete = true;
                _whenComplete.OnNext(Unit.Default);
            }
        }
        else if (_direction < 0f && _time <= 0f)
        {
            StopCountUp();
        }
    }
}
