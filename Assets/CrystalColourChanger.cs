/*
 * Drives a colour-picking crystal. Characters entering a trigger lose their visual option and
 * queue up, and the first of them becomes the active player. That player's upper-axis stick
 * direction picks one of eight colours, which is applied to the player and tinted onto the
 * crystal's glow, beam, refraction material and caustic light. The first entry opens a rainbow
 * projector animation, and the last active player leaving closes it and fades the crystal back to
 * its grey base colour. Colour fades and rainbow animations each run as a coroutine Task held in a
 * field, and the held task is stopped before a new one replaces it.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class CrystalColourChanger : MonoBehaviour, IWorldInteraction {
    [SerializeField]
    private Color _color;
    [SerializeField]
    private Light _causticLight;
    [SerializeField]
    private GameObject _crystalVisual;
    [SerializeField]
    private Rigidbody _crystalRigidbody;
    [SerializeField]
    private ParticleSystem _crystalGlow;
    [SerializeField]
    private GameObject _crystalBeam;
    [SerializeField]
    private Projector _rainbow;
    [SerializeField]
    private Projector _rainbowDots;
    [SerializeField]
    private TriggerController _characterTrigger;

    /// <summary>
    /// Impulse scale applied to the crystal body along the stick direction when a colour is picked.
    /// </summary>
    private const float ForceCrystal = 0.33f;
    /// <summary>
    /// Largest random impulse, per axis and in either direction, given to this object's own body on
    /// a successful pick.
    /// </summary>
    private const float ForceStand = 5f;

    /// <summary>
    /// Players standing in the trigger while another player is active. Each is mapped to the option
    /// they had on entry, so it can be given back if they leave without choosing.
    /// </summary>
    private readonly Dictionary<IPlayerController, CharacterVisualOptions> _waitingPlayers = new Dictionary<IPlayerController, CharacterVisualOptions>();
    private readonly Easing _ease = new Easing();
    private readonly Color _baseColor = new Color(0.75f, 0.75f, 0.75f);

    private Rigidbody _rigidbody;
    private Material _beamMat;
    private Material _glowMat;
    private Material _rainbowMat;
    private Material _rainbowDotsMat;
    private Material _refractionMat;

    private Color _internalColor;

    private IDisposable _playerSelectionInputSub;

    private float _tempAngle;
    private int _tempOctant;
    /// <summary>
    /// Octant of the last stick push that changed the colour. It starts at 0, so a first push into
    /// octant 0 does nothing until another octant has been chosen.
    /// </summary>
    private int _lastInputOctant;
    private IVisualOptionModel _newOption;
    /// <summary>
    /// True once the active player has claimed an available colour; on exit it decides whether
    /// their original option has to be restored.
    /// </summary>
    private bool _colorSet;
    private CharacterVisualOptions _originalColor;
    private IPlayerController _acitvePlayer;

    private Task _rainbowAnimTask;
    private Task _colorChangerActiveTask;

    private float _rainbowProjectorFovStart;
    private float _rainbowProjectorFovEnd = 50f;
    private float _rainbowDotsProjectorFovStart;
    /// <summary>
    /// Used as a fraction rather than an angle: the dots projector opens to its start field of view
    /// plus 3.3 percent of it.
    /// </summary>
    private float _rainbowDotsProjectorFovEnd = 0.033f;
    private float _causticLightFovStart;
    /// <summary>
    /// Also a fraction: the caustic spot angle narrows by 10 percent when open, so a 60 degree
    /// start becomes 54 degrees.
    /// </summary>
    private float _causticLightFovEnd = -0.1f;
    private readonly Color _rainbowProjectorColorStart = Color.grey;
    private readonly Color _rainbowProjectorColorEnd = Color.white;
    /// <summary>
    /// Subtracted from the caustic light colour. It starts at about two thirds white and is
    /// animated towards zero while the rainbow opens.
    /// </summary>
    private Color _causticLightColorOffset = Color.white * 0.66f;

    private Color _currentColor;
    /// <summary>
    /// Colour the fade last wrote, which is where the next fade starts from.
    /// </summary>
    private Color _lastColorSet = Color.white;


    private void Awake() {
        _glowMat = _crystalGlow.GetComponent<ParticleSystemRenderer>().material;
        _beamMat = _crystalBeam.GetComponent<Renderer>().material;

        // Projector materials are copied and reassigned so colour changes touch only this
        // crystal's projectors and not the shared material asset.
        _rainbowMat = new Material(_rainbow.material);
        _rainbow.material = _rainbowMat;

        _rainbowDotsMat = new Material(_rainbowDots.material);
        _rainbowDots.material = _rainbowDotsMat;
        _rainbowDotsMat.SetColor("_Color", _rainbowProjectorColorStart);

        _rainbowProjectorFovStart = _rainbow.fieldOfView;
        _rainbowDotsProjectorFovStart = _rainbowDots.fieldOfView;
        _causticLightFovStart = _causticLight.spotAngle;

        _refractionMat = _crystalVisual.GetComponent<Renderer>().materials[1];
        _rigidbody = GetComponent<Rigidbody>();

        _characterTrigger.WhenEntered.Subscribe(HandleTriggerEntered);
        _characterTrigger.WhenExited.Subscribe(HandleTriggerExited);
    }

    private void Start() {
        // Fades from the initial white in _lastColorSet to the grey base colour.
        ChangeColor(_baseColor);
    }

    private void OnDestroy() {
        ResetInputSub();
    }

    private void ResetInputSub() {
        if (_playerSelectionInputSub != null) {
            _playerSelectionInputSub.Dispose();
            _playerSelectionInputSub = null;
        }
    }

    private void HandleTriggerEntered(Collider value) {
        // Only characters count. The player's current option goes back to the pool and is replaced
        // with the blank option, and the released name is kept so it can be restored later.
        if (value.gameObject.layer == GameConfig.CharacterLayer) {
            var character = GameManager.Instance.MyCharacterManager.GetCharacter(value.gameObject);
            if (character != null) {
                var player = GameManager.Instance.MyPlayerManager.GetPlayer(character);
                CharacterVisualOptions previousOption = player.VisualOption.Name;

                if (player.VisualOption.Name != CharacterVisualOptions.Null) {
                    GameManager.Instance.MyPlayerManager.VisualOptions.UnuseOption(player.VisualOption.Name);
                    player.SetVisualOption(GameManager.Instance.MyPlayerManager.VisualOptions.BlankOption);
                }

                player.SetWorldInteractionObject(this);

                // The first player in restarts the opening rainbow animation and becomes the
                // active picker. Anyone entering while a player is active is queued with their
                // previous option.
                if (_acitvePlayer == null) {
                    if (_rainbowAnimTask != null) {
                        _rainbowAnimTask.Stop();
                        _rainbowAnimTask = null;
                    }

                    _rainbowAnimTask = new Task(AnimateRainbow(true), true);
                    SetActivePlayer(player, previousOption);
                } else {
                    _waitingPlayers.Add(player, previousOption);
                }
            }
        }
    }

    /// <summary>
    /// Runs for 0.6 seconds with a cubic ease-out. Opening moves perc from 0 towards 1 and closing
    /// moves it from 1 towards 0, driving the projector fields of view, the dot colour and the
    /// caustic light together.
    /// </summary>
    private IEnumerator AnimateRainbow(bool open) {
        float openingTime = 0.6f;
        float elapsedTime = 0f;
        float perc = 0f;

        while (elapsedTime < openingTime) {
            if (open) {
                perc = _ease.EaseOut(elapsedTime / openingTime, EaseType.Cubic);
            } else {
                perc = 1f - _ease.EaseOut(elapsedTime / openingTime, EaseType.Cubic);
            }

            _rainbow.fieldOfView = Mathf.Lerp(_rainbowProjectorFovStart, _rainbowProjectorFovEnd, perc);
            _rainbowDots.fieldOfView = Mathf.Lerp(_rainbowDotsProjectorFovStart, _rainbowDotsProjectorFovStart + _rainbowDotsProjectorFovStart * _rainbowDotsProjectorFovEnd, perc);
            _causticLight.spotAngle = Mathf.Lerp(_causticLightFovStart, _causticLightFovStart + _causticLightFovStart * _causticLightFovEnd, perc);
            _rainbowDotsMat.SetColor("_Color", Color.Lerp(_rainbowProjectorColorStart, _rainbowProjectorColorEnd, perc));
            // The offset goes from about 0.67 white at perc 0 to 0 at perc 1, so the caustic light
            // brightens as the rainbow opens.
            _causticLightColorOffset = Color.white * ((1f - perc) / 1.5f);
            UpdateCauseticLightColor();

            elapsedTime += Time.deltaTime;

            yield return null;
        }
    }

    private void SetActivePlayer(IPlayerController player, CharacterVisualOptions originalColor) {
        // Flashes the crystal white for the new picker and clears _colorSet, so leaving without a
        // pick restores originalColor.
        ChangeColor(Color.white);
        _colorSet = false;
        _originalColor = originalColor;
        _acitvePlayer = player;
        _playerSelectionInputSub = player.Input.Device.WhenUpperAxis.Subscribe(x => HandleSelectionInput(player, x));
    }

    private void HandleTriggerExited(Collider value) {
        if (value.gameObject.layer == GameConfig.CharacterLayer) {
            var character = GameManager.Instance.MyCharacterManager.GetCharacter(value.gameObject);
            var player = GameManager.Instance.MyPlayerManager.GetPlayer(character);
            if (player != null) {
                player.SetWorldInteractionObject(null);

                // An active player leaving without a pick gets their original option back if it is
                // still free, otherwise a random available one, and is recorded as using it.
                if (player == _acitvePlayer) {
                    ResetInputSub();

                    if (!_colorSet) {
                        IVisualOptionModel lastColor = GameManager.Instance.MyPlayerManager.VisualOptions.GetIfAvailable(_originalColor);

                        if (lastColor == null) {
                            lastColor = GameManager.Instance.MyPlayerManager.VisualOptions.GetRandomAvailableOption();
                        }

                        player.SetVisualOption(lastColor);
                        GameManager.Instance.MyPlayerManager.VisualOptions.UseOption(lastColor.Name, player.Id);
                    }

                    // With nobody queued, the rainbow closes and the crystal returns to its base
                    // colour. Otherwise the first entry of the queue becomes active and is removed
                    // from it.
                    if (_waitingPlayers.Count == 0) {
                        if (_rainbowAnimTask != null) {
                            _rainbowAnimTask.Stop();
                            _rainbowAnimTask = null;
                        }

                        _rainbowAnimTask = new Task(AnimateRainbow(false), true);
                        ChangeColor(_baseColor);
                        _acitvePlayer = null;
                    } else {
                        SetActivePlayer(_waitingPlayers.First().Key, _waitingPlayers.First().Value);
                        _waitingPlayers.Remove(_waitingPlayers.First().Key);
                    }
                } else {
                    // A queued player leaving is restored the same way, from the option stored
                    // when they entered.
                    IVisualOptionModel lastColor = GameManager.Instance.MyPlayerManager.VisualOptions.GetIfAvailable(_waitingPlayers[player]);

                    if (lastColor == null) {
                        lastColor = GameManager.Instance.MyPlayerManager.VisualOptions.GetRandomAvailableOption();
                    }

                    player.SetVisualOption(lastColor);
                    GameManager.Instance.MyPlayerManager.VisualOptions.UseOption(lastColor.Name, player.Id);
                    _waitingPlayers.Remove(player);
                }
            }
        }
    }

    private void HandleSelectionInput(IPlayerController player, Vector2 input) {
        // calculate the same as the kart look
        _tempAngle = Mathf.Atan2(input.y, input.x);
        _tempOctant = (int)Mathf.Round((8 * _tempAngle / (2 * Mathf.PI) + 8)) % 8;

        // Stick input below the global threshold is ignored, as is input staying in the same
        // octant, so each new direction triggers one pick.
        if (input.sqrMagnitude > Locator.GlobalSettings.MinSqrMagAxisInput && _lastInputOctant != _tempOctant) {
            _lastInputOctant = _tempOctant;
            CharacterVisualOptions newColor = CharacterVisualOptions.White;

            if (_tempOctant == 0) {
                newColor = CharacterVisualOptions.Indigo;
            } else if (_tempOctant == 1) {
                newColor = CharacterVisualOptions.Magenta;
            } else if (_tempOctant == 2) {
                newColor = CharacterVisualOptions.Red;
            } else if (_tempOctant == 3) {
                newColor = CharacterVisualOptions.Yellow;
            } else if (_tempOctant == 4) {
                newColor = CharacterVisualOptions.Lime;
            } else if (_tempOctant == 5) {
                newColor = CharacterVisualOptions.Green;
            } else if (_tempOctant == 6) {
                newColor = CharacterVisualOptions.Cyan;
            } else if (_tempOctant == 7) {
                newColor = CharacterVisualOptions.Blue;
            }

            // The current option is released before the lookup, so pointing back at the colour the
            // player already holds finds it available.
            GameManager.Instance.MyPlayerManager.VisualOptions.UnuseOption(player.VisualOption.Name);

            _newOption = null;
            _newOption = GameManager.Instance.MyPlayerManager.VisualOptions.GetIfAvailable(newColor);

            // A free colour is applied to the crystal and the player, claimed, and both bodies are
            // knocked by impulses. If another player holds the colour, this player shows the blank
            // option and _colorSet is cleared.
            if (_newOption != null) {
                _colorSet = true;
                ChangeColor(_newOption.Color);
                player.SetVisualOption(_newOption);
                GameManager.Instance.MyPlayerManager.VisualOptions.UseOption(_newOption.Name, player.Id);

                _crystalRigidbody.AddForce(Vector3.right * input.x * ForceCrystal + Vector3.forward * input.y * ForceCrystal, ForceMode.Impulse);
                _rigidbody.AddForce(UnityEngine.Random.Range(-ForceStand, ForceStand), UnityEngine.Random.Range(-ForceStand, ForceStand), UnityEngine.Random.Range(-ForceStand, ForceStand), ForceMode.Impulse);
            } else {
                _colorSet = false;
                player.SetVisualOption(GameManager.Instance.MyPlayerManager.VisualOptions.BlankOption);
            }
        }
    }

    private void ChangeColor(Color color) {
        if (_colorChangerActiveTask != null) {
            _colorChangerActiveTask.Stop();
            _colorChangerActiveTask = null;
        }

        _colorChangerActiveTask = new Task(ColorChangeRoutine(color), true);
    }

    /// <summary>
    /// Each frame moves _lastColorSet a fraction perc of the remaining way to the target, with perc
    /// rising from 0 over 0.15 seconds. Starting from the last written colour keeps an interrupted
    /// fade continuous.
    /// </summary>
    private IEnumerator ColorChangeRoutine(Color targetColor) {
        float totalTime = 0.15f;
        float elapsedTime = 0f;
        float perc = 0f;

        while (elapsedTime < totalTime) {
            perc = elapsedTime / totalTime;

            _lastColorSet = Color.Lerp(_lastColorSet, targetColor, perc);
            SetColor(_lastColorSet);

            elapsedTime += Time.deltaTime;

            yield return null;
        }
    }

    private void SetColor(Color color) {
        _currentColor = color;
        UpdateCauseticLightColor();
        _glowMat.SetColor("_TintColor", color * 0.5f);
        _beamMat.SetColor("_TintColor", color);
        // The colour is scaled by its strongest channel and white fills the rest. Grey 0.75 gives
        // 0.5625 + 0.175 = 0.7375 per channel, while pure red stays pure red.
        float maxRGB = Mathf.Max(color.r, color.g, color.b);
        _refractionMat.SetColor("_TintColor", (color * maxRGB) + (Color.white * (1f - maxRGB) * 0.7f));
    }

    private void UpdateCauseticLightColor() {
        // Adds half white to the current colour and subtracts the animated offset, so both the
        // colour fade and the rainbow animation update the light here.
        _causticLight.color = _currentColor + Color.white * 0.5f - _causticLightColorOffset;
    }
}
