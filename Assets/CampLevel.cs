/*
 * An intermission level between matches. When it begins, it switches lives off, shows the overview
 * camera, and either places waiting players or shows the join view. The first player placed starts
 * the match with the standard camera and match music. A character reaching the map trigger resets
 * the game to the overworld map, at most once per load. Reset clears the match flag and the map
 * guard on each scene load and at the final end of the level.
 */
using System.Linq;
using UniRx;
using UnityEngine;

public class CampLevel : BaseLevel
{
    private ILevelZone _currentZone;
    private readonly IWeatherController _weather;
    private ICampLevelViewRef _campViewRef;
    private bool _loadMapCalled = false;

    public CampLevel(SwordyLevels name, IWeatherController weather, ILevelModel model) : base(name, weather, model)
    {
        _weather = weather;
        GameMode = GameModes.Intermission;
    }

    public override void EndLevelFinal()
    {
        base.EndLevelFinal();
        // Queued players are discarded along with the match state.
        ExistingPlayers.Clear();
        Reset();
    }

    public override void StartMatch()
    {
        base.StartMatch();
        GameManager.Instance.MyCameraModeManager.Standard();
        ViewRef.Music.HandleMatchStart();
    }

    private void Reset()
    {
        MatchStarted = false;
        _loadMapCalled = false;
    }

    protected override void HandleLevelBegin()
    {
        if (!LevelStarted)
        {
            Locator.GameState.SetUsingLives(false);
            GameManager.Instance.MyCameraModeManager.Overview(OverviewCameraLocation);
            // In expo mode this block is skipped, so queued players are not placed and the join
            // view is not shown.
            if (!Locator.GlobalSettings.ExpoMode)
            {
                if (ExistingPlayers.Any())
                {
                    // Uses _currentZone, so SceneLoaded must have run before the level begins.
                    ExistingPlayers.ForEach(player => { _currentZone.SetupNewPlayer(player); });
                    ExistingPlayers.Clear();
                    if (!MatchStarted)
                    {
                        StartMatch();
                    }
                }
                else
                {
                    SwordyCanvas.Instance.JoinView.SetEnabled(true);
                }
            }
            GameManager.Instance.MyPlayerManager.AssignPlayersWithCharacters();
            _whenLevelStart.OnNext(Unit.Default);
            ViewRef.Music.HandleLevelBegin();
        }
    }

    protected override void SceneLoaded()
    {
        _campViewRef = (ICampLevelViewRef) ViewRef;
        _campViewRef.MapTrigger.WhenEntered.Subscribe(HandleMapTriggerEntered);
        _currentZone = ViewRef.LevelZone;
        Reset();
    }

    protected override void HandleNewPlayer(IPlayerController player)
    {
        if (_currentZone != null)
        {
            // The join view is hidden as soon as a player is actually placed.
            SwordyCanvas.Instance.JoinView.SetEnabled(false);
            _currentZone.SetupNewPlayer(player);
            if (!MatchStarted)
            {
                StartMatch();
            }
        }
        else
        {
            ExistingPlayers.Add(player);
        }
    }

    private void HandleMapTriggerEntered(Collider value)
    {
        // _loadMapCalled limits the reset to one per load; Reset clears it again.
        if (!_loadMapCalled)
        {
            var go = value.gameObject;
            // Only an object on the interaction layer that carries a CharacterIO starts the map
            // load.
            if (go.layer == GameConfig.CharacterInteractionLayer)
            {
                CharacterIO charcterIo = go.GetComponent<CharacterIO>();
                if (charcterIo != null)
                {
                    ViewRef.Music.HandleLevelComplete();
                    GameManager.Instance.ResetToLevel(SwordyLevels.OverworldMap, false);
                    _loadMapCalled = true;
                }
            }
        }
    }
}
