/*
 * Turns clicks on three UI buttons into three observable streams and takes its text and button
 * visibility from whoever drives it. Awake wires each button's onClick to push a Unit into its own
 * subject, and the matching WhenButtonPressed property exposes that subject to subscribers.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One input device's panel in the dev console: its name and its device, player and character
/// buttons.
/// </summary>
public class PlayerDeviceDebugPanelViewMB : MonoBehaviour, IPlayerDeviceDebugPanelView
{
    [SerializeField] private Text _textDevice;
    [SerializeField] private Button _buttonDevice;
    [SerializeField] private Button _buttonPlayer;
    [SerializeField] private Button _buttonCharacter;

    /// <summary>
    /// Plain subjects keep no history, so a subscriber hears only the clicks that happen after it
    /// subscribes.
    /// </summary>
    private readonly ISubject<Unit> _whenButtonPressedDevice = new Subject<Unit>();
    private readonly ISubject<Unit> _whenButtonPressedPlayer = new Subject<Unit>();
    private readonly ISubject<Unit> _whenButtonPressedCharacter = new Subject<Unit>();

    public IObservable<Unit> WhenButtonPressedDevice { get { return _whenButtonPressedDevice; } }
    public IObservable<Unit> WhenButtonPressedPlayer { get { return _whenButtonPressedPlayer; } }
    public IObservable<Unit> WhenButtonPressedCharacter { get { return _whenButtonPressedCharacter; } }

    private void Awake()
    {
        _buttonDevice.onClick.AddListener(() => _whenButtonPressedDevice.OnNext(Unit.Default));
        _buttonPlayer.onClick.AddListener(() => _whenButtonPressedPlayer.OnNext(Unit.Default));
        _buttonCharacter.onClick.AddListener(() => _whenButtonPressedCharacter.OnNext(Unit.Default));
    }

    /// <summary>
    /// Hiding deactivates the button's GameObject, so it takes no clicks and its stream stays
    /// silent until shown again.
    /// </summary>
    public void SetVisiblePlayer(bool value)
    {
        _buttonPlayer.gameObject.SetActive(value);
    }

    public void SetVisibleCharacter(bool value)
    {
        _buttonCharacter.gameObject.SetActive(value);
    }

    public void SetTextDevice(string value)
    {
        _textDevice.text = value;
    }
}
