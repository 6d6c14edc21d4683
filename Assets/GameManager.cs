/*
 * Builds the game's services when the scene starts, wires them together through reactive
 * subscriptions, and drives level loading and resetting for the whole session. Awake keeps a
 * single instance alive across scene loads and creates the audio, pause-menu and weather objects
 * under it. Start calls Initialize, which constructs managers in dependency order: locator
 * services first, then characters, players, menus and levels, with settings last. ResetToLevel,
 * HandleResetRequest and RematchResetLevel all run ResetRoutine, which tears the match down,
 * reloads the "Base" scene and chains into StartLevel. Update polls input and refreshes points of
 * interest and the camera each frame.
 */
using Assets.Components.Effects.Blood;
using Assets.Components.Objects.Feather;
using Assets.Components.Objects.PickupItems.Feathers;
using Assets.Components.Objects.PickupItems.UsableItems.Items;
using Assets.Components.System.Console.PlayersDeviceDebug;
using Assets.Components.System.Menu.ExpoModeControlsMenu;
using Fabric;
using InControl;
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using UnityEngine.CrashLog;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The entry point to the game
/// </summary>
[RequireComponent(typeof(UnityEvents))]
class GameManager : MonoBehaviour
{
    #region Members

    #region Serialized
    /// <summary>
    /// Must be assigned in the Inspector: StartLevel calls SetActive on it with no null check,
    /// showing it during the level load and hiding it afterwards.
    /// </summary>
    [SerializeField]
    private GameObject _loadingVisual = null;
    #endregion Serialized

    #region Properties
    /// <summary>
    /// Gets the overlay lighting transform used for UI.
    /// </summary>
    public Transform UiLightingOverride
    {
        // Returns this object's own transform; Initialize passes it to CharacterTutorialManager as
        // its lighting override.
        get { return this.transform; } 
    }

    public ICharacterManager MyCharacterManager
    {
        get { return this._characterManager; }
    }

    public AbstractPlayerManager MyPlayerManager
    {
        get { return this._playerManager; }
    }

    public CameraModeManager MyCameraModeManager
    {
        get { return this._cameraModeManager; }
    }

    public ILevelManager MyLevelManager
    {
        get { return this._levelManager; }
    }

    public IWeaponFactory MyWeaponFactory
    {
        get { return this._weaponFactory; }
    }

    public IItemFactory MyItemFactory
    {
        get { return this._itemFactory; }
    }

    public ISoulManager MySoulManager
    {
        get { return this._soulManager; }
    }

    public IArmourFactory MyArmorFactory
    {
        get { return this._armorFactory; }
    }

    public ITimeController MyTimeController
    {
        get { return this._timeController; }
    }

    public CorpseManager CorpseManager
    {
        get { return this._corpseManager; }
    }

    /// <summary>
    /// Set by the first GameManager to run Awake; any later instance that finds a different live
    /// Instance destroys itself.
    /// </summary>
    public static GameManager Instance { get; private set; }
    #endregion Properties

    #region Public
    // Used to do camera movement stuff
    public ICameraController CameraMain = new CameraController();
    #endregion Public

    #region Private
    // Used to do camera movment stuff to do with characters overtime
    private readonly CharacterCamera _charCamera = new CharacterCamera();

    // Used to manage points of interest in the game
    public IPointOfInterestController PoiController;

    // Manages the players in the game
    private AbstractPlayerManager _playerManager;

    /// <summary>
    /// Created in SetupLocator; Initialize reads services such as Locator.Audio and
    /// Locator.GlobalSettings only after SetupLocator has registered them, so that call must come
    /// first.
    /// </summary>
    private ILocator _locator;
    private IAudioTimeSpeedController _timeSpeed;

    private ICrownManager _crownManager;
    private ICharacterManager _characterManager;
    private ILevelManager _levelManager;
    private IMenuManager _menuManager;
    private IGameSettingsStorage _settingsStore;
    private readonly CorpseManager _corpseManager = new CorpseManager();
    private WinScreen _winScreen;
    private CharacterTutorialManager _characterTutorialManager;
    private CameraModeManager _cameraModeManager;
    private ITribeMaskFactory _tribeMaskFac;
    private ISoulManager _soulManager;
    private GameObject _sfxAudioManager;
    private IWeatherController _weather;
    private PauseMenuView _pauseMenu;
    private TimeController _timeController;
    private GameSettingsViewModel _settingsVm;
    private TerminalViewModel _terminalVm;
    private TerminalController _terminalController;
    private DevConsoleController _devConsoleController;
    private WalletManager _walletManager;
    private PlayerManagerStatistics _playerStatistics;
    private CurrentGameStateMB _gameState;
    private DebugInput _debugInput;
    private IInputDeviceManager _inputDeviceManager;
    private IWeaponFactory _weaponFactory;
    private IArmourFactory _armorFactory;
    private IItemFactory _itemFactory;
    private Transform _tempContainer;
    private IFeatherKillArrangementManager _featherArrangement;
    /// <summary>
    /// Set true at the start of ResetRoutine and cleared in StartLevel once LoadLevel finishes;
    /// while it is true, all three reset entry points return without doing anything.
    /// </summary>
    private bool _levelLoadInProgress;
    private IFeatherManager _featherManager;
    /// <summary>
    /// The level StartLevel loads. ResetToLevel, OverrideLevelLoad or Start write it, while
    /// HandleResetRequest and RematchResetLevel leave it unchanged, so they reload the same level.
    /// </summary>
    private SwordyLevels _selectedLevel;
    /// <summary>
    /// When OverrideLevelLoad sets this before Start resumes after its first yield, Start keeps the
    /// overridden _selectedLevel instead of FirstLevelToLoad.
    /// </summary>
    private bool _overrideLevelLoad;

    #endregion Private

    #endregion Members


    /// <summary>
    /// Unity method to do initial start off set up
    /// </summary>
    public void Awake()
    {
        // Unity's == treats a destroyed object as null, so once the old instance has been
        // destroyed (as HandleNoInputAfterTime does), a new GameManager can take over Instance.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            // Keeps this object and everything parented to it (audio, pause menu, weather,
            // containers) alive through the SceneManager.LoadScene calls in ResetRoutine.
            DontDestroyOnLoad(gameObject);

            // Fields start null on a fresh instance; these checks stop a second copy of each child
            // from being created if Awake runs again on the same object.
            if (_sfxAudioManager == null)
            {
                _sfxAudioManager = Instantiate(ResourceDumpMB.Instance.AudioManager);
                _sfxAudioManager.transform.parent = transform;
            }

            if (_pauseMenu == null)
            {
                _pauseMenu = Instantiate(ResourceDumpMB.Instance.PauseMenuPrefab);
                _pauseMenu.transform.parent = transform;
            }

            if (_weather == null)
            {
                _weather = Instantiate(ResourceDumpMB.Instance.Weather);
                _weather.SetParent(this.transform);                
            }
        }
    }

    /// <summary>
    /// Custom Initialize method - handles all setup
    /// </summary>
    private void Initialize()
    {
        CrashReporting.Init("YOUR_CRASH_REPORTING_APP_ID", string.Empty, string.Empty);
        _timeController = new TimeController();
        // SetupCamera creates PoiController, which SetupCameraModeManager, SetupLevelManager and
        // the character camera all receive later, so it must run before them.
        SetupCamera();
        _soulManager = new SoulManager();
        _settingsVm = (GameSettingsViewModel)ScriptableObject.CreateInstance(typeof(GameSettingsViewModel));
        _itemFactory = new ItemFactory(ResourceDumpMB.Instance, ResourceDumpMB.Instance.MaterialResources);
        _weaponFactory = new WeaponFactory(ResourceDumpMB.Instance.WeaponResources, ResourceDumpMB.Instance.MaterialResources, new WeaponAudio());
        // The weapon factory and time controller must already exist because the locator stores
        // them. SetupLocator also fetches _gameState, which PlayerManager and _gameState.Setup
        // need further down.
        SetupLocator(ref _weaponFactory, ref _timeController);
        _weather.SetAirSound(new AirSoundController(Locator.Audio, ResourceDumpMB.Instance.MainCamera.transform));

        _debugInput = new DebugInput();

        _debugInput.WhenSlowTime.Subscribe(x =>
        {
            _timeController.SetSlowmoEnabled(true);
        });

        _debugInput.WhenNormalTime.Subscribe(x =>
        {
            _timeController.SetSlowmoEnabled(false);
        });

        _debugInput.WhenTogglePauseTime.Subscribe(x =>
        {
            // Only a Time.timeScale of exactly 0 counts as frozen; any other scale, slow motion
            // included, is frozen by this toggle.
            if (Time.timeScale == 0)
                _timeController.Unfreeze();
            else
                _timeController.Freeze();
        });

        _walletManager = new WalletManager();

        if (Locator.Materials == null)
            Debug.Log("Main: Locator.Materials = " + Locator.Materials);

        // The wallet manager passed here is the same one given to CrownManager below, so both work
        // on shared wallet state.
        _characterManager = new CharacterManager(new CharacterFactory(Locator.Materials, _weaponFactory, Locator.GlobalSettings.PickupScheme), _walletManager, _debugInput);

        _crownManager = new CrownManager(_walletManager);
        _playerStatistics = new PlayerManagerStatistics();

        _characterTutorialManager = new CharacterTutorialManager(ResourceDumpMB.Instance.MainCamera, CameraMain.ScreenSpaceContainer, UiLightingOverride);
        _characterTutorialManager.SetActive(Locator.GlobalSettings.Tutorials);

        Locator.GameState.CurrentGuiEventSystem = gameObject.GetComponent<EventSystem>();

        _inputDeviceManager = new SwordyInputDeviceManager_InControl();
        _featherManager = new FeatherManager(transform);
        // Depends on _gameState from SetupLocator and on the feather manager created just above.
        _playerManager = new PlayerManager(_inputDeviceManager, new VisualOptionManager(), _playerStatistics, _gameState, _characterTutorialManager, _featherManager);
        _playerManager.WhenNoInput.Subscribe(HandleNoInputAfterTime);
        SetupCameraModeManager();

        _menuManager = new MenuManager(_playerManager, _pauseMenu, new ExpoModeControlsMenuController());
        // The expo-mode subscription is made only if ExpoMode is on during Initialize. The lambda
        // reads _levelManager when the event fires, so it sees the manager that SetupLevelManager
        // assigns later.
        if (Locator.GlobalSettings.ExpoMode)
        {
            _menuManager.WhenExpoModeControlsMenuComplete.Subscribe(x =>
            {
                _levelManager.Current.StartMatch();
            });
        }

        _locator.SetMenuManager(_menuManager);
        if (Locator.GlobalSettings.DevConsole)
        {
            _devConsoleController = new DevConsoleController(_settingsVm, new PlayerDeviceDebug(_inputDeviceManager), transform);
            _debugInput.WhenDevConsoleToggle.Subscribe(x =>
            {
                _devConsoleController.ToggleVisibility();
            });
        }

        _armorFactory = new ArmourFactory();

        // Levels take the character, weapon, statistics, crown and tutorial managers and
        // PoiController, so this call waits until all of them exist. _gameState.Setup then
        // receives the new level manager.
        SetupLevelManager();
        _gameState.Setup(_debugInput, _levelManager, _playerManager, _inputDeviceManager, Locator.GlobalSettings);

        _levelManager.WhenLevelStarted.Subscribe(x =>
        {
            _gameState.StartGame();
        });

        // Resets can come from the level manager, from debug input, or from the settings view
        // model in SetupSettings, and all of them go through HandleResetRequest and its
        // in-progress guard.
        _levelManager.WhenReset.Subscribe(HandleResetRequest);
        _levelManager.WhenLevelComplete.Subscribe(HandleLevelComplete);

        _debugInput.WhenReset.Subscribe(HandleResetRequest);

        _timeSpeed = new AudioTimeSpeedController(ResourceDumpMB.Instance.AudioMixer, _timeController);

        _charCamera.SetupCharacterHandling(PoiController, _characterManager);

        SetupSettings(_settingsVm, _timeController, _weaponFactory);
    }

    /// <summary>
    /// Connects each settings stream to the system it drives. The PlayerPrefs-backed store is
    /// created only after all subscriptions are in place.
    /// </summary>
    private void SetupSettings(IGameSettingsViewModel settingsVm, ITimeController time, IWeaponFactory weaponFactory)
    {
        settingsVm.WhenOverrideWeatherEnabled.Subscribe(_weather.SetOverrideEnabled);
        settingsVm.WhenOverrideWeatherValueSet.Subscribe(_weather.SetOverrideValue);
        settingsVm.WhenWeaponDamageDebugEnabled.Subscribe(x => Locator.Settings.ShowDamageDebug = x);
        settingsVm.WhenQualitySet.Subscribe(x =>
        {
            if (x == GraphicsQuality.Low)
            {
                // The quality level indices run opposite to GraphicsQuality: Low maps to 2, Medium
                // to 1 and High to 0. The second argument applies expensive changes immediately.
                // Any other GraphicsQuality value changes nothing.
                QualitySettings.SetQualityLevel(2, true);
                _weather.Rain.UpdateMaxRain(Locator.Settings.WeatherMaxRainParticlesLow);
            }
            else if (x == GraphicsQuality.Medium)
            {
                QualitySettings.SetQualityLevel(1, true);
                _weather.Rain.UpdateMaxRain(Locator.Settings.WeatherMaxRainParticlesMed);
            }
            else if (x == GraphicsQuality.High)
            {
                QualitySettings.SetQualityLevel(0, true);
                _weather.Rain.UpdateMaxRain(Locator.Settings.WeatherMaxRainParticlesHigh);
            }
        });

        settingsVm.WhenRainParticleCountSet.Subscribe(x =>
        {
            // The rain setting scales the High maximum; for example, 0.5 gives half of
            // WeatherMaxRainParticlesHigh.
            _weather.Rain.UpdateMaxRain(x * Locator.Settings.WeatherMaxRainParticlesHigh);
        });

        settingsVm.WhenSlowmoEnabled.Subscribe(time.SetSlowmoEnabled);
        settingsVm.WhenSlowmoValueSet.Subscribe(time.SetSlowmoSpeed);
        settingsVm.WhenTutorialBubbleEnabled.Subscribe(_characterTutorialManager.SetActive);
        settingsVm.WhenResetLevelRequest.Subscribe(HandleResetRequest);
        // Loads the chosen level with resetAllPlayers left at false.
        settingsVm.WhenLoadLevelRequest.Subscribe(x => ResetToLevel(x));
        settingsVm.WhenElementalWeaponsEnabled.Subscribe(weaponFactory.SetElementalWeaponsEnabled);
        _settingsStore = new GameSettingsStoragePlayerPrefs(settingsVm);
    }

    private void SetupLocator(ref IWeaponFactory weaponFactory, ref TimeController time)
    {
        _locator = new Locator();
        _locator.SetScreenResolution(new ScreenResolutionController());
        _locator.SetGlobalSettings(GetComponent<GlobalGameSettingsMB>());
        _gameState = GetComponent<CurrentGameStateMB>();
        _locator.SetGameState(_gameState);
        _locator.SetAudio(new FabricAudioManager());
        _locator.SetGameSettings(new GameSettings());
        _locator.SetUnityEvents(gameObject.GetComponent<UnityEvents>());
        _locator.SetWeaponFactory(weaponFactory);
        _locator.SetMaterialVisualManager(ResourceDumpMB.Instance.MaterialResources);
        _locator.SetBloodFactory(new BloodFactory(transform));
        _locator.SetBotCount(new BotCount());
        _locator.SetAiPlayerManager(new AiPlayerManager());
        // Called after _locator is created because it registers the new containers with it.
        ResetTemporaryContainers();
        
        _locator.SetMaterialTools(ResourceDumpMB.Instance.MaterialTools);
        _locator.SetCalc(new Calc());
        _locator.SetTime(time);
        _locator.SetImgurUpload(new ImgurUpload("YOUR_IMGUR_CLIENT_ID"));
    }

    /// <summary>
    /// Destroys the previous TempContainer together with its trail, weapon and character children,
    /// then builds fresh ones and registers each with the locator. Unity's Destroy takes effect at
    /// the end of the frame.
    /// </summary>
    private void ResetTemporaryContainers()
    {
        if (_tempContainer != null)
        {
            Destroy(_tempContainer.gameObject);
        }

        _tempContainer = new GameObject("TempContainer").transform;
        _tempContainer.parent = transform;
        var trailContainer = new GameObject("TrailContainer").transform;
        trailContainer.parent = _tempContainer;
        _locator.SetTrailContainer(trailContainer);
	    
	    var weaponContainer = new GameObject("WeaponContainer").transform;
	    weaponContainer.parent = _tempContainer;
	    _locator.SetWeaponContainer(weaponContainer);

        var characterContainer = new GameObject("CharacterContainer").transform;
        characterContainer.parent = _tempContainer;
        _locator.SetCharacterContainer(characterContainer);

        var soulContainer = new GameObject("SoulContainer").transform;
        // The soul container is parented directly to this object rather than to TempContainer, so
        // the next reset's Destroy does not remove it.
        soulContainer.parent = this.transform;
        _locator.SetSoulContainer(soulContainer);
    }

    /// <summary>
    /// Gets the level manager and primes it with levels ready to go.
    /// Will probably be loaded on demand in the future
    /// </summary>
    private void SetupLevelManager()
    {
        _tribeMaskFac = new TribeMaskFactory();
        // On the first call _levelManager is still null, so nothing is cleared. Later calls empty
        // the old manager before it is replaced.
        if (_levelManager != null)
            _levelManager.ClearAllLevels();

        _featherArrangement = new FeatherKillArrangement(_featherManager);
        _winScreen = new WinScreen();
        _levelManager = new LevelManager();

        _levelManager.AddLevel(new BaseSportsballLevel(SwordyLevels.ForrestSportsball, _weather, new ForrestSportsballModel(), PoiController, _characterManager, _weaponFactory, _tribeMaskFac, _winScreen));
        // Each deathmatch arena gets its own DeathmatchResults and MatchResultsView, while all of
        // them share one feather arrangement, crown manager and win screen.
        _levelManager.AddLevel(new BaseDeathmatchLevel(SwordyLevels.OctopusArena, _weather, _playerStatistics, new OctopusDeathmatchModel(), new DeathmatchResults(new MatchResultsView(_featherArrangement), _characterManager, CameraMain, _characterTutorialManager, _crownManager, 4f, 0.75f), _winScreen));
        _levelManager.AddLevel(new BaseDeathmatchLevel(SwordyLevels.BlackPeakArena, _weather, _playerStatistics, new BlackPeakDeathmatchModel(), new DeathmatchResults(new MatchResultsView(_featherArrangement), _characterManager, CameraMain, _characterTutorialManager, _crownManager, 4f, 0.75f), _winScreen));
        _levelManager.AddLevel(new BaseDeathmatchLevel(SwordyLevels.WhitePeakArena, _weather, _playerStatistics, new WhitePeakDeathmatchModel(), new DeathmatchResults(new MatchResultsView(_featherArrangement), _characterManager, CameraMain, _characterTutorialManager, _crownManager, 4f, 0.75f), _winScreen));
        _levelManager.AddLevel(new BaseDeathmatchLevel(SwordyLevels.LudusDeathmatch, _weather, _playerStatistics, new LudusDeathmatchModel(), new DeathmatchResults(new MatchResultsView(_featherArrangement), _characterManager, CameraMain, _characterTutorialManager, _crownManager, 4f, 0.75f), _winScreen));
        _levelManager.AddLevel(new BaseDeathmatchLevel(SwordyLevels.GuardiansArena, _weather, _playerStatistics, new GuardiansDeathmatchModel(), new DeathmatchResults(new MatchResultsView(_featherArrangement), _characterManager, CameraMain, _characterTutorialManager, _crownManager, 4f, 0.75f), _winScreen));
        _levelManager.AddLevel(new BaseDeathmatchLevel(SwordyLevels.UndergroundArena, _weather, _playerStatistics, new UndergroundDeathmatchModel(), new DeathmatchResults(new MatchResultsView(_featherArrangement), _characterManager, CameraMain, _characterTutorialManager, _crownManager, 4f, 0.75f), _winScreen));
        _levelManager.AddLevel(new BaseDeathmatchLevel(SwordyLevels.DesertRuinArena, _weather, _playerStatistics, new DesertRuinDeathmatchModel(), new DeathmatchResults(new MatchResultsView(_featherArrangement), _characterManager, CameraMain, _characterTutorialManager, _crownManager, 4f, 0.75f), _winScreen));
        _levelManager.AddLevel(new BaseDeathmatchLevel(SwordyLevels.OasisFallsArena, _weather, _playerStatistics, new OasisFallsDeathmatchModel(), new DeathmatchResults(new MatchResultsView(_featherArrangement), _characterManager, CameraMain, _characterTutorialManager, _crownManager, 4f, 0.75f), _winScreen));
        _levelManager.AddLevel(new CampLevel(SwordyLevels.ForrestCamp, _weather, new ForrestCampModel()));
        _levelManager.AddLevel(new BaseHordeModeLevel(SwordyLevels.OctopusArenaHordeTest, _weather, new OctopusArenaHordeTestModel(), _winScreen));
        _levelManager.AddLevel(new BaseHordeModeLevel(SwordyLevels.LudusHorde, _weather, new LudusHordeModel(), _winScreen));
        _levelManager.AddLevel(new CaptureTheFlagLevel(SwordyLevels.KeepArena, _weather, new KeepArenaModel(), new TeamManager(), PoiController, _winScreen));
        _levelManager.AddLevel(new MapLevel(SwordyLevels.OverworldMap, _weather, new MapLevelModel(), CameraMain));
        _levelManager.AddLevel(new TestLevel(SwordyLevels.TestLevel, _weather, new TestLevelModel()));
    }

    private void SetupCameraModeManager()
    {
        // Static, zoom-to-fit and menu modes all drive the same CameraMain; Update calls
        // HandleUpdate on the resulting manager every frame.
        ICameraMode zoomToFitMode = new ZoomToFitCameraMode(CameraMain, PoiController);
        IMenuCameraMode menuCameraMode = new MenuCameraMode(CameraMain);
        IMenuCameraMode staticCameraMode = new StaticCameraMode();
        _cameraModeManager = new CameraModeManager(CameraMain, PoiController, staticCameraMode, zoomToFitMode, menuCameraMode);
    }

    private void SetupCamera()
    {
        CameraMain.SetView(ResourceDumpMB.Instance.MainCamera.GetComponent<CameraView>());
        PoiController = new PointOfInterestController(CameraMain);
    }

    /// <summary>
    /// Resets the current level at the player level, no resetting of player data.
    /// Engine level reset, for now as game evolves we may need more granular game
    /// resets.
    /// </summary>
    public void HandleResetRequest(Unit value)
    {
        // The Unit argument only lets this method subscribe to UniRx streams. Passing true makes
        // ResetRoutine fully reset players and bots.
        if (_levelLoadInProgress)
            return;

        StartCoroutine(ResetRoutine(true));
    }

    public void RematchResetLevel()
    {
        if (_levelLoadInProgress)
            return;

        // Passing false keeps players, resetting only their life counts and removing their
        // characters.
        StartCoroutine(ResetRoutine(false));
    }

    private void HandleLevelComplete(Unit value)
    {
        // In expo mode, OctopusArena, WhitePeakArena and DesertRuinArena play in a loop with a
        // full player reset each time; finishing any other level in expo mode loads nothing.
        // Outside expo mode the overworld map loads and players are kept.
        if (Locator.GlobalSettings.ExpoMode)
        {
            if (_levelManager.Current.Name == SwordyLevels.OctopusArena)
            {
                ResetToLevel(SwordyLevels.WhitePeakArena, true);
            }
            else if (_levelManager.Current.Name == SwordyLevels.WhitePeakArena)
            {
                ResetToLevel(SwordyLevels.DesertRuinArena, true);
            }
            else if (_levelManager.Current.Name == SwordyLevels.DesertRuinArena)
            {
                ResetToLevel(SwordyLevels.OctopusArena, true);
            }
        }
        else
        {
            ResetToLevel(SwordyLevels.OverworldMap);
        }
    }

    public void ResetToLevel(SwordyLevels level, bool resetAllPlayers = false)
    {
        // Returning early here also keeps _selectedLevel from being overwritten while a load is
        // still running.
        if (_levelLoadInProgress)
            return;

        _selectedLevel = level;
        StartCoroutine(ResetRoutine(resetAllPlayers));
    }

    private IEnumerator ResetRoutine(bool resetAllPlayers)
    {
        //hack to make sure players dont reset independently as late joiners
        _menuManager.SetMenusAllowed(false);
        Locator.BotCount.InputAllowed(false);

        // Raised before the first yield, so a second request arriving during the wait is rejected.
        _levelLoadInProgress = true;

        _playerManager.SetReadyForPlayers(false);

        // The fade starts before the 0.75 s wait below, which outlasts it. WaitForSeconds counts
        // scaled time, so the wait gets longer whenever Time.timeScale is below 1.
        CameraMain.FadeOut(0.5f);

        _levelManager.Current.BeginEndingLevel();
        yield return new WaitForSeconds(0.75f);
        CameraMain.SetBlurredCorners(true);

        SwordyCanvas.Instance.GameModeView.SetEnabled(false);
        SwordyCanvas.Instance.BotCountView.SetEnabled(false);
        SwordyCanvas.Instance.EndOfMatchMenuView.Reset();
        _characterTutorialManager.SetActive(Locator.GlobalSettings.Tutorials);
        _weather.Reset();

        // A full reset clears players and bot counts. A rematch keeps the players and only clears
        // lives and characters.
        if (resetAllPlayers)
        {
            _playerManager.ResetAllPlayers();
            Locator.BotCount.Reset();
        }
        else
        {
            _playerManager.ResetLifeCounts();
            _playerManager.RemoveAllCharactersImmediately();
        }

        // Subsystems are reset before the containers are rebuilt and before the scene reloads, so
        // nothing from the ended match is carried into the next level.
        _featherArrangement.Reset();
        _featherManager.Reset();
        Locator.Blood.RemoveAllActive();
        _itemFactory.Reset();
        _weaponFactory.Reset();
        _menuManager.Reset();
        _gameState.Reset();
        _winScreen.Reset();
        _timeController.Reset();
        _playerManager.HandleLevelReset();

        ResetTemporaryContainers();
        _levelManager.Current.EndLevelFinal();
        // Waits one frame so that deferred Destroy calls on the old containers finish before the
        // scene changes.
        yield return null;
        SceneManager.LoadScene("Base");
        // Runs StartLevel on this persistent object, so it survives the "Base" scene reload;
        // ResetRoutine ends here and StartLevel runs on its own.
        StartCoroutine(StartLevel());
    }

    /// <summary>
    /// Unity method called on first frame
    /// </summary>
    private IEnumerator Start()
    {
        Initialize();
        yield return null;

        if (!_overrideLevelLoad)
        {
            _selectedLevel = Locator.GlobalSettings.FirstLevelToLoad;
        }
        StartCoroutine(StartLevel());
        yield return null;
    }

    /// <summary>
    /// Unity method for Update
    /// </summary>
    private void Update()
    {
        _playerManager.PollInput();
        PoiController.UpdateValues();
        _cameraModeManager.HandleUpdate();

        // Escape toggles the system menu directly, separately from controller input polled through
        // the player manager.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            _menuManager.ToggleSystemMenuInput();
        }
    }

    /// <summary>
    /// Waits for the level manager's LoadLevel coroutine to finish, then restores play: it clears
    /// the load flag, hides the loading visual, fades in, re-enables menus, clears any weather
    /// override and starts the level. In expo mode it opens the controls menu, and the Initialize
    /// subscription starts the match once that menu completes.
    /// </summary>
    private IEnumerator StartLevel()
    {
        _loadingVisual.SetActive(true);
        yield return StartCoroutine(_levelManager.LoadLevel(_selectedLevel));
        // From this point on, reset and load requests are accepted again.
        _levelLoadInProgress = false;
        _loadingVisual.SetActive(false);
        _crownManager.SetEnabled(true);
        _playerManager.HandleModeEntered();
        CameraMain.FadeIn(0.5f);

        _menuManager.SetMenusAllowed(true);
        
        _menuManager.SetMenuLocation(_levelManager.Current.MenuLocation);
        _weather.SetOverrideEnabled(false);

        _levelManager.StartLevel();
        Locator.BotCount.HandleLevelStart();

        if (Locator.GlobalSettings.ExpoMode)
        {
            _menuManager.ToggleExpoModeControlsMenu();
        }
    }

    private void HandleNoInputAfterTime(Unit value)
    {
        // Equivalent to "not in the editor, or PlayVideosInEditor is set". Random.value lies in
        // [0, 1], so the trailer and the gameplay video are each picked about half the time, by
        // the enum name used as the scene name.
        if (!Application.isEditor || (Application.isEditor && Locator.GlobalSettings.PlayVideosInEditor))
        {
            Debug.Log("NO INPUT FOR A WHILE - PLAYING VIDEO");

            if (UnityEngine.Random.value > 0.5f)
            {
                SceneManager.LoadScene(SwordyLevels.Video_Trailer.ToString());
            }
            else
            {
                SceneManager.LoadScene(SwordyLevels.Video_Gameplay.ToString());
            }

            // Because this object persists across loads, it has to be destroyed explicitly or it
            // would carry on running in the video scene.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Only has an effect on the first load if it is called before Start resumes after its first
    /// yield. The flag is never cleared, but later loads use _selectedLevel either way.
    /// </summary>
    public void OverrideLevelLoad(SwordyLevels value)
    {
        _selectedLevel = value;
        _overrideLevelLoad = true;
    }
}
