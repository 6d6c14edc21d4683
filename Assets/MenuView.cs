/*
 * Drives a menu of six panels and turns handler calls into observable streams. Press handlers push
 * Unit and volume handlers push the raw float into private subjects, which outside code reads
 * through read-only IObservable properties. Panel handlers switch from the main panel to one
 * sub-panel, and HandleOnBackPressed closes every sub-panel and returns to the main one; Start
 * calls it so the menu opens on the main panel. Start also needs an EventSystem in the scene and
 * calls Graphics.Setup once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UniRx;

public class MenuView : MonoBehaviour {

	#region Public Fields
    
	[Header("Location Reference")]
	public Transform CameraLocation;
	public Transform SoulSpawnPoint;

    [Header("UI")]
    public EventSystem MyEventSystem;

    public GS_Panel MainPanel;
    public GS_Panel ControlPanel;
    public GS_Panel LevelSelectPanel;
    public GS_Panel AudioPanel;
    public GS_Panel GraphicsPanel;
    public GS_Panel AboutPanel;

    public GraphicsSettings Graphics;

    #endregion

    #region Private Observables
    /// <summary>
    /// Plain subjects keep no history: a subscriber only sees presses made after it subscribes, and
    /// none of these streams is ever completed.
    /// </summary>
    private readonly ISubject<Unit> _whenPlayPressed = new Subject<Unit>();
    private readonly ISubject<Unit> _whenOptionsPressed = new Subject<Unit>();
    private readonly ISubject<Unit> _whenExitPressed = new Subject<Unit>();
    private readonly ISubject<Unit> _whenWebPressed = new Subject<Unit>();
    private readonly ISubject<Unit> _whenNewsletterPressed = new Subject<Unit>();
    private readonly ISubject<Unit> _whenTwitterPressed = new Subject<Unit>();
    private readonly ISubject<float> _whenSetVolumeMaster = new Subject<float>();
    private readonly ISubject<float> _whenSetVolumeMusic = new Subject<float>();
    private readonly ISubject<float> _whenSetVolumeSfx = new Subject<float>();
    private readonly ISubject<float> _whenSetVolumeAmbient = new Subject<float>();
    private readonly ISubject<float> _whenSetVolumeUi = new Subject<float>();
    #endregion

    #region Public Observables
    /// <summary>
    /// Exposed as IObservable so callers can subscribe but cannot push values themselves.
    /// </summary>
    public IObservable<Unit> WhenPlayPressed { get { return _whenPlayPressed; } }
    public IObservable<Unit> WhenOptionsPressed { get { return _whenOptionsPressed; } }
    public IObservable<Unit> WhenExitPressed { get { return _whenExitPressed; } }
    public IObservable<Unit> WhenWebPressed { get { return _whenWebPressed; } }
    public IObservable<Unit> WhenNewsletterPressed { get { return _whenNewsletterPressed; } }
    public IObservable<Unit> WhenTwitterPressed { get { return _whenTwitterPressed; } }
    public IObservable<float> WhenSetVolumeMaster { get { return _whenSetVolumeMaster; } }
    public IObservable<float> WhenSetVolumeMusic { get { return _whenSetVolumeMusic; } }
    public IObservable<float> WhenSetVolumeSfx { get { return _whenSetVolumeSfx; } }
    public IObservable<float> WhenSetVolumeAmbient { get { return _whenSetVolumeAmbient; } }
    public IObservable<float> WhenSetVolumeUi { get { return _whenSetVolumeUi; } }
    #endregion

    #region Unity Methods
    private void Start()
    {
        // Replaces any EventSystem set in the Inspector with the first one found; if the scene has
        // none, this is null and the next line throws.
        MyEventSystem = FindObjectOfType<EventSystem>();
        MyEventSystem.sendNavigationEvents = true;
        Graphics.Setup();
        // Resets the panels so only MainPanel is shown and its first element selected, whatever
        // state they were saved in.
        HandleOnBackPressed();
    }

    #endregion

    #region Public Methods

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void HandlePlayPressed() {
		_whenPlayPressed.OnNext(Unit.Default); 
	}

	public void HandleOptionsPressed()
	{
	    _whenOptionsPressed.OnNext(Unit.Default);
    }

    public void HandleExitPressed()
    {
        _whenExitPressed.OnNext(Unit.Default);
    }

    public void HandleWebPressed()
    {
        _whenWebPressed.OnNext(Unit.Default);
    }
    
    public void HandleOnNewsletterPressed()
    {
        _whenNewsletterPressed.OnNext(Unit.Default);
    }

    public void HandleOnTwitterPressed()
    {
        _whenTwitterPressed.OnNext(Unit.Default);
    }

    /// <summary>
    /// The value is forwarded unchanged, with no clamping, to every subscriber of
    /// WhenSetVolumeMaster; the other four volume handlers do the same for their own streams.
    /// </summary>
    public void HandleSetAudioMaster(float value)
    {
        _whenSetVolumeMaster.OnNext(value);
    }

    public void HandleSetAudioMusic(float value)
    {
        _whenSetVolumeMusic.OnNext(value);
    }

    public void HandleSetAudioSfx(float value)
    {
        _whenSetVolumeSfx.OnNext(value);
    }

    public void HandleSetAudioAmbient(float value)
    {
        _whenSetVolumeAmbient.OnNext(value);
    }

    public void HandleSetAudioUi(float value)
    {
        _whenSetVolumeUi.OnNext(value);
    }


    /// <summary>
    /// Each sub-panel handler hides MainPanel, shows its own panel and then selects that panel's
    /// first element, so navigation starts inside the newly shown panel.
    /// </summary>
    public void HandleOnGraphicsSettingsPressed()
    {
        MainPanel.SetActive(false);
        GraphicsPanel.SetActive(true);
        GraphicsPanel.SelectFirstElement();
    }

    public void HandleOnAudioSettingsPressed()
    {
        MainPanel.SetActive(false);
        AudioPanel.SetActive(true);
        AudioPanel.SelectFirstElement();
    }

    public void HandleOnControlSettingsPressed()
    {
        MainPanel.SetActive(false);
        ControlPanel.SetActive(true);
        ControlPanel.SelectFirstElement();
    }

    public void HandleOnAboutPressed()
    {
        MainPanel.SetActive(false);
        AboutPanel.SetActive(true);
        AboutPanel.SelectFirstElement();
    }

    public void HandleOnLevelPressed()
    {
        MainPanel.SetActive(false);
        LevelSelectPanel.SetActive(true);
        LevelSelectPanel.SelectFirstElement();
    }


    /// <summary>
    /// Hides all five sub-panels rather than tracking which one is open, so it works no matter
    /// which panel was showing.
    /// </summary>
    public void HandleOnBackPressed()
    {
        GraphicsPanel.SetActive(false);
        AudioPanel.SetActive(false);
        ControlPanel.SetActive(false);
        LevelSelectPanel.SetActive(false);
        AboutPanel.SetActive(false);
        MainPanel.SetActive(true);
        MainPanel.SelectFirstElement();
    }

    public void HandleOnResumePressed()
    {
        Debug.LogError("RESUME NOT SETUP");
        MyEventSystem.sendNavigationEvents = false;
        MyEventSystem.SetSelectedGameObject(null);
    }
    
    #endregion
}
