/*
 * Drives a level's lifecycle for its game-mode subclasses. LoadLevel queues the players already
 * present, subscribes to new players and to each weather stream the model enables, then loads the
 * scene; LoadScene finds the view ref, sets up its zone, raises WhenLoaded, applies weather, calls
 * SceneLoaded and only then lets players join. StartLevel must follow a finished load, because it
 * and the later StartMatch, BeginEndingLevel and EndLevelFinal use ViewRef. Every subscription
 * goes into Subs, which UnloadLevel or HandleLevelComplete disposes. Weather values are cached so
 * those that arrive before the view exists can be applied after loading.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;

public abstract class BaseLevel : IBaseLevel, IMenuLocation
{
	public SwordyLevels Name { get; private set; }
	public float LevelProgress { get; protected set; }
	public GameModes GameMode { get; protected set; }
	public Vector3 MenuLocation { get { return Model.MenuLocation; } }
	public bool CharacterDamageEnabled { get { return GetCharacterDamageAllowedState(); } }
	public bool RequestsPlayerInput { get; protected set; }
	/// <summary>
	/// Null until LoadScene has found the view ref.
	/// </summary>
	public Transform OverviewCameraLocation { get { return ViewRef != null ? ViewRef.OverviewCameraLocation : null; } }
	public IObservable<IBaseLevel> WhenComplete { get { return _whenComplete; } }
	public IObservable<UniRx.Unit> WhenLevelStart { get { return _whenLevelStart; } }
	public IObservable<IBaseLevel> WhenLoaded { get { return _whenLoaded; } }

	protected IBaseLevelViewRef ViewRef;
	protected bool LevelStarted;
	protected bool MatchStarted;
	protected ILevelZone CurrentZone;
	protected readonly ILevelModel Model;
	/// <summary>
	/// Last wind, sun and rain values received; wind stays null and sun and rain stay 0 until a
	/// value arrives.
	/// </summary>
	private IWindChangeInfo _windInfo;
	private float _sunInfo;
	private float _rainInfo;
	private readonly IWeatherEvents _weather;

	/// <summary>
	/// Players waiting for a zone; LoadLevel fills it and SetupExistingPlayers empties it.
	/// </summary>
	protected readonly List<IPlayerController> ExistingPlayers = new List<IPlayerController>();
	/// <summary>
	/// Souls appear at (0, 10, 0), ten units above the origin.
	/// </summary>
	protected Vector3 SoulSpawnPos = Vector3.up * 10f;
	protected readonly List<IDisposable> Subs = new List<IDisposable>();
	protected readonly ISubject<IBaseLevel> _whenComplete = new Subject<IBaseLevel>();
    protected readonly ISubject<Unit> _whenLevelStart = new Subject<Unit>();
    private readonly ISubject<IBaseLevel> _whenLoaded = new Subject<IBaseLevel>();

	protected BaseLevel(SwordyLevels name,
						IWeatherEvents weather,
						ILevelModel model)
	{
		Name = name;
		Model = model;
		_weather = weather;
	}

	/// <summary>
	/// A coroutine that only advances while its caller iterates it; it finishes after LoadScene has
	/// run to the end.
	/// </summary>
	public IEnumerator LoadLevel()
	{
		var currentPlayers = GameManager.Instance.MyPlayerManager.GetPlayerList();
		for (int i = 0; i < currentPlayers.Count; i++)
			ExistingPlayers.Add(currentPlayers[i]);
		Subs.Add(GameManager.Instance.MyPlayerManager.WhenNewPlayer.Subscribe(HandleNewPlayer));

		if (Model.WindEnabled)
			Subs.Add(_weather.WhenWindSet.Subscribe(HandleWindValueSet));
		if (Model.SunEnabled)
			Subs.Add(_weather.WhenSunLightValueSet.Subscribe(HandleSunLightValueSet));
		if (Model.RainEnabled)
			Subs.Add(_weather.WhenRainValueSet.Subscribe(HandleRainValueSet));
		yield return Locator.UnityEvents.StartCoroutine(LoadScene());
	}
	
	public void StartLevel()
	{
		Locator.Settings.KillStreakEnabled = Model.KillstreakEnabled;
		Subs.Add(GameManager.Instance.MyPlayerManager.WhenPlayerSoulSpawn.Subscribe(HandleSoulCreated));
		// Souls of players already present move to the level's spawn point before the level-begin
		// logic runs.
		for (int i = 0; i < GameManager.Instance.MyPlayerManager.GetPlayerList().Count; i++)
			GameManager.Instance.MyPlayerManager.GetPlayerList()[i].Soul.SetPosition(SoulSpawnPos);
		// Subclass start logic runs before the zone starts, so players it sets up are in place
		// first.
		HandleLevelBegin();
		ViewRef.LevelZone.StartZone();
	}

	public virtual void BeginEndingLevel()
	{
		if (ViewRef.Music != null)
			ViewRef.Music.HandleLevelComplete();
	}

	public virtual void EndLevelFinal()
	{
		// Both flags are cleared, so the next StartLevel and StartMatch treat the level as fresh.
		MatchStarted = false;
		LevelStarted = false;
		ViewRef.LevelZone.Reset();
	}

	public void UnloadLevel()
	{
		// Disposes every subscription the level made, including those added by subclasses.
		Subs.ForEach(x => x.Dispose());
		Subs.Clear();
	}

	public virtual void StartMatch()
	{
		MatchStarted = true;
		if (ViewRef.Music != null)
			ViewRef.Music.HandleMatchStart();
	}
	public virtual void ForceEndMatch()
	{ }
	public virtual void HandleDropInput(CharacterArm side, float value)
	{ }
	public virtual void HandleActionOne(float value)
	{ }
	public virtual void HandleActionTwo(float value)
	{ }
	public virtual void HandleActionThree(float value)
	{ }
	public virtual void HandleActionFour(float value)
	{ }
	public virtual void HandleLowerAxisInput(Vector2 value)
	{ }

	protected virtual void SceneLoaded()
	{
		CurrentZone = ViewRef.LevelZone;
	}

	protected abstract void HandleLevelBegin();

	/// <summary>
	/// Each queued player is set up in the given zone, and the list is cleared so nobody is set up
	/// twice.
	/// </summary>
	protected virtual void SetupExistingPlayers(ILevelZone zone)
	{
		for (int i = 0; i < ExistingPlayers.Count; i++)
			zone.SetupNewPlayer(ExistingPlayers[i]);
		ExistingPlayers.Clear();
	}

	protected abstract void HandleNewPlayer(IPlayerController player);

	/// <summary>
	/// Called from the win screen or results; it drops all subscriptions before reporting
	/// completion so that no handlers fire afterwards.
	/// </summary>
	protected void HandleLevelComplete(Unit value)
	{
		for (int i = 0; i < Subs.Count; i++)
			Subs[i].Dispose();
		Subs.Clear();
		_whenComplete.OnNext(this);
	}

	protected virtual bool GetCharacterDamageAllowedState()
	{
		return Model.CharacterDamageEnabled;
	}

	private IEnumerator LoadScene()
	{
		// Waits for the async load, so the scene's objects exist for the search below.
		var async = SceneManager.LoadSceneAsync(Model.SceneName);
		yield return async;
		// Takes the first BaseLevelViewRefMB found and casts it to the view-ref interface.
		ViewRef = (IBaseLevelViewRef)UnityEngine.Object.FindObjectOfType(typeof(BaseLevelViewRefMB));
		// Stops the view ref from loading the base scene on its own, since this level loader
		// drives the setup.
		ViewRef.CancelLoadBaseScene();
		ViewRef.LevelZone.Setup();
		// WhenLoaded fires after zone setup, but before weather is applied and before SceneLoaded.
		_whenLoaded.OnNext(this);

		if (ViewRef.Wind != null)
			_weather.SetWindValues(ViewRef.Wind);
		if (ViewRef.Sun != null)
			_weather.SetSunValues(ViewRef.Sun);

		// Reapplies the last weather values received, because values that arrived before the view
		// existed only stored their state.
		if (Model.WindEnabled)
			HandleWindValueSet(_windInfo);
		if (Model.SunEnabled)
			HandleSunLightValueSet(_sunInfo);
		if (Model.RainEnabled)
			HandleRainValueSet(_rainInfo);

		SceneLoaded();
		// Players are only accepted after SceneLoaded has set CurrentZone.
		GameManager.Instance.MyPlayerManager.SetReadyForPlayers(true);
	}

	protected void HandleSoulCreated(IPlayerSoulAssociation info)
	{
		// In expo mode souls only appear once the match has started; otherwise they always appear.
		if ((Locator.GlobalSettings.ExpoMode && MatchStarted) || !Locator.GlobalSettings.ExpoMode)
		{
			info.Soul.CreateView(SoulSpawnPos);
			// Only souls not yet in soul form are moved to the spawn point and spawned.
			if (!info.Soul.SoulForm)
			{
				info.Soul.SetPosition(SoulSpawnPos);
				info.Soul.SoulSpawn();
			}
		}
	}

	/// <summary>
	/// Stores the value, then forwards it to the grass, ocean and cloth views that exist; before
	/// loading only the stored value changes.
	/// </summary>
	private void HandleWindValueSet(IWindChangeInfo info)
	{
		_windInfo = info;
		if (ViewRef != null)
		{
			if (ViewRef.Grass != null)
				ViewRef.Grass.SetWind(info);
			if (ViewRef.Ocean != null)
				ViewRef.Ocean.SetWind(info);
			if (ViewRef.Cloth != null)
				ViewRef.Cloth.SetWind(info);
		}
	}

	/// <summary>
	/// Stores the sun value and, once the view exists, passes it to the sun probes.
	/// </summary>
	private void HandleSunLightValueSet(float value)
	{
		Debug.Log("HandleSunLightValueSet: " + value);
		_sunInfo = value;
		if (ViewRef != null)
		{
			ViewRef.SunProbes.SetValue(value);
		}
	}

	/// <summary>
	/// Stores the rain value and, once the view exists, passes it to the rain view.
	/// </summary>
	private void HandleRainValueSet(float value)
	{
		_rainInfo = value;
		if (ViewRef != null)
		{
			ViewRef.Rain.SetValue(value);
		}
	}
}
