using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The game's current state, read through Locator.GameState. Level values come from the level
/// manager given to Setup; the lives streams exist from construction, because PlayerManager
/// subscribes before Setup forwards the debug keys into them.
/// </summary>
public class CurrentGameStateMB : MonoBehaviour, IGameState
{
    private readonly ISubject<Unit> _whenGameStart = new Subject<Unit>();
    private readonly ISubject<Unit> _whenInfiniteLives = new Subject<Unit>();
    private readonly ISubject<int> _whenSetLives = new Subject<int>();

    private ILevelManager _levelManager;
    private IGlobalGameSettings _globalSettings;

    private IBaseLevel Current { get { return _levelManager != null ? _levelManager.Current : null; } }

    public SwordyLevels CurrentLevel { get { return Current != null ? Current.Name : SwordyLevels.None; } }

    public float CurrentLevelProgress { get { return Current != null ? Current.LevelProgress : 0f; } }

    public GameModes CurrentGameMode { get { return Current != null ? Current.GameMode : GameModes.None; } }

    public DeathmatchType DeathmatchType { get; set; }

    public bool GameStarted { get; private set; }

    public bool CharacterDamageEnabled { get { return Current != null && _levelManager.CharacterDamageEnabled; } }

    public bool UsingLives { get; private set; }

    public int StartingLives { get { return _globalSettings.StartingLives; } }

    public int DeathmatchKillsToWin { get; set; }

    public bool MenuOpenPause { get; set; }

    public bool MenuOpenSystem { get; set; }

    public IObservable<Unit> WhenGameStart { get { return _whenGameStart; } }

    public IObservable<Unit> WhenInfiniteLives { get { return _whenInfiniteLives; } }

    public IObservable<int> WhenSetLives { get { return _whenSetLives; } }

    public EventSystem CurrentGuiEventSystem { get; set; }

    public void Setup(IDebugInputEvents debugInputEvents, ILevelManager levelManager, IPlayerManager playerManager,
                      IInputDeviceManager inputDeviceManager, IGlobalGameSettings globalSettings)
    {
        _levelManager = levelManager;
        _globalSettings = globalSettings;
        DeathmatchKillsToWin = globalSettings.DeathmatchKillsToWin;

        debugInputEvents.WhenInfiniteLives.Subscribe(_whenInfiniteLives.OnNext);
        debugInputEvents.WhenSetLives.Subscribe(_whenSetLives.OnNext);
    }

    public void SetUsingLives(bool value)
    {
        UsingLives = value;
    }

    public void StartGame()
    {
        GameStarted = true;
        _whenGameStart.OnNext(Unit.Default);
    }

    /// <summary>
    /// Called on every level reset; StartGame runs again once the next level has started.
    /// </summary>
    public void Reset()
    {
        GameStarted = false;
    }
}
