/*
 * Drives the level map: it tracks which MapLocation is selected, moves a depth-of-field focus
 * target to it, and loads that level when the action input fires. Stick input must pass a dead
 * zone and a repeat gate before the current location turns it into a move to a neighbour, which
 * comes back through HandleSelected. GameModeChanger calls HandleModeChange to decide which
 * locations are visible and navigable for each mode. The focus target is tweened by one coroutine
 * at a time, replaced whenever the selection changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MapView : MonoBehaviour
{
    public Button DefaultActiveButton;

    [SerializeField]
    private Transform _dofTarget;

    [SerializeField]
    private float _dofTransitionTime;

    [SerializeField]
    private EaseType _dofEaseType;

    [SerializeField]
    private EaseMode _dofEaseMode;

    [SerializeField]
    private MapLocation _locationForrestCamp;

    [SerializeField]
    private MapLocation _locationOctopusArena;

    [SerializeField]
    private MapLocation _locationWhitePeakArena;

    [SerializeField]
    private MapLocation _locationGuardiansArena;

    [SerializeField]
    private MapLocation _locationKeepArena;

    [SerializeField]
    private MapLocation _locationForrestSportsBall;

    [SerializeField]
    private MapLocation _locationLudusHorde;

    [SerializeField]
    private MapLocation _locationDesertRuin;

    private MapLocation _currentSelection;

    private Task _moveDofTask;

    /// <summary>
    /// Seconds that must pass between stick inputs outside the dead zone before another move is
    /// accepted.
    /// </summary>
    private const float InputWait = 0.4f;

    /// <summary>
    /// Dead zone: a stick value must exceed 0.2 on at least one axis to count; (0.1, 0.3) passes,
    /// (0.15, -0.2) does not.
    /// </summary>
    private const float MinInputValue = 0.2f;

    private const string SFX_FlagSelect = "UI/Navigation/Flag/FlagSelect";

    /// <summary>
    /// Starts far in the past so the first push is accepted at once.
    /// </summary>
    private float _lastInput = -100;

    private bool _allowNavigation = true;

    private readonly Easing _ease = new Easing();

    private float LastInput
    {
        get
        {
            return _lastInput;
        }
        set
        {
            _lastInput = value;
        }
    }

    void Start()
    {
        if (GameManager.Instance != null)
        {
            Locator.GameState.CurrentGuiEventSystem.sendNavigationEvents = true;
        }

        if (DefaultActiveButton != null)
        {
            DefaultActiveButton.Select();
        }

        // Keeps a selection made earlier, for example by HandleModeChange; only an empty selection
        // falls back to OctopusArena.
        if ( _currentSelection == null)
        {
            HandleSelected(SwordyLevels.OctopusArena);
        }
    }

    public void HandleActionOne(float value)
    {
        // Any positive value triggers. The focus tween is stopped first so the focus target stops
        // moving; with no current selection, as in modes where every location is hidden, nothing
        // else happens.
        if (value > 0)
        {
            StopDofTransition();

            if (_currentSelection != null)
            {
                _currentSelection.Activate();

                if (_currentSelection == _locationForrestCamp)
                {
                    Locator.BotCount.Reset();
                }

                GameManager.Instance.ResetToLevel(_currentSelection.MyLevel, false);
                Locator.Audio.PlaySound(SFX_FlagSelect);
            }
        }
    }

    public void HandleLowerAxisInput(Vector2 value)
    {
        if (_allowNavigation)
        {
            if (Mathf.Abs(value.x) > MinInputValue ||
                Mathf.Abs(value.y) > MinInputValue)
            {
                // With no selection yet, the first push selects OctopusArena instead of moving.
                if (_currentSelection != null)
                {
                    // _lastInput is refreshed on every call outside the dead zone, so a steadily
                    // held stick moves only once; another move needs a gap longer than InputWait
                    // between calls or a return into the dead zone, which sets LastInput back to
                    // -100.
                    if (LastInput + InputWait < Time.timeSinceLevelLoad)
                    {
                        _currentSelection.HandleNavigationInput(value);
                    }
                }
                else
                {
                    HandleSelected(SwordyLevels.OctopusArena);
                }

                _lastInput = Time.timeSinceLevelLoad;
            }
            else
            {
                LastInput = -100;
            }
        }
    }

    /// <summary>
    /// Sets and highlights the location for the given level and retargets the focus. It does not
    /// deselect the previous location, so callers clear it first. Only five levels are handled; any
    /// other value leaves the selection unchanged.
    /// </summary>
    public void HandleSelected(SwordyLevels selectedLevel)
    {
        switch (selectedLevel)
        {
            case SwordyLevels.ForrestCamp:
            {
                _currentSelection = _locationForrestCamp;
                _locationForrestCamp.Select();
                MoveDofTarget(_locationForrestCamp.transform);
                break;
            }

            case SwordyLevels.OctopusArena:
            {
                _currentSelection = _locationOctopusArena;
                _locationOctopusArena.Select();
                MoveDofTarget(_locationOctopusArena.transform);
                break;
            }

            case SwordyLevels.WhitePeakArena:
            {
                _currentSelection = _locationWhitePeakArena;
                _locationWhitePeakArena.Select();
                MoveDofTarget(_locationWhitePeakArena.transform);
                break;
            }

            case SwordyLevels.DesertRuinArena:
            {
                _currentSelection = _locationDesertRuin;
                _locationDesertRuin.Select();
                MoveDofTarget(_locationDesertRuin.transform);
                break;
            }

            case SwordyLevels.LudusHorde:
            {
                _currentSelection = _locationLudusHorde;
                _locationLudusHorde.Select();
                MoveDofTarget(_locationLudusHorde.transform);
                break;
            }
        }
    }

    public void HandleModeChange(GameModes currentMode)
    {
        if (currentMode == GameModes.Deathmatch || currentMode == GameModes.LastManStanding)
        {
            _allowNavigation = true;
            _locationForrestCamp.Show();
            _locationOctopusArena.Show();
            _locationWhitePeakArena.Show();
            _locationLudusHorde.Hide();
            _locationDesertRuin.Show();

            // A missing or LudusHorde selection is replaced by the previous level, unless that was
            // ForrestCamp or LudusHorde or no level manager exists, in which case OctopusArena is
            // used. A previous level that HandleSelected doesn't handle leaves nothing selected.
            if (_currentSelection == null || _currentSelection == _locationLudusHorde)
            {
                if (GameManager.Instance.MyLevelManager != null
                    && GameManager.Instance.MyLevelManager.PrevLevel != SwordyLevels.ForrestCamp
                    && GameManager.Instance.MyLevelManager.PrevLevel != SwordyLevels.LudusHorde)
                {
                    ResetCurrentSelection();
                    HandleSelected(GameManager.Instance.MyLevelManager.PrevLevel);
                }
                else
                {
                    ResetCurrentSelection();
                    HandleSelected(SwordyLevels.OctopusArena);
                }
            }

            if (currentMode == GameModes.Deathmatch)
            {
                Locator.GameState.DeathmatchType = DeathmatchType.MostKills;
            }
            else if (currentMode == GameModes.LastManStanding)
            {
                Locator.GameState.DeathmatchType = DeathmatchType.LastManStanding;
            }
        }
        else
        {
            // Training, when allowed, shows and selects only LudusHorde with navigation off, so
            // the action input still loads it; every other mode hides all locations and leaves
            // nothing selected, so the action input does nothing.
            if (Locator.GlobalSettings.AllowTrainingMode && currentMode == GameModes.Training)
            {
                ResetCurrentSelection();
                _allowNavigation = false;
                _locationForrestCamp.Hide();
                _locationOctopusArena.Hide();
                _locationWhitePeakArena.Hide();
                _locationLudusHorde.Show();
                _locationDesertRuin.Hide();
                HandleSelected(SwordyLevels.LudusHorde);
            }
            else
            {
                ResetCurrentSelection();
                _allowNavigation = false;
                _locationForrestCamp.Hide();
                _locationOctopusArena.Hide();
                _locationWhitePeakArena.Hide();
                _locationLudusHorde.Hide();
                _locationDesertRuin.Hide();
            }
        }
    }

    private void ResetCurrentSelection()
    {
        if (_currentSelection != null)
        {
            _currentSelection.Deselect();
            _currentSelection = null;
        }
    }

    private void MoveDofTarget(Transform target)
    {
        // Stopping the running tween first means only one coroutine moves the focus target at a
        // time.
        if (_moveDofTask != null)
        {
            _moveDofTask.Stop();
            _moveDofTask = null;
        }

        _moveDofTask = new Task(MoveDofRoutine(target), true);
    }

    private IEnumerator MoveDofRoutine(Transform target)
    {
        float timeCur = 0;
        float perc = 0;

        if (_dofTarget != null)
        {
            Vector3 startingPos = _dofTarget.position;

            // Lerps toward the target's position read each frame, so a moving target is followed.
            // Example: with a 0.5 s transition, after 0.25 s the easing receives 0.5. A transition
            // time of zero or less skips the loop and snaps straight to the target, so the
            // division is never reached.
            while (timeCur < _dofTransitionTime)
            {
                if (_dofTarget != null)
                {
                    perc = _ease.Ease((timeCur / _dofTransitionTime), _dofEaseType, _dofEaseMode);
                    _dofTarget.position = Vector3.Lerp(startingPos, target.position, perc);
                    timeCur += Time.deltaTime;
                    yield return null;
                }
                else
                {
                    // The focus target was destroyed mid-tween, so the routine ends without
                    // touching it.
                    yield break;
                }
            }

            if (_dofTarget != null)
            {
                _dofTarget.position = target.position;
            }
        }
    }

    private void StopDofTransition()
    {
        if (_moveDofTask != null)
        {
            _moveDofTask.Stop();
            _moveDofTask = null;
        }
    }
}
