/*
 * Drives the end-of-match menu from controller input, with the selection switching between Rematch
 * and Map. Bumper input through HandleNavigateInput acts once per full press and re-arms on
 * release. Stick input through HandleAxisInput needs more than 0.2 of horizontal tilt and moves at
 * most once every 0.4 seconds. While the menu is enabled, Update re-selects the chosen button
 * whenever the EventSystem's selection has moved elsewhere. HandleActionOne carries out the chosen
 * option, and Reset disables the menu and clears the input state.
 */
using Foundation.Locator;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class EndOfMatchMenuView : MonoBehaviour
{
    private const float MinInputValue = 0.2f;
    private const float InputWait = 0.4f;

    private const string SFX_TabLeft = "UI/Navigation/TabLeft";
    private const string SFX_TabRight = "UI/Navigation/TabRight";

    #region Unity

    [Header("Buttons")]
    [SerializeField]
    private Button _rematchButton = null;

    [SerializeField]
    private Button _mapButton = null;

    [SerializeField]
    private Button _gif1Button = null;

    [SerializeField]
    private Button _gif2Button = null;

    [SerializeField]
    private Button _galleryButton = null;

    #endregion

    #region Properties

    private bool _menuEnabled;

    /// <summary>
    /// Not changed by Reset, so re-enabling the menu restores the last chosen option.
    /// </summary>
    private EndOfMatchButton _selectedOption;
    private Button _selectedButton;

    private bool _readyForInputBumper = true;
    /// <summary>
    /// Starts far in the past so the first stick input after a level load passes the timing check.
    /// </summary>
    private float _lastInput = -100;

    #endregion

    #region Unity

    private void Update()
    {
        // Forces the selection back each frame so the highlighted button always matches
        // _selectedOption.
        if (_menuEnabled && EventSystem.current.currentSelectedGameObject != _selectedButton.gameObject)
        {
            _selectedButton.Select();
        }
    }

    #endregion

    #region Public

    public void SetEnabled(bool value)
    {
        _menuEnabled = value;
        gameObject.SetActive(value);

        if (value)
        {
            _rematchButton.Select();
            _mapButton.Select();
            // The final selection comes from the stored option, not from the two Select calls
            // above it.
            SetSelected(_selectedOption);
        }
    }

    public void SetSelected(EndOfMatchButton value)
    {
        _selectedOption = value;

        switch (value)
        {
            case EndOfMatchButton.Rematch:
                _selectedButton = _rematchButton;
                _rematchButton.Select();
                break;
            case EndOfMatchButton.Map:
                _selectedButton = _mapButton;
                _mapButton.Select();
                break;
        }
    }

    public void HandleNavigateInput(CharacterArm side, float value)
    {
        // Only a value of exactly 1 triggers and only exactly 0 re-arms; values in between do
        // neither. The arm flag updates even while the menu is disabled, but Navigate ignores such
        // presses.
        if (_readyForInputBumper && value == 1)
        {
            _readyForInputBumper = false;
            Navigate(side);
        }
        else if (value == 0)
        {
            _readyForInputBumper = true;
        }
    }

    public void HandleAxisInput(Vector2 value)
    {
        // For example, a move at 5.0 seconds since level load blocks stick moves until after 5.4
        // seconds, however far the stick is held.
        if (_menuEnabled && Mathf.Abs(value.x) > MinInputValue && (_lastInput + InputWait) < Time.timeSinceLevelLoad)
        {
            _lastInput = Time.timeSinceLevelLoad;

            // Left
            if (value.x < 0)
            {
                Navigate(CharacterArm.Left);
            }
            // Right
            else
            {
                Navigate(CharacterArm.Right);
            }
        }
    }

    public void HandleActionOne(float value)
    {
        if (_menuEnabled)
        {
            switch (_selectedOption)
            {
                // Only Rematch and Map act; the Gif and Gallery cases only log, and Navigate never
                // selects them.
                case EndOfMatchButton.Rematch: // Rematch
                    GameManager.Instance.RematchResetLevel();
                    break;
                case EndOfMatchButton.Map: // Map
                    GameManager.Instance.ResetToLevel(SwordyLevels.OverworldMap, false);
                    break;
                case EndOfMatchButton.Gif1: // GIF 1
                    Debug.Log("Show Gif 1");
                    break;
                case EndOfMatchButton.Gif2: // GIF 2
                    Debug.Log("Show Gif 2");
                    break;
                case EndOfMatchButton.Gallery: // Gallery
                    Debug.Log("Show Gallery");
                    break;
            }
        }
    }

    #endregion

    #region Private

    private void Navigate(CharacterArm side)
    {
        if (_menuEnabled)
        {
            // Both directions toggle between Rematch and Map in the same way; only the sound
            // differs. Any other stored option is left unchanged.
            if (side == CharacterArm.Left)
            {
                Locator.Audio.PlaySound(SFX_TabLeft);

                if (_selectedOption == EndOfMatchButton.Rematch)
                {
                    SetSelected(EndOfMatchButton.Map);
                }
                else if (_selectedOption == EndOfMatchButton.Map)
                {
                    SetSelected(EndOfMatchButton.Rematch);
                }
            }
            else
            {
                Locator.Audio.PlaySound(SFX_TabRight);

                if (_selectedOption == EndOfMatchButton.Rematch)
                {
                    SetSelected(EndOfMatchButton.Map);
                }
                else if (_selectedOption == EndOfMatchButton.Map)
                {
                    SetSelected(EndOfMatchButton.Rematch);
                }
            }
        }
    }

    #endregion

    public void Reset()
    {
        SetEnabled(false);
        _readyForInputBumper = true;
        _lastInput = -100;
    }
}
