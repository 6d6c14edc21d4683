/*
 * Shows a pause screen on its own camera and canvas, and turns button clicks into observable
 * events that carry the player who opened the menu. MenuManager opens and closes this view and
 * subscribes to those events. While the menu is open, Update tracks the selected button so gamepad
 * navigation and submit input keep working when the selection is lost. When
 * Locator.GlobalSettings.GifShadowRecord is set, opening the menu also plays a recorded GIF on a
 * renderer until it closes.
 */
using UniRx;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PauseMenuView : MonoBehaviour
{
  const string SFX_gamepause = "UI/Navigation/Pause/Pause";
  const string SFX_gameunpause = "UI/Navigation/Pause/UnPause";

  public Camera PauseCamera;

  public GameObject CanvasGameObject;

  [SerializeField]
  Renderer _gifTestDisplay;

  [SerializeField]
  Button _buttonResume;
  [SerializeField]
  Button _buttonRestart;
  [SerializeField]
  Button _buttonMap;

  readonly ISubject<IPlayerController> _whenResumePressed = new Subject<IPlayerController>();
  readonly ISubject<IPlayerController> _whenRestartPressed = new Subject<IPlayerController>();
  readonly ISubject<IPlayerController> _whenMapPressed = new Subject<IPlayerController>();
  readonly ISubject<IPlayerController> _whenExitPlayerPressed = new Subject<IPlayerController>();
  readonly ISubject<IPlayerController> _whenExitGamePressed = new Subject<IPlayerController>();

  /// <summary>
  /// The player who last opened the menu; it is emitted with each button event and is not cleared
  /// on close.
  /// </summary>
  IPlayerController _owner;
  GifPlayer _gif;
  bool _menuOpen;
  // This value keeps track of which button was last selected
  // (This is particularly useful for controllers being able to navigate through the menu)
  Button _lastSelected;

  public IObservable<IPlayerController> WhenResumePressed { get { return _whenResumePressed; } }
  public IObservable<IPlayerController> WhenRestartPressed { get { return _whenRestartPressed; } }
  public IObservable<IPlayerController> WhenMapPressed { get { return _whenMapPressed; } }
  public IObservable<IPlayerController> WhenExitPlayerPressed { get { return _whenExitPlayerPressed; } }
  public IObservable<IPlayerController> WhenExitGamePressed { get { return _whenExitGamePressed; } }

  /// <summary>
  /// The listeners read _owner when a click happens, so they always report the player from the most
  /// recent OpenMenu call.
  /// </summary>
  void Awake()
  {
    _buttonResume.onClick.AddListener(() =>
    {
      _whenResumePressed.OnNext(_owner);
    });

    _buttonRestart.onClick.AddListener(() =>
    {
      _whenRestartPressed.OnNext(_owner);
    });

    _buttonMap.onClick.AddListener(() =>
    {
      _whenMapPressed.OnNext(_owner);
    });
  }

  void Start()
  {
    // The menu starts hidden until OpenMenu is called.
    PauseCamera.enabled = false;
    CanvasGameObject.SetActive(false);
  }

  void Update()
  {
    if (_menuOpen)
    {
      // Only the three wired buttons are remembered, so any other selected object leaves
      // _lastSelected unchanged.
      if (EventSystem.current.currentSelectedGameObject == _buttonResume.gameObject)
        _lastSelected = _buttonResume;
      else if (EventSystem.current.currentSelectedGameObject == _buttonRestart.gameObject)
        _lastSelected = _buttonRestart;
      else if (EventSystem.current.currentSelectedGameObject == _buttonMap.gameObject)
        _lastSelected = _buttonMap;
      //if EventSystem's currentSelectedGameObject is null, meaning no button is currently selected, 
      //  select the last selected button. If there isn't a last selected button, use the resume button as a default state
      else if (EventSystem.current.currentSelectedGameObject == null)
      {
        if (_lastSelected != null)
          _lastSelected.Select();
        else
          _buttonResume.Select();
      }
    }
  }

  public void OpenMenu(IPlayerController player)
  {
    if (Locator.GlobalSettings.GifShadowRecord)
    {
      // A new player is created on each open and released again in CloseMenu.
      _gif = new GifPlayer(GifRecordingManager.Instance.TestGif(), _gifTestDisplay);
      _gif.Play();
    }
    else
    {
      _gifTestDisplay.gameObject.SetActive(false);
    }

    _owner = player;
    PauseCamera.enabled = true;
    CanvasGameObject.SetActive(true);
    Locator.Audio.PlaySound(SFX_gamepause);
    _menuOpen = true;
    // Selecting Resume gives controller navigation a starting point every time the menu opens.
    _buttonResume.Select();
  }

  public void CloseMenu()
  {
    if (_gif != null)
    {
      _gif.Stop();
      _gif = null;
    }

    PauseCamera.enabled = false;
    CanvasGameObject.SetActive(false);
    Locator.Audio.PlaySound(SFX_gameunpause);
    _menuOpen = false;
  }

  public void HandleSubmitInput(float value)
  {
    // Input at or below 0.1 counts as released, so a value of 0.05 does nothing while 0.8 submits.
    if (value <= 0.1f)
      return;

    // Submits the button that Update last saw selected, passing no event data.
    _lastSelected.OnSubmit(null);
  }

  public void PlayUiSfx(string sfx)
  {
    Locator.Audio.PlaySound(sfx);
  }
}
