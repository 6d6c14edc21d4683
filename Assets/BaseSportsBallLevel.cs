/*
 * Runs a two-team ball match on top of BaseLevel. After the scene loads, players walk into a left
 * or right trigger to pick a side: the left side gets a Chicken tribe mask and the right side
 * loses any mask. Each start press advances the mode, and play only begins when both sides have at
 * least one member, which shows the ball and closes the triggers. A goal raises the opposing
 * side's score, and the first side to reach MaxScore completes the level and gets a win screen for
 * each member. Players arriving before the scene loads are queued in ExistingPlayers and placed in
 * SceneLoaded.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class BaseSportsballLevel : BaseLevel
{
    /// <summary>
    /// Goals needed to win. CheckForGameOver compares with &gt;=, so at 2-2 the next goal ends the
    /// match at 3.
    /// </summary>
    private const int MaxScore = 3;
    private ILevelZone _currentZone;
    private readonly IPointOfInterestController _poi;
    private ISportsballLevelViewRef _sportsballViewRef;

    /// <summary>
    /// Not initialised here, so it starts at the enum's default value; HandleNextMode moves it
    /// forward.
    /// </summary>
    private SportsballModes _mode;
    private int _scoreLeft;
    private int _scoreRight;
    private readonly ITribeMaskFactory _tribeMaskFac;
    private readonly IWinScreen _winScreen;
    private readonly ICharacterManager _characterManager;
    private bool _matchStarted;
    private readonly List<ICharacterController> _charactersAll = new List<ICharacterController>();
    /// <summary>
    /// Joining one side removes the character from the other, so a character is in at most one of
    /// these lists.
    /// </summary>
    private readonly List<ICharacterController> _teamLeft = new List<ICharacterController>();
    private readonly List<ICharacterController> _teamRight = new List<ICharacterController>();

    public BaseSportsballLevel(SwordyLevels name, IWeatherEvents weather, ILevelModel model,
        IPointOfInterestController poi, ICharacterManager characterManager, IWeaponFactory weaponFac,
        ITribeMaskFactory tribeMaskFac, IWinScreen winScreen) : base(name, weather, model)
    {
        _poi = poi;
        _tribeMaskFac = tribeMaskFac;
        _winScreen = winScreen;
        _characterManager = characterManager;
        GameMode = GameModes.Sportsball;
    }

    protected override void HandleLevelBegin()
    {
        if (!LevelStarted)
        {
            Locator.GameState.SetUsingLives(false);
            Subs.Add(_winScreen.WhenReset.Subscribe(HandleLevelComplete));
            GameManager.Instance.MyPlayerManager.AssignPlayersWithCharacters();
            _whenLevelStart.OnNext(Unit.Default);
            LevelStarted = true;
        }

        // Needs _sportsballViewRef, which SceneLoaded assigns, so the scene must be loaded before
        // the level begins.
        _poi.AddPointOfInterest(_sportsballViewRef.GoalLeft.Transform);
        _poi.AddPointOfInterest(_sportsballViewRef.GoalRight.Transform);

        _sportsballViewRef.GoalLeft.WhenGoal.Subscribe(HandleLeftGoalTrigged);
        _sportsballViewRef.GoalRight.WhenGoal.Subscribe(HandleRightGoalTrigged);
        _characterManager.WhenCharacterSpawned.Subscribe(HandleCharacterSpawned);
        GameManager.Instance.MyPlayerManager.WhenStartPressed.Subscribe(HandleNextMode);
        // Advances the mode once without a player, so the first start press acts on the mode after
        // the initial one.
        HandleNextMode(null);
    }

    protected override void SceneLoaded()
    {
        // The cast throws if the scene's view does not implement ISportsballLevelViewRef.
        _sportsballViewRef = (ISportsballLevelViewRef) ViewRef;
        _currentZone = ViewRef.LevelZone;

        // Players queued by HandleNewPlayer before the zone existed are placed now, and then the
        // match starts if it has not already.
        if (ExistingPlayers.Any())
        {
            ExistingPlayers.ForEach(player => { _currentZone.SetupNewPlayer(player); });
            ExistingPlayers.Clear();
            if (!_matchStarted)
            {
                StartMatch();
            }
        }

        // The team triggers are reopened on every load; HandleNextMode closes them when play
        // begins.
        _sportsballViewRef.TeamTriggerLeft.gameObject.SetActive(true);
        _sportsballViewRef.TeamTriggerLeft.WhenEntered.Subscribe(x => HandleTeamTriggerEnter(x, SportsballSide.Left));
        _sportsballViewRef.TeamTriggerRight.gameObject.SetActive(true);
        _sportsballViewRef.TeamTriggerRight.WhenEntered.Subscribe(x => HandleTeamTriggerEnter(x, SportsballSide.Right));
    }

    private void HandleTeamTriggerEnter(Collider value, SportsballSide side)
    {
        // Only colliders on the character layer that resolve to a known character count; anything
        // else entering is ignored.
        if (value.gameObject.layer == GameConfig.CharacterLayer)
        {
            var character = GameManager.Instance.MyCharacterManager.GetCharacter(value.gameObject);
            if (character != null)
            {
                if (side == SportsballSide.Left)
                {
                    // Re-entering the trigger of the side a character already belongs to does
                    // nothing, so the mask changes only on a real switch.
                    if (!_teamLeft.Contains(character))
                    {
                        _teamLeft.Add(character);
                        _teamRight.Remove(character);

                        var mask = _tribeMaskFac.GetMask(TribeType.Chicken);
                        character.GiveTribeMask(mask);
                    }
                }
                else
                {
                    if (!_teamRight.Contains(character))
                    {
                        _teamRight.Add(character);
                        _teamLeft.Remove(character);
                        character.RemoveTribeMask();
                    }
                }
            }
        }
    }

    protected override void HandleNewPlayer(IPlayerController player)
    {
        // Until SceneLoaded sets _currentZone, the player is queued rather than placed.
        if (_currentZone != null)
        {
            _currentZone.SetupNewPlayer(player);
            if (!_matchStarted)
            {
                StartMatch();
            }
        }
        else
        {
            ExistingPlayers.Add(player);
        }
    }

    private void StartMatch()
    {
        _matchStarted = true;
        GameManager.Instance.MyCameraModeManager.Standard();
    }

    private void HandleNextMode(IPlayerController player)
    {
        if (_mode == SportsballModes.Setup)
        {
            _mode = SportsballModes.TeamSelection;
            Debug.Log("Do team selection");
        }
        else if (_mode == SportsballModes.TeamSelection)
        {
            // Start presses are ignored until both sides have someone. For example, three players
            // all on the left keep the game in team selection.
            if (_teamLeft.Count > 0 && _teamRight.Count > 0)
            {
                _mode = SportsballModes.MatchStarted;
                _sportsballViewRef.Ball.gameObject.SetActive(true);
                _poi.AddPointOfInterest(_sportsballViewRef.Ball);
                Debug.Log("Do Match start");
                _sportsballViewRef.TeamTriggerLeft.gameObject.SetActive(false);
                _sportsballViewRef.TeamTriggerRight.gameObject.SetActive(false);
            }
        }
    }

    private void HandleCharacterSpawned(ICharacterController character)
    {
        // Each spawned character receives a hammer created at Vector3.up * 100, which is (0, 100,
        // 0).
        var sword = GameManager.Instance.MyWeaponFactory.GetWeapon(ItemType.Hammer, Vector3.up * 100);
        character.GiveItem(sword);
    }

    private void HandleLeftGoalTrigged(Collider value)
    {
        // The left goal credits the right side, and the right goal credits the left side.
        _scoreRight++;
        _sportsballViewRef.ScoreRight.text = _scoreRight.ToString();
        CheckForGameOver();
    }

    private void HandleRightGoalTrigged(Collider e)
    {
        _scoreLeft++;
        _sportsballViewRef.ScoreLeft.text = _scoreLeft.ToString();
        CheckForGameOver();
    }

    private void CheckForGameOver()
    {
        // Left is tested first, but each goal raises only one score, so both sides cannot reach
        // MaxScore in the same call.
        if (_scoreLeft >= MaxScore)
        {
            // Completion is signalled before the winners' screens are shown.
            _whenComplete.OnNext(this);
            SendPlayerWinEvents(_teamLeft);
        }
        else if (_scoreRight >= MaxScore)
        {
            _whenComplete.OnNext(this);
            SendPlayerWinEvents(_teamRight);
        }
    }

    private void SendPlayerWinEvents(List<ICharacterController> winners)
    {
        _poi.RemovePointOfInterest(_sportsballViewRef.GoalLeft.Transform);
        _poi.RemovePointOfInterest(_sportsballViewRef.GoalRight.Transform);
        _poi.RemovePointOfInterest(_sportsballViewRef.Ball.transform);
        for (int i = 0; i < winners.Count; i++)
        {
            // Each winning character is mapped back to its player through its Id.
            _winScreen.ShowWinScreen(GameManager.Instance.MyPlayerManager.GetPlayer(winners[i].Id), 0f);
        }
    }
}
