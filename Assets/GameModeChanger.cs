/*
 * Turns left and right navigation input into steps around a ring of five game modes, and pushes
 * each change to the mode view, the map view and the work-in-progress label. Input is
 * edge-triggered: a press at value 1 acts once and is re-armed only when the value returns to 0.
 * HandleSceneLoaded shows the mode and bot panels and resets to Deathmatch.
 */
using UnityEngine;

public class GameModeChanger : MonoBehaviour
{
    private GameModes _currentMode = GameModes.Deathmatch;

    /// <summary>
    /// Cleared on a full press and set again only by a value of exactly 0, so holding the input, or
    /// values between 0 and 1, never step more than once.
    /// </summary>
    private bool _readyForInput = true;

    [SerializeField]
    private MapView _mapView;

    private const string SFX_TabLeft = "UI/Navigation/TabLeft";

    private const string SFX_TabRight = "UI/Navigation/TabRight";

    public void HandleNavigateInput(CharacterArm side, float value)
    {
        if (_readyForInput && value == 1)
        {
            _readyForInput = false;
            SwordyCanvas.Instance.GameModeView.HandleNavButtonPressed(side);

            if (side == CharacterArm.Left)
            {
                Locator.Audio.PlaySound(SFX_TabLeft);

                // Left steps backward from Deathmatch to Training, Sportsball, TeamDeathmatch,
                // LastManStanding and back to Deathmatch; the right branch walks the same ring
                // forward.
                if (_currentMode == GameModes.Deathmatch)
                {
                    SetModeTo(GameModes.Training);
                }
                else if (_currentMode == GameModes.LastManStanding)
                {
                    SetModeTo(GameModes.Deathmatch);
                }
                else if (_currentMode == GameModes.TeamDeathmatch)
                {
                    SetModeTo(GameModes.LastManStanding);
                }
                else if (_currentMode == GameModes.Sportsball)
                {
                    SetModeTo(GameModes.TeamDeathmatch);
                }
                else if (_currentMode == GameModes.Training)
                {
                    SetModeTo(GameModes.Sportsball);
                }
            }
            else
            {
                Locator.Audio.PlaySound(SFX_TabRight);

                if (_currentMode == GameModes.Deathmatch)
                {
                    SetModeTo(GameModes.LastManStanding);
                }
                else if (_currentMode == GameModes.LastManStanding)
                {
                    SetModeTo(GameModes.TeamDeathmatch);
                }
                else if (_currentMode == GameModes.TeamDeathmatch)
                {
                    SetModeTo(GameModes.Sportsball);
                }
                else if (_currentMode == GameModes.Sportsball)
                {
                    SetModeTo(GameModes.Training);
                }
                else if (_currentMode == GameModes.Training)
                {
                    SetModeTo(GameModes.Deathmatch);
                }
            }
        }
        else if (value == 0)
        {
            _readyForInput = true;
        }
    }

    private void SetModeTo(GameModes value)
    {
        _currentMode = value;
        SwordyCanvas.Instance.GameModeView.SetSelected(value);
        _mapView.HandleModeChange(value);

        // The WIP label stays hidden for Deathmatch and LastManStanding, and for Training only
        // when the global setting allows it; TeamDeathmatch and Sportsball always show it.
        if (value == GameModes.Deathmatch || value == GameModes.LastManStanding
            || (value == GameModes.Training && Locator.GlobalSettings.AllowTrainingMode))
        {
            SwordyCanvas.Instance.GameModeView.ShowWipText(false);
        }
        else
        {
            SwordyCanvas.Instance.GameModeView.ShowWipText(true);
        }
    }

    public void HandleSceneLoaded()
    {
        // The bot panel enabled here stays on, because Deathmatch is one of the modes for which
        // SetSelected keeps it shown.
        SwordyCanvas.Instance.GameModeView.SetEnabled(true);
        SwordyCanvas.Instance.BotCountView.SetEnabled(true);
        SetModeTo(GameModes.Deathmatch);
    }
}
