/*
 * Runs the test arena: it tracks spawned characters and can arm them, and lets players change
 * colour by walking into seven coloured triggers. Joining players are placed in the level zone.
 * Those who arrive before the zone exists, or in expo mode before the match starts, wait in
 * ExistingPlayers until HandleLevelBegin or StartMatch sets them up. Outside expo mode the first
 * player placed starts the match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Swordy;
using Swordy.Assets.InGame.Figments.Equipment.Gauntlet;
using Swordy.Assets.InGame.Figments.Weapons;
using Swordy.Core;
using Swordy.Sportsballs;
using Swordy.Sportsballs.Models;
using Swordy.Sportsballs.Views;
using Swordy.UI.Transitions;
using UniRx;
using UnityEngine;
using Ball = Swordy.Sportsballs.Ball;

public class TestLevel : BaseLevel
{

	private ILevelZone _currentZone;
	private ITestLevelViewRef _testLevelViewRef;
	/// <summary>
	/// Every character spawned while the level runs, added by HandleCharacterSpawned.
	/// </summary>
	private readonly List<ICharacterController> _charactersAll = new List<ICharacterController>();
	private float _colorChangeTimeLast;
	/// <summary>
	/// Seconds of level time that must pass after an accepted colour change before any trigger
	/// accepts another.
	/// </summary>
	private float _colorChangeTimeMin = 0.33f;

	public TestLevel(
		SwordyLevels name,
		IWeatherController weather,
		ILevelModel model) : base(name, weather, model)
	{
	}

	protected override void HandleLevelBegin()
	{
		// First-begin setup: lives off, overview camera unless in expo mode, start signal and
		// sound, and a spawn subscription kept in Subs.
		if (!LevelStarted) {
			Locator.GameState.SetUsingLives(false);
			if (!Locator.GlobalSettings.ExpoMode) {
				GameManager.Instance.MyCameraModeManager.Overview(OverviewCameraLocation);
			}
			_whenLevelStart.OnNext(Unit.Default);
			Locator.Audio.PlaySound("UI/Deathmatch/MatchStart");
			Subs.Add(GameManager.Instance.MyCharacterManager.WhenCharacterSpawned.Subscribe(HandleCharacterSpawned));
		}
		//For when we have a persistant router but we are going into a different mode
		if(!Locator.GlobalSettings.ExpoMode) {	
			// Outside expo mode, queued players are placed and given their soul association on
			// every begin, and the first such flush starts the match.
			if(ExistingPlayers.Any()) {
				ExistingPlayers.ForEach(player => {
					_currentZone.SetupNewPlayer(player);
					HandleSoulCreated(new PlayerSoulAssociation(player, player.Soul));
				});
				ExistingPlayers.Clear();
				if (!MatchStarted) {
					StartMatch();
				}
			}
		}
	}

	protected override void SceneLoaded()
	{
		// The colour triggers are wired on each scene load; each lambda binds its trigger to the
		// matching colour.
		_testLevelViewRef = (ITestLevelViewRef)ViewRef;
		_currentZone = ViewRef.LevelZone;
		_testLevelViewRef.ColorChangeTriggerMagenta.WhenEntered.Subscribe(x => 
			{HandleColorTriggerEnter(x, CharacterVisualOptions.Magenta);});
		_testLevelViewRef.ColorChangeTriggerPurple.WhenEntered.Subscribe(x => 
			{HandleColorTriggerEnter(x, CharacterVisualOptions.Purple);});
		_testLevelViewRef.ColorChangeTriggerBlue.WhenEntered.Subscribe(x => 
			{HandleColorTriggerEnter(x, CharacterVisualOptions.Blue);});
		_testLevelViewRef.ColorChangeTriggerGreen.WhenEntered.Subscribe(x => 
			{HandleColorTriggerEnter(x, CharacterVisualOptions.Green);});
		_testLevelViewRef.ColorChangeTriggerYellow.WhenEntered.Subscribe(x => 
			{HandleColorTriggerEnter(x, CharacterVisualOptions.Yellow);});
		_testLevelViewRef.ColorChangeTriggerOrange.WhenEntered.Subscribe(x => 
			{HandleColorTriggerEnter(x, CharacterVisualOptions.Orange);});
		_testLevelViewRef.ColorChangeTriggerRed.WhenEntered.Subscribe(x => 
			{HandleColorTriggerEnter(x, CharacterVisualOptions.Red);});
	}

	private void HandleColorTriggerEnter(
		Collider collider, 
		CharacterVisualOptions color)
	{
		// The cooldown is shared by all triggers and players: with the last change at 10.0 s, an
		// entry at 10.2 s is ignored and one at 10.4 s is accepted.
		if (_colorChangeTimeLast + _colorChangeTimeMin < Time.timeSinceLevelLoad &&
			collider.gameObject.layer == GameConfig.CharacterLayer) {
			var character = GameManager.Instance.MyCharacterManager.GetCharacter (collider.gameObject);
			if (character != null) {
				_colorChangeTimeLast = Time.timeSinceLevelLoad;
				var player = GameManager.Instance.MyPlayerManager.GetPlayer (character);
				// The current option is released first, so asking for the player's own colour
				// finds it available.
				GameManager.Instance.MyPlayerManager.VisualOptions.UnuseOption(player.VisualOption.Name);
				var newOption = GameManager.Instance.MyPlayerManager.VisualOptions.GetIfAvailable(color);
				// A colour already used by another player yields null; the player then keeps their
				// old option, which is taken again.
				if (newOption != null) {
					player.SetVisualOption (newOption);
					GameManager.Instance.MyPlayerManager.VisualOptions.UseOption(
						newOption.Name,
						player.Id);
				} else if (player.VisualOption.Name != CharacterVisualOptions.Null) {
					// An old option named Null is not claimed again.
					GameManager.Instance.MyPlayerManager.VisualOptions.UseOption(player.VisualOption.Name, player.Id);
				}
			}
		}
	}
	public override void EndLevelFinal()
	{
		base.EndLevelFinal();
		// Clearing the flag and the queue makes the next level begin start a fresh match.
		MatchStarted = false;
		ExistingPlayers.Clear();
	}

	protected override void HandleNewPlayer(IPlayerController player)
	{
		// This is the same as: a zone exists, and either expo mode is off or the match has already
		// started; in expo mode, players wait in the queue until StartMatch.
		if ((_currentZone != null && !Locator.GlobalSettings.ExpoMode) ||
		    (_currentZone != null && Locator.GlobalSettings.ExpoMode && MatchStarted)) {
			_currentZone.SetupNewPlayer(player);
			if (!MatchStarted && !Locator.GlobalSettings.ExpoMode) {
				StartMatch();
			}
		}
		else {
			ExistingPlayers.Add(player);
		}
	}

	public override void StartMatch()
	{
		// Queued players are placed in the zone here without the soul association that
		// HandleLevelBegin adds.
		if (ExistingPlayers.Any()) {
			ExistingPlayers.ForEach(player => {
				_currentZone.SetupNewPlayer(player);
			});
			ExistingPlayers.Clear();
		}
		MatchStarted = true;
		GameManager.Instance.MyPlayerManager.AssignPlayersWithCharacters();
		if (!Locator.GlobalSettings.ExpoMode) {
			GameManager.Instance.MyCameraModeManager.Standard();
		}
		ViewRef.Music.HandleMatchStart();
	}

	private void HandleCharacterSpawned(ICharacterController character)
	{
		_charactersAll.Add(character);
		// With armour enabled, each new character gets seven pieces: both shoulders, both lower
		// arms, the torso and both lower legs.
		if (Locator.GlobalSettings.Armour) {
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.ShoulderRight));
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.ShoulderLeft));
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.ArmRightLower));
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.ArmLeftLower));
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.Torso));
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.LegRightLower));
			character.GiveEquipment(GameManager.Instance.MyArmorFactory.GetArmour(CharacterBodyLocation.LegLeftLower));
		}
	}

	void SetupExistingPlayer(IPlayerController player)
	{
		_currentZone.SetupNewPlayer(player);
		HandleSoulCreated(new PlayerSoulAssociation(player, player.Soul));
	}
}
