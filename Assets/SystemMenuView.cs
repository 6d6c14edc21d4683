/*
 * Drives a system menu whose tabs (settings, resolutions, how to play, get involved, credits,
 * quit, keep-settings confirmation) are switched by SetModeTo, the single place that shows the
 * matching panel, highlights its tab button and toggles the full background and blur. Awake wires
 * button and confirmation-panel events, Start builds the initial state and hides the menu, and
 * Show and Hide only toggle the GameObject. Controller input arrives through the Handle*Input
 * methods, which use latch flags so a held stick or trigger acts once per press. _lastSelected is
 * shared by Update, submit and navigation to keep a UI element focused.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using Foundation.Databinding;
using UnityStandardAssets.ImageEffects;
using UniRx;

public class SystemMenuView : MonoBehaviour, ISystemMenuView 
{

	#region EDITOR SIDE

	[Header("UI Panels")]
	[SerializeField] private GS_Panel _panelMain;
	[SerializeField] private GS_Panel _panelSettings;
	[SerializeField] private GS_Panel _panelResolutions;
	[SerializeField] private GS_Panel _panelHowToPlay;
	[SerializeField] private GS_Panel _panelGetInvolved;
	[SerializeField] private GS_Panel _panelCredits;
	[SerializeField] private GS_Panel _panelQuit;

	[Header("Shared UI")]
	[SerializeField] private Button _buttonLeft;
	[SerializeField] private Button _buttonRight;
	[SerializeField] private GameObject _backgroundFull;

	[Header("Main Panel Buttons")]
	[SerializeField] private GameModeButton _buttonSettings;
	[SerializeField] private GameModeButton _buttonHowToPlay;
	[SerializeField] private GameModeButton _buttonHelpSwordy;
	[SerializeField] private GameModeButton _buttonCredits;
	[SerializeField] private GameModeButton _buttonQuit;


	[Header("Help Swordy Panel Buttons")]
	[SerializeField] private Button _buttonWebsite;
	[SerializeField] private Button _buttonDevblog;
	[SerializeField] private Button _buttonNewsletter;
	[SerializeField] private Button _buttonTwitter;
	[SerializeField] private Button _buttonBugs;
	[SerializeField] private Button _buttonForum;

	[Header("Exit Panel Buttons")]
	[SerializeField] private Button _buttonExit;

	[Header("UI Misc")]
	[SerializeField] private GraphicsSettings _graphics;
	[SerializeField] private BlurOptimized _blur;
	[SerializeField] private ResolutionSettings _resolutionSettings;
	[SerializeField] private PanelCredits _panelCreditsController;
	[SerializeField] private PanelHowToPlay _panelHowToPlayController;
	[SerializeField] private PanelKeepSettings _panelKeepSettingsController;


	public GraphicsSettings GraphicsSettings
	{
		get { return _graphics;	}
	}

	public ResolutionSettings ResolutionSettings
	{
		get { return _resolutionSettings; }
	}

	#endregion

	#region CODE SIDE

	private void Awake()
	{
        // The keep-settings panel returns to the Settings tab whether the player confirms or
        // cancels.
        _panelKeepSettingsController.WhenCancel.Subscribe(x=>
            {
                SetModeTo(SystemMenuModes.Settings);
            });

        _panelKeepSettingsController.WhenConfirm.Subscribe(x =>
            {
                SetModeTo(SystemMenuModes.Settings);
            });

		_buttonSettings.WhenClicked.Subscribe(x =>
			{
				SetModeTo(SystemMenuModes.Settings);
			});
		
		_buttonHowToPlay.WhenClicked.Subscribe(x =>
			{
				SetModeTo(SystemMenuModes.HowToPlay);
			});

		_buttonHelpSwordy.WhenClicked.Subscribe(x =>
			{
				SetModeTo(SystemMenuModes.HelpSwordy);
			});

		_buttonCredits.WhenClicked.Subscribe(x =>
			{
				SetModeTo(SystemMenuModes.Credits);
			});

		_buttonQuit.WhenClicked.Subscribe(x =>
			{
				SetModeTo(SystemMenuModes.Quit);
			});

		// These buttons open external pages through Application.OpenURL, with each address read
		// from GameConfig.
		_buttonWebsite.onClick.AddListener(delegate
			{
				Debug.Log("Web pressed");
				Application.OpenURL(GameConfig.SwordyWebUrl);
			});

		_buttonDevblog.onClick.AddListener(delegate
			{
				Debug.Log("Devblog pressed");
				Application.OpenURL(GameConfig.DevblogUrl);
			});
		
		_buttonNewsletter.onClick.AddListener(delegate
			{
				Debug.Log("Newsletter pressed");
				Application.OpenURL(GameConfig.NewsletterUrl);
			});		
		
		_buttonTwitter.onClick.AddListener(delegate
			{
				Debug.Log("Twitter pressed");
				Application.OpenURL(GameConfig.TwitterUrl);
			});

		_buttonBugs.onClick.AddListener(delegate
			{
				Debug.Log("Bugs pressed");
				Application.OpenURL(GameConfig.BugsUrl);
			});

		_buttonForum.onClick.AddListener(delegate
			{
				Debug.Log("Forum pressed");
				Application.OpenURL(GameConfig.CommunityForumUrl);
			});

		_buttonExit.onClick.AddListener(delegate
			{
				Debug.Log("Exit pressed");
				Application.Quit();
			});
	}

	void Start()
	{
		// Graphics setup runs before SetModeTo, which may enable the blur and select panel
		// elements.
		_graphics.Setup();

		// Every content panel is switched off first so that only the one chosen by SetModeTo
		// becomes visible.
		_panelSettings.SetActive(false);
		_panelResolutions.SetActive(false);
		_panelHowToPlay.SetActive(false);
		_panelGetInvolved.SetActive(false);
		_panelCredits.SetActive(false);
		_panelQuit.SetActive(false);

		_panelMain.SetActive(true);
		_panelMain.SelectFirstElement();
		// Settings is the first mode shown, which also turns the blur and full background off.
		SetModeTo(SystemMenuModes.Settings);

		// The menu starts hidden after its first setup. Start is not called again when Show
		// reactivates it, so later openings keep the last mode.
		this.gameObject.SetActive(false);
	}

	private void Update()
	{
		// if an empty space inside the panel was clicked, restore the last selected.
		if( EventSystem.current.currentSelectedGameObject == null && _lastSelected != null )
		{
            _lastSelected.Select();
		}

	}

    /// <summary>
    /// Element that Update, HandleSubmitInput and HandleNavigateInput act on. SetModeTo clears it
    /// for HowToPlay and Credits.
    /// </summary>
    private GS_Selectable _lastSelected;
    public void SetSelectedUiElement( GS_Selectable value )
    {
        _lastSelected = value;
    }

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
    /// <summary>
    /// Latch for tab switching: a press counts only when the axis is exactly 1, and the next press
    /// needs the axis to return to exactly 0. Values in between change nothing.
    /// </summary>
    private bool _readyForInput = true;
    public void HandleContextChangeInput(CharacterArm side, float value)
    {
        if (_readyForInput && value == 1f)
        {
            _readyForInput = false;

            // Left moves backwards around the tab ring Settings, HowToPlay, HelpSwordy, Credits,
            // Quit, with wraparound. For example, Left from Settings goes to Quit and Right from
            // Quit goes to Settings. In Resolutions or KeepSettings no branch matches, yet the
            // press still uses up the latch.
            if (side == CharacterArm.Left)
            {
                if (_currentMode == SystemMenuModes.Settings)
                {
                    SetModeTo(SystemMenuModes.Quit);
                }
                else if (_currentMode == SystemMenuModes.HowToPlay)
                {
                    SetModeTo(SystemMenuModes.Settings);
                }
                else if (_currentMode == SystemMenuModes.HelpSwordy)
                {
                    SetModeTo(SystemMenuModes.HowToPlay);
                }
                else if (_currentMode == SystemMenuModes.Credits)
                {
                    SetModeTo(SystemMenuModes.HelpSwordy);
                }
                else if (_currentMode == SystemMenuModes.Quit)
                {
                    SetModeTo(SystemMenuModes.Credits);
                }
            }
            else
            {
                if (_currentMode == SystemMenuModes.Settings)
                {
                    SetModeTo(SystemMenuModes.HowToPlay);
                }
                else if (_currentMode == SystemMenuModes.HowToPlay)
                {
                    SetModeTo(SystemMenuModes.HelpSwordy);
                }
                else if (_currentMode == SystemMenuModes.HelpSwordy)
                {
                    SetModeTo(SystemMenuModes.Credits);
                }
                else if (_currentMode == SystemMenuModes.Credits)
                {
                    SetModeTo(SystemMenuModes.Quit);
                }
                else if (_currentMode == SystemMenuModes.Quit)
                {
                    SetModeTo(SystemMenuModes.Settings);
                }
            }
        }
        else if (value == 0f)
        {
            _readyForInput = true;
        }
    }

    /// <summary>
    /// Starts at the enum default until Start calls SetModeTo(Settings).
    /// </summary>
    SystemMenuModes _currentMode;
    /// <summary>
    /// Each button highlight and panel toggle is recomputed from the new mode, so no earlier state
    /// has to be undone. Resolutions is shown in place of Settings and leaves the Settings tab
    /// unhighlighted. KeepSettings hides the main panel and every tab panel.
    /// </summary>
    private void SetModeTo(SystemMenuModes value)
    {
        _currentMode = value;

        _buttonSettings.SetSelect(_currentMode == SystemMenuModes.Settings);
        _panelSettings.SetActive(_currentMode == SystemMenuModes.Settings);
        _panelResolutions.SetActive(_currentMode == SystemMenuModes.Resolutions);

        _buttonHowToPlay.SetSelect(_currentMode == SystemMenuModes.HowToPlay);
        _panelHowToPlay.SetActive(_currentMode == SystemMenuModes.HowToPlay);

        _buttonHelpSwordy.SetSelect(_currentMode == SystemMenuModes.HelpSwordy);
        _panelGetInvolved.SetActive(_currentMode == SystemMenuModes.HelpSwordy);

        _buttonCredits.SetSelect(_currentMode == SystemMenuModes.Credits);
        _panelCredits.SetActive(_currentMode == SystemMenuModes.Credits);

        _buttonQuit.SetSelect(_currentMode == SystemMenuModes.Quit);
        _panelQuit.SetActive(_currentMode == SystemMenuModes.Quit);

        _panelMain.SetActive(_currentMode != SystemMenuModes.KeepSettings);

        // Settings and Resolutions keep the scene unblurred with no full background. All the other
        // modes turn both on.
        if (_currentMode == SystemMenuModes.Settings)
        {
            _panelSettings.SelectFirstElement();

            _backgroundFull.SetActive(false);
            if (_blur != null)
            {
                _blur.enabled = false;
            }
        }
        else if (_currentMode == SystemMenuModes.Resolutions)
        {
            _resolutionSettings.SetEnabled(true);

            _backgroundFull.SetActive(false);
            if (_blur != null)
            {
                _blur.enabled = false;
            }
        }
        else if (_currentMode == SystemMenuModes.HowToPlay)
        {
            _panelHowToPlay.SelectFirstElement();

            _backgroundFull.SetActive(true);
            // Clearing the selection here stops Update from restoring a focus left over from
            // another tab.
            _lastSelected = null;
            if (_blur != null)
            {
                _blur.enabled = true;
            }
        }
        else if (_currentMode == SystemMenuModes.HelpSwordy)
        {
            _panelGetInvolved.SelectFirstElement();

            _backgroundFull.SetActive(true);
            if (_blur != null)
            {
                _blur.enabled = true;
            }
        }
        else if (_currentMode == SystemMenuModes.Credits)
        {
            _panelCredits.SelectFirstElement();

            _backgroundFull.SetActive(true);
            _lastSelected = null;
            if (_blur != null)
            {
                _blur.enabled = true;
            }
        }
        else if (_currentMode == SystemMenuModes.Quit)
        {
            _panelQuit.SelectFirstElement();

            _backgroundFull.SetActive(true);
            if (_blur != null)
            {
                _blur.enabled = true;
            }
        }
        else if (_currentMode == SystemMenuModes.KeepSettings)
        {
            _backgroundFull.SetActive(true);
            // The countdown starts on each entry into this mode. Its confirm and cancel events,
            // subscribed in Awake, bring the menu back to Settings.
            _panelKeepSettingsController.StartCountDown();
            if (_blur != null)
            {
                _blur.enabled = true;
            }
        }
    }

    /// <summary>
    /// Volume setters for master, music, effects and UI, passed straight to the shared audio mixer
    /// through ResourceDumpMB.Instance.
    /// </summary>
    public void HandleSetAudioMaster( float value )
    {
        ResourceDumpMB.Instance.AudioMixer.SetVolumeMaster(value);
    }

    public void HandleSetAudioMusic( float value )
    {
        ResourceDumpMB.Instance.AudioMixer.SetVolumeMusic(value);
    }

    public void HandleSetAudioSfx( float value )
    {
        ResourceDumpMB.Instance.AudioMixer.SetVolumeSfx(value);
    }

    public void HandleSetAudioUi( float value )
    {
        ResourceDumpMB.Instance.AudioMixer.SetVolumeUi(value);
    }

    /// <summary>
    /// Submit uses two thresholds: it fires above 0.9 and re-arms below 0.1. Holding a trigger at
    /// 0.95 submits once, dropping to 0.5 does nothing, and 0.05 re-arms. With no selected element
    /// a press does not latch.
    /// </summary>
    private bool _readyForSubmit = true;
    public void HandleSubmitInput(float value)
    {
        if ( _readyForSubmit && value > 0.9f && _lastSelected != null )
        {
            _readyForSubmit = false;
            _lastSelected.HandleSubmitInput(value);
        }

        if (!_readyForSubmit && value < 0.1f )
        {
            _readyForSubmit = true;
        }
    }

    private float _navigateMagnitude;
    private bool _readyForNavigateRight = true;
	public void HandleNavigateInput(Vector2 value)
	{
        // The re-arm check runs before mode dispatch, so a released stick re-arms even while
        // Credits or HowToPlay takes the input.
        _navigateMagnitude = value.magnitude;

        if (_readyForNavigateRight == false && _navigateMagnitude < 0.1f)
        {
            _readyForNavigateRight = true;
        }

        // Credits and HowToPlay get the raw stick value every call for their own scrolling or
        // paging. The rightward trigger applies only in the other modes.
        if (_currentMode == SystemMenuModes.Credits)
        {
            _panelCreditsController.HandleNavigateInput(value);
        }
        else if (_currentMode == SystemMenuModes.HowToPlay)
        {
            _panelHowToPlayController.HandleNavigateInput(value);
        }
        else if (_readyForNavigateRight == true && _navigateMagnitude > 0.5f && Vector2.Dot(Vector2.right, value) > 0.8f)
        {
            _readyForNavigateRight = false;
            _lastSelected.HandleNavRightInput(value);
        }
	}

    /// <summary>
    /// The callback is stored on the keep-settings panel before the mode switch starts the
    /// countdown, so the callback is already set when the countdown begins.
    /// </summary>
    public void ShowKeepSettings( System.Action cancelCallback )
    {
        _panelKeepSettingsController.SetCancelCallback(cancelCallback);
        SetModeTo(SystemMenuModes.KeepSettings);
    }

    public void ShowResolutionPanel()
    {
        SetModeTo(SystemMenuModes.Resolutions);
    }

    /// <summary>
    /// Leaving the resolution list always lands on the Settings tab, which selects its first
    /// element again.
    /// </summary>
    public void HandleResolutionPanelBack()
    {
        SetModeTo(SystemMenuModes.Settings);
    }

	#endregion

}
