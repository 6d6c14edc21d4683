/// <summary>
/// Time control on top of the time events: freeze and unfreeze, slow motion on weapon hits with an
/// enable switch and speed, turbo time, and reset.
/// </summary>
public interface ITimeController : ITimeEvents {
    void Freeze();
    void Unfreeze();
    void SlowmoWeaponHit(float perc);
    void SetSlowmoEnabled(bool value);
    void SetSlowmoSpeed(float value);
    void SetTurboTime(bool value);
    void Reset();
}
