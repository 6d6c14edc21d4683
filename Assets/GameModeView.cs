/*
 * Shows the current game mode: its title, a work-in-progress label, the left and right arrows and
 * one highlighted button per mode. SetSelected is the central call; it updates the title, decides
 * whether the bot count panel is visible and sets the selected state on every mode button.
 * SetEnabled and TempEnabled follow the same remembered-visibility pattern as the bot count view.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameModeView : MonoBehaviour
{
    [SerializeField, Header("Main")]
    private Text _modeTitleText;

    [SerializeField]
    private GameObject _wipText;

    [SerializeField]
    private Button _leftButton;

    [SerializeField]
    private Button _rightButton;

    [SerializeField, Header("Modes")]
    private GameModeButton _deathmatchButton;

    [SerializeField]
    private GameModeButton _lastManStandingButton;

    [SerializeField]
    private GameModeButton _teamDeathmatchButton;

    [SerializeField]
    private GameModeButton _sportsballButton;

    [SerializeField]
    private GameModeButton _trainingButton;

    private bool _enabled;

    public void SetEnabled(bool value)
    {
        _enabled = value;
        gameObject.SetActive(value);
    }

    public void TempEnabled(bool value)
    {
        if (value)
        {
            // Reshows the view only if SetEnabled last enabled it, so a temporary hide cannot
            // override a deliberate one.
            if (_enabled)
            {
                gameObject.SetActive(true);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void SetSelected(GameModes value)
    {
        // Only Deathmatch and LastManStanding keep the bot count panel, and Training is titled
        // TESTING. A value outside the five modes changes neither title nor panel but still
        // deselects every button.
        if (value == GameModes.Deathmatch)
        {
            SwordyCanvas.Instance.BotCountView.SetEnabled(true);
            _modeTitleText.text = "DEATHMATCH";
        }
        else if (value == GameModes.LastManStanding)
        {
            SwordyCanvas.Instance.BotCountView.SetEnabled(true);
            _modeTitleText.text = "LAST MAN STANDING";
        }
        else if (value == GameModes.TeamDeathmatch)
        {
            SwordyCanvas.Instance.BotCountView.SetEnabled(false);
            _modeTitleText.text = "TEAM DEATHMATCH";
        }
        else if (value == GameModes.Sportsball)
        {
            SwordyCanvas.Instance.BotCountView.SetEnabled(false);
            _modeTitleText.text = "SPORTSBALL";
        }
        else if (value == GameModes.Training)
        {
            SwordyCanvas.Instance.BotCountView.SetEnabled(false);
            _modeTitleText.text = "TESTING";
        }

        // All five buttons are told their state on each call; a button ignores a call that doesn't
        // change its state, so only the old and new buttons animate.
        _deathmatchButton.SetSelect(value == GameModes.Deathmatch);
        _lastManStandingButton.SetSelect(value == GameModes.LastManStanding);
        _teamDeathmatchButton.SetSelect(value == GameModes.TeamDeathmatch);
        _sportsballButton.SetSelect(value == GameModes.Sportsball);
        _trainingButton.SetSelect(value == GameModes.Training);
    }

    public void HandleNavButtonPressed(CharacterArm side)
    {
        // Selecting the arrow button gives visual feedback for the pressed side; any other
        // CharacterArm value does nothing.
        if (side == CharacterArm.Left)
        {
            _leftButton.Select();
        }
        else if (side == CharacterArm.Right)
        {
            _rightButton.Select();
        }
    }

    public void ShowWipText(bool value)
    {
        _wipText.SetActive(value);
    }
}
