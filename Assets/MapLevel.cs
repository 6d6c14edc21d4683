/*
 * Runs the intermission map level: it forwards menu input to the map's view reference and lets
 * players add or remove bots. It places each joining player in the current zone, and queues
 * players who arrive before a zone exists until the scene has loaded.
 */
using System.Linq;
using Swordy;
using Swordy.Assets.Assets.AnomalyDetection;
using Swordy.Assets.InGame.Figments;
using Swordy.Core;
using Swordy.Ingame.A.ZoneManager;
using Swordy.UI.Transitions;
using UniRx;
using UnityEngine;

public class MapLevel : BaseLevel
{

	private readonly IWeatherController _weather;
	private ICameraController _camera;
	private IMapLevelViewRef _mapViewRef;

	public MapLevel (
		SwordyLevels name,
		IWeatherController weather,
		ILevelModel model,
		ICameraController cameraMain) : base (name, weather, model)
	{
		_weather = weather;
		_camera = cameraMain;
		GameMode = GameModes.Intermission;
		// Souls for this level spawn at (0, -9001, 0).
		SoulSpawnPos = Vector3.down * 9001;
		RequestsPlayerInput = true;
	}

	protected override void HandleLevelBegin()
	{
		// Only the first begin enables bot input, shows the overview camera and announces the
		// level start.
		if (!LevelStarted) {
			Locator.BotCount.InputAllowed(true);
			GameManager.Instance.MyCameraModeManager.Overview(OverviewCameraLocation);
			_whenLevelStart.OnNext(Unit.Default);
		}
	}

	protected override void SceneLoaded()
	{
		base.SceneLoaded();
		// The cast throws if the loaded view reference is not a map one; the input handlers treat
		// a null reference as not loaded yet and ignore input.
		_mapViewRef = (IMapLevelViewRef)ViewRef;
		_mapViewRef.HandleSceneLoaded();
		// Players queued by HandleNewPlayer are set up now; SetupPlayer dereferences CurrentZone,
		// so the zone must be set by this point.
		if (ExistingPlayers.Any()) {
			ExistingPlayers.ForEach(SetupPlayer);
			ExistingPlayers.Clear();
		}
	}

	protected override void HandleNewPlayer(IPlayerController player)
	{
		if (CurrentZone != null) {
			SetupPlayer(player);
		}
		else {
			ExistingPlayers.Add(player);
		}
	}

	private void SetupPlayer(IPlayerController player)
	{
		//Note: Map setup
		CurrentZone.SetupNewPlayer(player);
	}

	public override void HandleDropInput(CharacterArm side, float value)
	{
		if (_mapViewRef != null) {
			_mapViewRef.HandleNavigateInput(side, value);
		}
	}

	public override void HandleActionOne(float value)
	{
		if (_mapViewRef != null) {
			_mapViewRef.HandleActionOne(value);
		}
	}

	public override void HandleActionTwo(float value)
	{
	}

	public override void HandleActionThree(float value)
	{
		Locator.BotCount.RemoveBot(value);
	}

	public override void HandleActionFour(float value)
	{
		Locator.BotCount.AddBot(value);
	}

	public override void HandleLowerAxisInput(Vector2 value)
	{
		if (_mapViewRef != null) {
			_mapViewRef.HandleLowerAxisInput(value);
		}
	}
}
