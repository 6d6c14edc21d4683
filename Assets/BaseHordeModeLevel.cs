/*
 * Runs a horde level in the Training game mode with lives always on. It subscribes to the
 * win-screen reset and to the horde manager's completion event, and starts the horde whenever a
 * character spawns. Its own list of every player seen lets each one be shown a win screen when the
 * horde completes. Players who arrive before a zone exists wait in ExistingPlayers until
 * HandleLevelBegin sets them up and starts the match.
 */
using System;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

public class BaseHordeModeLevel : BaseLevel
{
	private readonly IWeatherController _weather;
	private readonly IWinScreen _winScreen;
    private readonly List<IPlayerController> _allPlayers  = new List<IPlayerController>();
    public BaseHordeModeLevel(SwordyLevels name,
                               IWeatherController weather,
                               ILevelModel model,
							   IWinScreen winScreen)
	: base(name, weather, model)
	{
		_weather = weather;
		_winScreen = winScreen;
		GameMode = GameModes.Training;
	}

    public void HandleHordeModeComplete(Unit value)
    {
        for (int i = 0; i < _allPlayers.Count; i++)
            _winScreen.ShowWinScreen(_allPlayers[i], 0);
    }

	protected override void HandleLevelBegin()
	{
		if (!LevelStarted)
		{
			Locator.GameState.SetUsingLives(true);
			Subs.Add(_winScreen.WhenReset.Subscribe(HandleLevelComplete));
			Subs.Add(HordeManager.instance.WhenHordeComplete.Subscribe(HandleHordeModeComplete));
			GameManager.Instance.MyCameraModeManager.Overview(OverviewCameraLocation);
			_whenLevelStart.OnNext(Unit.Default);
		}
		// Unlike the setup above, this subscription sits outside the LevelStarted guard and is
		// added on each call.
		Subs.Add(GameManager.Instance.MyCharacterManager.WhenCharacterSpawned.Subscribe(HandleCharacterSpawned));
		if (ExistingPlayers.Count > 0)
		{
			foreach (var existing in ExistingPlayers)
			{
				// The Contains check skips players HandleNewPlayer already added to _allPlayers
				// while they were waiting.
				if (!_allPlayers.Contains(existing))
					_allPlayers.Add(existing);
			}
			SetupExistingPlayers(CurrentZone);
			if (!MatchStarted)
				StartMatch();
		}
	}

	protected override void HandleNewPlayer(IPlayerController player)
	{
		if (CurrentZone != null)
		{
			CurrentZone.SetupNewPlayer(player);
			if (!MatchStarted)
				StartMatch();
		}
		else
		{
			ExistingPlayers.Add(player);
		}
		// Added in both branches, so waiting players are in _allPlayers as well.
		_allPlayers.Add(player);
	}

	public override void StartMatch()
	{
		base.StartMatch();
		GameManager.Instance.MyPlayerManager.AssignPlayersWithCharacters();
		GameManager.Instance.MyCameraModeManager.Standard();
	}

	public override void EndLevelFinal()
	{
		base.EndLevelFinal();
		HordeManager.instance.EndGame();
	}

    private void HandleCharacterSpawned(ICharacterController character)
    {        
        HordeManager.instance.StartGame();
    }
}
