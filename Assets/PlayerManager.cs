/*
 * Creates and tracks players: each join request from an input device becomes a PlayerController
 * with a free id, an unused visual option, a soul and a starting life count, and its events are
 * forwarded onto the manager's own streams. Subscriptions for each player are kept in DisposeList
 * under its id, while manager-wide ones sit in Subs. PollInput has to be called regularly: it
 * polls devices and raises the no-input event once no player has acted for
 * GameConfig.NoInputTimeout. Game-state events push life counts to all current players.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Components.Objects.Feather;
using PathologicalGames;
using UniRx;
using UnityEngine;

internal class PlayerManager : AbstractPlayerManager
{
    #region State

    private readonly IPlayerManagerStatistics _statistics;
    private readonly IFeatherManager _featherManager;

    /// <summary>
    /// Each player's soul, taken from Players again on every enumeration rather than cached.
    /// </summary>
    public override IEnumerable<ISoulController> Souls
    {
        get { return Players.Select(x => x.Soul); }
    }

    /// <summary>
    /// Time of the latest button press or strong stick movement from any player; PollInput compares
    /// it with NoInputTimeout.
    /// </summary>
    private float _timeLastAnyPlayerAnyInput;
    /// <summary>
    /// Latch so the no-input event fires once; it is private and only ever set to true in
    /// PollInput.
    /// </summary>
    private bool _noInputCalled;

    /// <summary>
    /// Input and vibration controllers of the most recently created player; NewPlayer overwrites
    /// both on each call and hands them to the new PlayerController.
    /// </summary>
    private IPlayerInputControllerImp _input;
    private IVibrationController _vibration;

    #endregion

    #region Initialisation

    public PlayerManager(
        IInputDeviceManager playerInputManager,
        IVisualOptionManager visualOptions,
        IPlayerManagerStatistics statistics,
        IGameState livesModeEvents,
        ICharacterTutorialManager tutorials,
        IFeatherManager featherManager)
    {
        PlayerInputManager = playerInputManager;
        // Device join requests become players through HandleNewPlayerRequest while this
        // subscription lives in Subs.
        Subs.Add(
            PlayerInputManager.WhenNewPlayerRequest.Subscribe(
                HandleNewPlayerRequest));

        VisualOptions = visualOptions;
        _statistics = statistics;
        _featherManager = featherManager;
        Tutorials = tutorials;
        Subs.Add(
            livesModeEvents.WhenInfiniteLives.Subscribe(
                x =>
                    {
                        // Infinite-lives mode refills each current player to Settings.MaxLives;
                        // players added later get their lives from NewPlayer instead.
                        for (var i = 0; i < Players.Count; i++)
                        {
                            Players[i].Statistics.SetLives(
                                Locator.Settings.MaxLives);
                        }
                    }));

        Subs.Add(
            livesModeEvents.WhenSetLives.Subscribe(
                x =>
                    {
                        for (var i = 0; i < Players.Count; i++)
                        {
                            // Applies the event's value to each player present at that moment.
                            Players[i].Statistics.SetLives(x);
                        }
                    }));

        // Late polling runs every frame through HandleLateUpdate.
        Subs.Add(Locator.UnityEvents.WhenLateUpdate.Subscribe(HandleLateUpdate));
        // The wait for no input counts from the manager's creation too, so a game restarted after
        // the idle video does not go straight back to it.
        _timeLastAnyPlayerAnyInput = Time.time;
    }

    #endregion

    #region Player Building

    public override void PollInput()
    {
        PlayerInputManager.PollInput();

        // The idle wait counts from whichever is later, the last input or entering the current
        // mode: with a 60 s timeout, last input at 10 s and the mode entered at 30 s, the event
        // fires on the first poll after 90 s.
        if (!_noInputCalled &&
            Mathf.Max(_timeLastAnyPlayerAnyInput, TimeEnteredMode) +
            GameConfig.NoInputTimeout < Time.time)
        {
            _noInputCalled = true;
            _whenNoInput.OnNext(Unit.Default);
        }
    }

    public override void ResetAllPlayers()
    {
        // Removal runs over a copy, so the loop is unaffected if HandleRequestsRemoval changes
        // Players; the list, statistics and visual options are cleared afterwards in any case.
        var currentPlayers = Players.ToList();
        for (var i = 0; i < currentPlayers.Count; i++)
        {
            HandleRequestsRemoval(currentPlayers[i]);
        }

        Players.Clear();
        _statistics.Reset();
        VisualOptions.Reset();
    }

    #region Private

    public void HandleLateUpdate(Unit value)
    {
        PlayerInputManager.PollInputLate();
    }

    private void HandleNewPlayerRequest(IInputDeviceController value)
    {
        // Requests arriving while ReadyForPlayers is false are dropped, not queued; otherwise the
        // new player's device is bound to it.
        if (ReadyForPlayers)
        {
            PlayerInputManager.SetInputAssociation(
                NewPlayer(value).Input.Device);
        }
    }

    /// <summary>
    /// Builds a player in a fixed order: free id, a random visual option marked as taken, a soul,
    /// starting lives, input, vibration and an optional tutorial, then the PlayerController. It is
    /// added to Players and statistics before any event fires, so listeners see it counted, and all
    /// its subscriptions go into DisposeList under its id.
    /// </summary>
    public override IPlayerController NewPlayer(IInputDeviceController device, bool isHuman = true)
    {
        var id = GetAvailableId();

        var visualOption = VisualOptions.GetRandomAvailableOption();
        VisualOptions.UseOption(visualOption.Name, visualOption.Id);

        var ps = GameManager.Instance.MySoulManager.Create(id, visualOption);

        var startLives = Locator.GameState.StartingLives;

        // A player joining a running game gets LowestLifeCount with a floor of 2: if the weakest
        // player has 0 lives, LowestLifeCount gives 1 and this raises it to 2.
        if (Locator.GameState.GameStarted)
        {
            startLives = _statistics.LowestLifeCount();
            if (startLives < 2)
            {
                startLives = 2;
            }
        }

        _input = new PlayerInputController(device);
        _vibration = new VibrationController(
            device,
            ResourceDumpMB.Instance.VibrationValues);
        IPlayerTutorial tutorial = null;
        // Only human players get a tutorial, and it is added as a receiver of the player's input;
        // other players pass a null tutorial.
        if (isHuman)
        {
            tutorial = Tutorials.Create(visualOption.Color);
            _input.AddReceiver(tutorial.Input);
        }

        var tempPc = new PlayerController(
            id,
            _input,
            ps,
            visualOption,
            startLives,
            tutorial,
            _vibration,
            _featherManager,
            isHuman);

        Players.Add(tempPc);
        _statistics.Add(tempPc);

        // The soul pairing is announced before the player's subscriptions exist, while
        // _whenNewPlayer goes out last, once everything is wired.
        _whenPlayerSoulSpawn.OnNext(new PlayerSoulAssociation(tempPc, ps));

        DisposeList.Add(
            tempPc.Id,
            new List<IDisposable>());

        // Any button press or axis movement from this device resets the idle timer.
        DisposeList[tempPc.Id].Add(
            _input.Device.WhenAnyButtonDown.Subscribe(
                HandlePlayerAnyButtonDown));

        DisposeList[tempPc.Id].Add(
            _input.Device.WhenUpperAxis.Subscribe(
                HandlePlayerAnyAxisInput));
        DisposeList[tempPc.Id].Add(
            _input.Device.WhenLowerAxis.Subscribe(
                HandlePlayerAnyAxisInput));

        DisposeList[tempPc.Id].Add(
            tempPc.WhenStartPressed.Subscribe(StartPressed));

        DisposeList[tempPc.Id].Add(tempPc.WhenBackPressed.Subscribe(BackPressed));

        // Player and character events are republished on the manager's streams with the
        // PlayerController as payload, so listeners need not subscribe to each player.
        DisposeList[tempPc.Id].Add(
            tempPc.WhenPlayerDeath.Subscribe(
                x => _whenPlayerDeath.OnNext(tempPc)));

        DisposeList[tempPc.Id].Add(
            tempPc.WhenCharacterDeath.Subscribe(
                x => _whenCharacterDeath.OnNext(tempPc)));

        DisposeList[tempPc.Id].Add(
            tempPc.Statistics.WhenSpawn.Subscribe(
                x => _whenSpawn.OnNext(tempPc)));

        DisposeList[tempPc.Id].Add(
            tempPc.Statistics.WhenLifeUpdate.Subscribe(
                x => _whenLifeChange.OnNext(tempPc)));

        DisposeList[tempPc.Id].Add(
            tempPc.Statistics.WhenKillStreak.Subscribe(
                x => _whenKillStreakChange.OnNext(
                    new PlayerKillstreakAssociation(tempPc, x))));

        DisposeList[tempPc.Id].Add(
            tempPc.WhenRequestsNewCharacter.Subscribe(
                HandleNewCharacterRequest));

        DisposeList[tempPc.Id].Add(
            tempPc.WhenRequestsRemoval.Subscribe(HandleRequestsRemoval));

        _whenNewPlayer.OnNext(tempPc);

        return tempPc;
    }

    private void HandlePlayerAnyButtonDown(IInputDeviceController value)
    {
        _timeLastAnyPlayerAnyInput = Time.time;
    }

    private void HandlePlayerAnyAxisInput(Vector2 value)
    {
        // Only deflection above 0.3 counts, so a stick resting slightly off centre does not hold
        // off the idle event.
        if (value.magnitude > 0.3f)
        {
            _timeLastAnyPlayerAnyInput = Time.time;
        }
    }

    /// <summary>
    /// Returns the smallest non-negative id no current player holds, rescanning Players for each
    /// candidate: with ids 0, 1 and 3 taken it tries 0 and 1, then returns 2. With no players it
    /// returns 0.
    /// </summary>
    private int GetAvailableId()
    {
        var id = 0;
        if (Players.Any())
        {
            var lookingForAvailable = false;
            while (!lookingForAvailable)
            {
                var foundMatch = false;
                for (var j = 0; j < Players.Count; j++)
                {
                    if (Players[j].Id == id)
                    {
                        foundMatch = true;
                    }
                }

                if (foundMatch)
                {
                    id++;
                }
                else
                {
                    lookingForAvailable = true;
                }
            }
        }

        return id;
    }

    #endregion

    #endregion
}

/// <summary>
/// Immutable pair of a player and its soul, sent on the soul-spawn stream.
/// </summary>
public class PlayerSoulAssociation : IPlayerSoulAssociation
{
    public PlayerSoulAssociation(IPlayerController player, ISoulController soul)
    {
        Player = player;
        Soul = soul;
    }

    public IPlayerController Player { get; private set; }
    public ISoulController Soul { get; private set; }
}
