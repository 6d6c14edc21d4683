/*
 * Polls the keyboard on every Unity update and turns each key pressed that frame into an event on
 * its own stream. Most streams carry no value. The force stream carries straight up, and the
 * set-lives stream carries the starting lives read at the moment of the press. CurrentGameStateMB
 * forwards the two lives streams into its own.
 */
using UniRx;
using UnityEngine;

/// <summary>
/// Reads the debug keys each frame and raises them as streams. Only the console key works without
/// GlobalSettings.DebugKeyboardCommands, since the console exists only when it is switched on.
/// </summary>
public class DebugInput : IDebugInputEvents
{
    /// <summary>
    /// GetKeyDown is true only on the frame the key goes down, so holding a key raises its event
    /// once.
    /// </summary>
    private const KeyCode DevConsoleKey = KeyCode.BackQuote;
    private const KeyCode SlowTimeKey = KeyCode.F1;
    private const KeyCode NormalTimeKey = KeyCode.F2;
    private const KeyCode TogglePauseTimeKey = KeyCode.F3;
    private const KeyCode ResetKey = KeyCode.F4;
    private const KeyCode KillAllKey = KeyCode.F5;
    private const KeyCode ApplyForceKey = KeyCode.F6;
    private const KeyCode InfiniteLivesKey = KeyCode.F7;
    /// <summary>
    /// Sets every player back to the starting lives.
    /// </summary>
    private const KeyCode SetLivesKey = KeyCode.F8;

    private readonly ISubject<Unit> _whenDevConsoleToggle = new Subject<Unit>();
    private readonly ISubject<Unit> _whenInfiniteLives = new Subject<Unit>();
    private readonly ISubject<Unit> _whenKillAll = new Subject<Unit>();
    private readonly ISubject<Unit> _whenNormalTime = new Subject<Unit>();
    private readonly ISubject<Unit> _whenSlowTime = new Subject<Unit>();
    private readonly ISubject<Unit> _whenTogglePauseTime = new Subject<Unit>();
    private readonly ISubject<Vector3> _whenApplyForce = new Subject<Vector3>();
    private readonly ISubject<int> _whenSetLives = new Subject<int>();
    private readonly ISubject<Unit> _whenReset = new Subject<Unit>();

    public IObservable<Unit> WhenDevConsoleToggle { get { return _whenDevConsoleToggle; } }
    public IObservable<Unit> WhenInfiniteLives { get { return _whenInfiniteLives; } }
    public IObservable<Unit> WhenKillAll { get { return _whenKillAll; } }
    public IObservable<Unit> WhenNormalTime { get { return _whenNormalTime; } }
    public IObservable<Unit> WhenSlowTime { get { return _whenSlowTime; } }
    public IObservable<Unit> WhenTogglePauseTime { get { return _whenTogglePauseTime; } }
    public IObservable<Vector3> WhenApplyForce { get { return _whenApplyForce; } }
    public IObservable<int> WhenSetLives { get { return _whenSetLives; } }
    public IObservable<Unit> WhenReset { get { return _whenReset; } }

    /// <summary>
    /// Locator.UnityEvents must be set first.
    /// </summary>
    public DebugInput()
    {
        // The returned subscription is not kept, so polling lasts as long as the update stream
        // itself.
        Locator.UnityEvents.WhenUpdate.Subscribe(HandleUpdate);
    }

    private void HandleUpdate(Unit value)
    {
        if (Input.GetKeyDown(DevConsoleKey))
            _whenDevConsoleToggle.OnNext(Unit.Default);

        // The setting is read every frame, so changing it at run time takes effect on the next
        // update.
        if (!Locator.GlobalSettings.DebugKeyboardCommands)
            return;

        // Each key is checked on its own, so two keys pressed on the same frame raise both events,
        // in the order written here.
        if (Input.GetKeyDown(SlowTimeKey))
            _whenSlowTime.OnNext(Unit.Default);
        if (Input.GetKeyDown(NormalTimeKey))
            _whenNormalTime.OnNext(Unit.Default);
        if (Input.GetKeyDown(TogglePauseTimeKey))
            _whenTogglePauseTime.OnNext(Unit.Default);
        if (Input.GetKeyDown(ResetKey))
            _whenReset.OnNext(Unit.Default);
        if (Input.GetKeyDown(KillAllKey))
            _whenKillAll.OnNext(Unit.Default);
        // Always sends the same unit vector pointing up; the key offers no way to pick another
        // direction.
        if (Input.GetKeyDown(ApplyForceKey))
            _whenApplyForce.OnNext(Vector3.up);
        if (Input.GetKeyDown(InfiniteLivesKey))
            _whenInfiniteLives.OnNext(Unit.Default);
        // StartingLives is read at the press and not at construction, so a changed setting is
        // picked up, e.g. after a change from 3 to 5 the next press sends 5.
        if (Input.GetKeyDown(SetLivesKey))
            _whenSetLives.OnNext(Locator.GlobalSettings.StartingLives);
    }
}
