/*
 * Runs a single-flag capture match with lives enabled. SceneLoaded builds a SingleFlagCtfManager
 * from the view's flag, bases, two progress timers and rule switches, and from then on the flag
 * manager reports the winners through WhenWin. Joining players alternate between attacker, on a
 * purple team option, and defender, on a green one; players who arrive before the scene loads are
 * queued and assigned there. A win removes the camera points of interest, shows a win screen for
 * each winner, and then completes the level.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class CaptureTheFlagLevel : BaseLevel
{
    private ILevelZone _currentZone;
    private readonly IWeatherController _weather;
    private ICaptureTheFlagLevelViewRef _ctfViewRef;
    private IStandardFlagManager _flagManager;
    private int _playerCount;
    private readonly ITeamManager _teamManager;
    private readonly IPointOfInterestController _poiController;
    private readonly IWinScreen _winScreen;
    private bool _matchStarted;

    public CaptureTheFlagLevel(SwordyLevels name, IWeatherController weather, ILevelModel model, ITeamManager teamManager, IPointOfInterestController poiController, IWinScreen winScreen) : base(name, weather, model)
    {
        _weather = weather;
        _teamManager = teamManager;
        _poiController = poiController;
        _winScreen = winScreen;
        GameMode = GameModes.CaptureTheFlag;
    }

    protected override void HandleLevelBegin()
    {
        if (!LevelStarted)
        {
            Locator.GameState.SetUsingLives(true);
            // A win-screen reset completes the level. The call to _flagManager below needs the
            // manager that SceneLoaded creates, so the scene must load first.
            Subs.Add(_winScreen.WhenReset.Subscribe(HandleLevelComplete));
            GameManager.Instance.MyCameraModeManager.Overview(OverviewCameraLocation);
            GameManager.Instance.MyPlayerManager.AssignPlayersWithCharacters();
            _flagManager.HandleLevelBegin();
            
            _whenLevelStart.OnNext(Unit.Default);
        }
    }

    protected override void SceneLoaded()
    {
        _ctfViewRef = (ICaptureTheFlagLevelViewRef)ViewRef;
        _currentZone = ViewRef.LevelZone;

        // Attacking and defending progress each get their own timer and their own win time from
        // the view.
        _flagManager = new SingleFlagCtfManager(
            _ctfViewRef.Flag,
            _ctfViewRef.FlagSpawn,
            _ctfViewRef.FlagDelivery,
            new ProgressTimerController(_ctfViewRef.ProgressAttacking, _ctfViewRef.WinTimeAttacking),
            new ProgressTimerController(_ctfViewRef.ProgressDefending, _ctfViewRef.WinTimeDefending),
            _ctfViewRef.CentralColorTorches,
            _ctfViewRef.ResetTimeWhenFlagReset,
            _ctfViewRef.InstantTimeReset,
            _ctfViewRef.RespawnFlagIfDefenderPicksUp,
            _ctfViewRef.DefenderCannotPickUpUntilDelivered,
            _ctfViewRef.AttackersCannotPickUpOnceDelivered
        );
        _flagManager.WhenWin.Subscribe(HandleWin);

        // The flag's weapon object already exists in the scene, so it is registered with the
        // factory rather than created, then attached to the flag.
        var fw = GameManager.Instance.MyWeaponFactory.SetupExistingWeapon(_ctfViewRef.FlagWeaponView);
        _ctfViewRef.Flag.SetupItem(fw);
        
        if (ExistingPlayers.Any())
        {
            // Team assignment comes before zone setup, so each player already has a side and team
            // option when placed.
            ExistingPlayers.ForEach(player =>
            {
                HandleNewPlayerTeamAssign(player);
                _currentZone.SetupNewPlayer(player);
            });
            ExistingPlayers.Clear();
            if (!_matchStarted)
            {
                StartMatch();
            }
        }
        
        // Both points of interest are optional in the view; null ones are skipped here and in
        // HandleWin.
        if (_ctfViewRef.ScoreCameraPov != null)
        {
            _poiController.AddPointOfInterest(_ctfViewRef.ScoreCameraPov);
        }
        if (_ctfViewRef.FlagPov != null)
        {
            _poiController.AddPointOfInterest(_ctfViewRef.FlagPov);
        }
    }

    public override void EndLevelFinal()
    {
        base.EndLevelFinal();
        // Clearing this flag lets the first player on the next load start a match again.
        _matchStarted = false;
        ExistingPlayers.Clear();
    }
    
    protected override void HandleNewPlayer(IPlayerController player)
    {
        if (_currentZone != null)
        {
            HandleNewPlayerTeamAssign(player);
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

    private void HandleNewPlayerTeamAssign(IPlayerController player)
    {
        if (_flagManager == null)
        {
            Debug.Log("_flagManager null");
        }

        if (player == null)
        {
            Debug.Log("player null");
        }
        
        // The parity of the running count picks the side: players 1 and 3 attack, and players 2
        // and 4 defend.
        _playerCount++;
        if (_playerCount % 2 != 0)
        {
            _flagManager.HandleNewAttacker(player);
            
            // Attackers ask the team manager for an available option with Purple, and defenders
            // with Green.
            var teamOption = _teamManager.GetRandomAvailableOption(TeamOption.Purple);
            player.SetTeam(teamOption);
        }
        else
        {
            _flagManager.HandleNewDefender(player);
            
            var teamOption = _teamManager.GetRandomAvailableOption(TeamOption.Green);
            player.SetTeam(teamOption);
        }
    }

    private void HandleWin(List<IPlayerController> winners)
    {
        Debug.Log("Handle win");
        if (_ctfViewRef.ScoreCameraPov != null)
        {
            _poiController.RemovePointOfInterest(_ctfViewRef.ScoreCameraPov.transform);
        }
        if (_ctfViewRef.FlagPov != null)
        {
            _poiController.RemovePointOfInterest(_ctfViewRef.FlagPov.transform);
        }
        for (int i = 0; i < winners.Count; i++)
        {
            _winScreen.ShowWinScreen(GameManager.Instance.MyPlayerManager.GetPlayer(winners[i].Id), 0f);
        }
        // Completion fires only after the win screens are shown.
        _whenComplete.OnNext(this);
    }
}
