using System;
using UniRx;
using UnityEngine;

/// <summary>
/// Sets Time.timeScale from the freeze, slow-motion, turbo and weapon-hit states, so each change
/// is applied on top of the others.
/// </summary>
public class TimeController : ITimeController
{
    private const float TurboSpeed = 1.5f;
    /// <summary>
    /// Real seconds that a weapon hit keeps the game slowed.
    /// </summary>
    private const float HitSlowmoDuration = 0.25f;

    private readonly ISubject<float> _whenSlowmoValueSet = new Subject<float>();
    private readonly ISubject<bool> _whenSlowmoEnabled = new Subject<bool>();

    private bool _frozen;
    private bool _slowmo;
    private bool _turbo;
    private float _slowmoSpeed = 0.5f;
    private float _hitSpeed = 1f;
    private float _hitEndTime;
    private IDisposable _hitSub;

    public IObservable<float> WhenSlowmoValueSet { get { return _whenSlowmoValueSet; } }
    public IObservable<bool> WhenSlowmoEnabled { get { return _whenSlowmoEnabled; } }

    public void Freeze()
    {
        _frozen = true;
        Apply();
    }

    public void Unfreeze()
    {
        _frozen = false;
        Apply();
    }

    /// <summary>
    /// A hit of 0.4 runs the game at 60% of its current speed for HitSlowmoDuration real seconds;
    /// a stronger hit during that time replaces a weaker one.
    /// </summary>
    public void SlowmoWeaponHit(float perc)
    {
        if (!Locator.GlobalSettings.SlomoEnabled)
            return;

        _hitSpeed = Mathf.Min(_hitSpeed, 1f - Mathf.Clamp01(perc));
        _hitEndTime = Time.realtimeSinceStartup + HitSlowmoDuration;

        // Real time is used so the slowed game does not stretch its own end.
        if (_hitSub == null)
            _hitSub = Locator.UnityEvents.WhenUpdate.Subscribe(HandleHitUpdate);

        Apply();
    }

    public void SetSlowmoEnabled(bool value)
    {
        _slowmo = value;
        Apply();
        _whenSlowmoEnabled.OnNext(value);
    }

    public void SetSlowmoSpeed(float value)
    {
        _slowmoSpeed = value;
        Apply();
        _whenSlowmoValueSet.OnNext(value);
    }

    public void SetTurboTime(bool value)
    {
        _turbo = value;
        Locator.GlobalSettings.TurboTime = value;
        Apply();
    }

    public void Reset()
    {
        _frozen = false;
        _turbo = false;
        EndHit();
        SetSlowmoEnabled(false);
    }

    private void HandleHitUpdate(Unit value)
    {
        if (Time.realtimeSinceStartup >= _hitEndTime)
        {
            EndHit();
            Apply();
        }
    }

    private void EndHit()
    {
        _hitSpeed = 1f;
        if (_hitSub != null)
        {
            _hitSub.Dispose();
            _hitSub = null;
        }
    }

    private void Apply()
    {
        float speed = _slowmo ? _slowmoSpeed : (_turbo ? TurboSpeed : 1f);
        Time.timeScale = _frozen ? 0f : speed * _hitSpeed;
    }
}
