/*
 * Runs a deathmatch round on top of BaseLevel, scoring either by lives (last man standing) or by
 * kills, as chosen in the game state. The first call to HandleLevelBegin wires reactive
 * subscriptions into the inherited Subs collection for the end condition, match progress,
 * character spawns and win-screen or results completion. Players who join before a zone exists are
 * held in ExistingPlayers until setup can run. The end checks and ForceEndMatch all lead to
 * HandleEndMatch. The _matchCompleted flag lets that method act once per level and turns damage
 * off, until EndLevelFinal clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class BaseDeathmatchLevel : BaseLevel
{
	private readonly IWeatherController _weather;
	private readonly IPlayerManagerStatistics _playerStats;
	private readonly IMatchResults _results;
	private IDeathmatchLevelViewRefMB _deathmatchViewRef;
	private bool _matchCompleted;
	private readonly IWinScreen _winScreen;
	private const float WinScreenTime = 5f;

	public BaseDeathmatchLevel(SwordyLevels name,
							   IWeatherController weather,
							   IPlayerManagerStatistics playerStats,
							   ILevelModel model,
							   IMatchResults results,
							   IWinScreen winScreen)
		: base(name, weather, model)
	{
		_weather = weather;
		_playerStats = playerStats;
		_results = results;
		_winScreen = winScreen;
		GameMode = GameModes.Deathmatch;
	}

	protected override void SceneLoaded()
	{
		base.SceneLoaded();
		// The cast throws InvalidCastException if the scene's view reference does not implement
		// IDeathmatchLevelViewRefMB; the input handlers below rely on this field being set here.
		_deathmatchViewRef = (IDeathmatchLevelViewRefMB)ViewRef;
		_results.SetLocator(ViewRef.ResultsLocation);
		_results.SetLevelView(_deathmatchViewRef);
	}

	protected override void HandleLevelBegin()
	{
		// One-time setup is guarded by LevelStarted; the waiting-player block after it runs on
		// every call.
		if (!LevelStarted)
		{
			// Lives are only tracked in LastManStanding mode; MostKills rounds play without them.
			Locator.GameState.SetUsingLives(Locator.GameState.DeathmatchType == DeathmatchType.LastManStanding);
			Subs.Add(_winScreen.WhenReset.Subscribe(HandleLevelComplete));
			Subs.Add(_results.WhenComplete.Subscribe(HandleLevelComplete));
			if (!Locator.GlobalSettings.ExpoMode)
				GameManager.Instance.MyCameraModeManager.Overview(OverviewCameraLocation);
			_whenLevelStart.OnNext(Unit.Default);
			Locator.Audio.PlaySound("UI/Deathmatch/MatchStart");

			var lifeAndKillstreakMatchProgress = new LifeAndKillstreakMatchProgress(_playerStats);
			Subs.Add(lifeAndKillstreakMatchProgress.WhenMatchProgressChange.Subscribe(HandleMatchProgressChanged));

			// Exactly one end-condition stream is subscribed, matching the mode chosen for this
			// round.
			if (Locator.GameState.DeathmatchType == DeathmatchType.LastManStanding)
				Subs.Add(GameManager.Instance.MyPlayerManager.WhenPlayerDeath.Subscribe(GameOverCheck_LastManStanding));
			else if (Locator.GameState.DeathmatchType == DeathmatchType.MostKills)
				Subs.Add(GameManager.Instance.MyPlayerManager.WhenKillStreakChange.Subscribe(GameOverCheck_MostKills));
			else Debug.LogError("Not handled: " + Locator.GameState.DeathmatchType);

			// Weather starts calm at progress 0 and is driven by HandleMatchProgressChanged from
			// then on.
			_weather.SetWeatherCalcValue(0);
			ViewRef.Music.HandleLevelBegin();
			Subs.Add(GameManager.Instance.MyCharacterManager.WhenCharacterSpawned.Subscribe(HandleCharacterSpawned));
		}
		// In expo mode waiting players are not set up here, and joining does not start the match.
		if (!Locator.GlobalSettings.ExpoMode)
		{
			if (ExistingPlayers.Count > 0)
			{
				SetupExistingPlayers(CurrentZone);
				if (!MatchStarted)
					StartMatch();
			}
		}
	}

	public override void EndLevelFinal()
	{
		base.EndLevelFinal();
		// Resetting _matchCompleted lets the next level's HandleEndMatch run again.
		ExistingPlayers.Clear();
		_results.MyDestroy();
		_matchCompleted = false;
		Locator.AiPlayerManager.EndGame();
	}

	protected override void HandleNewPlayer(IPlayerController player)
	{
		// A player is set up immediately only when a zone exists and either expo mode is off or
		// the expo match is already running; in every other case they wait in ExistingPlayers.
		if (CurrentZone != null && !Locator.GlobalSettings.ExpoMode || (CurrentZone != null && Locator.GlobalSettings.ExpoMode && MatchStarted))
		{
			SetupPlayer(player);
			if (!MatchStarted && !Locator.GlobalSettings.ExpoMode)
				StartMatch();
		}
		else
		{
			ExistingPlayers.Add(player);
		}
	}

	protected override bool GetCharacterDamageAllowedState()
	{
		// Once a winner is decided, damage stays off even if the model enables it.
		if (_matchCompleted)
			return false;
		return Model.CharacterDamageEnabled;
	}

	private void SetupPlayer(IPlayerController player)
	{
		CurrentZone.SetupNewPlayer(player);
		Subs.Add(player.Input.Device.WhenLowerAxis.Subscribe(HandleLowerAxisInput));

		// Both grab buttons are forwarded as navigation input on the view, tagged with the arm
		// they came from.
		Subs.Add(player.Input.Device.WhenLeftGrab.Subscribe(x => HandleDropInput(CharacterArm.Left, x)));
		Subs.Add(player.Input.Device.WhenRightGrab.Subscribe(x => HandleDropInput(CharacterArm.Right, x)));
		Subs.Add(player.Input.Device.WhenActionOne.Subscribe(HandleActionOne));
	}

	protected override void SetupExistingPlayers(ILevelZone zone)
	{
		for (int i = 0; i < ExistingPlayers.Count; i++)
			SetupPlayer(ExistingPlayers[i]);
		// Clearing the list prevents a later call from subscribing the same players' inputs a
		// second time.
		ExistingPlayers.Clear();
	}

	public override void StartMatch()
	{
		// Waiting players get their zone setup and input subscriptions before the base match start
		// and character assignment.
		if (ExistingPlayers.Count > 0)
		{
			SetupExistingPlayers(CurrentZone);
		}
		base.StartMatch();
		GameManager.Instance.MyPlayerManager.AssignPlayersWithCharacters();
		if (!Locator.GlobalSettings.ExpoMode)
			GameManager.Instance.MyCameraModeManager.Standard();
		Locator.AiPlayerManager.StartMatch();
	}

	public override void ForceEndMatch()
	{
		// Forces a single winner by taking the highest lives or kill total. Because the comparison
		// is strict, ties go to the earlier player in AllPlayers: lives 2, 3, 3 pick the second
		// player.
		IList<IPlayerController> players = _playerStats.AllPlayers.ToList();
		if (Locator.GameState.DeathmatchType == DeathmatchType.LastManStanding)
		{
			if (players.Count > 0)
			{
				IPlayerController _highest = players[0];
				for (int i = 0; i < _playerStats.AllPlayers.Count(); i++)
				{
					if (players[i].Statistics.Lives > _highest.Statistics.Lives)
					{
						_highest = players[i];
					}
				}
				HandleEndMatch(new[] { _highest });
			} else
			{
				// With no players, null becomes an empty winner list in HandleEndMatch, so no win
				// screen is shown.
				HandleEndMatch(null);
			}
		}
		else if (Locator.GameState.DeathmatchType == DeathmatchType.MostKills)
		{
			if (players.Count > 0)
			{
				IPlayerController _highest = players[0];
				for (int i = 0; i < _playerStats.AllPlayers.Count(); i++)
				{
					if (players[i].Statistics.KillTotal > _highest.Statistics.KillTotal)
					{
						_highest = players[i];
					}
				}
				HandleEndMatch(new[] { _highest });
			} else
			{
				HandleEndMatch(null);
			}
		}
		else Debug.LogError("Not handled: " + Locator.GameState.DeathmatchType);
	}

	private void HandleMatchProgressChanged(float value)
	{
		LevelProgress = value;
		_weather.SetWeatherCalcValue(value);
		ViewRef.Music.SetProgressValue(value);
	}

	private void GameOverCheck_LastManStanding(IPlayerController value)
	{
		// Ending is only checked once more than 40% of all lives have been lost overall, then only
		// when exactly one player still has lives.
		if (_playerStats.PlayerCount() >= 1 && _playerStats.LifeTotalOverallPercentage() > 0.4f)
		{
			var livePlayers = _playerStats.PlayersWithLives().ToArray();
			if (livePlayers.Length == 1)
				HandleEndMatch(livePlayers);
		}
	}

	private void GameOverCheck_MostKills(IPlayerKillstreakAssociation value)
	{
		// Uses >=, so reaching the target exactly ends the match: with 10 kills to win, the tenth
		// kill triggers it. Only the player in the changed association is checked.
		if (value.Player.Statistics.KillTotal >= Locator.GameState.DeathmatchKillsToWin)
		{
			HandleEndMatch(new[] { value.Player });
		}
	}

	private void HandleEndMatch(IPlayerController[] winningPlayers)
	{
		// The guard makes repeated end triggers, such as a forced end after a natural one, do
		// nothing.
		if (!_matchCompleted)
		{
			if (winningPlayers == null)
				winningPlayers = new IPlayerController[0];
			_matchCompleted = true;
			_weather.SetWeatherCalcValue(0f);
			Locator.AiPlayerManager.EndMatch();
			// Non-winners are every player minus the winners, so with no winners every player is a
			// non-winner in the results.
			var nonWinners = _playerStats.AllPlayers.ToList();
			for (int i = 0; i < winningPlayers.Count(); i++)
			{
				nonWinners.Remove(winningPlayers[i]);
				// Each winner gets a win screen with no delay; its reset event later feeds
				// HandleLevelComplete.
				_winScreen.ShowWinScreen(winningPlayers[i], 0f);
			}
			if (Locator.GlobalSettings.ShowMatchResults)
			{
				_results.HandleMatchComplete(_playerStats.AllPlayers.ToArray(), winningPlayers.ToArray(), nonWinners.ToArray());
			}
			ViewRef.Music.HandleMatchComplete();
		}
	}

	private void HandleCharacterSpawned(ICharacterController character)
	{
		// With armour enabled, every spawned character receives seven pieces covering shoulders,
		// lower arms, torso and lower legs.
		if (Locator.GlobalSettings.Armour)
		{
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.ShoulderRight));
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.ShoulderLeft));
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.ArmRightLower));
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.ArmLeftLower));
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.Torso));
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.LegRightLower));
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.LegLeftLower));
		}
	}

	private void HandleDropInput(CharacterArm side, float value)
	{
		_deathmatchViewRef.HandleNavigateInput(side, value);
	}

	private void HandleActionOne(float value)
	{
		_deathmatchViewRef.HandleActionOne(value);
	}
	
	private void HandleLowerAxisInput(Vector2 value)
	{
		_deathmatchViewRef.HandleLowerAxisInput(value);
	}
}
