/*
 * Passes end-of-match menu input and visibility straight to the shared canvas's
 * EndOfMatchMenuView, so the level view can drive that menu without holding a reference to it.
 */
using UnityEngine;

public class DeathmatchLevelViewRefMB : BaseLevelViewRefMB, IDeathmatchLevelViewRefMB
{
    public void HandleActionOne(float value)
    {
        SwordyCanvas.Instance.EndOfMatchMenuView.HandleActionOne(value);
    }

    public void HandleLowerAxisInput(Vector2 value)
    {
        SwordyCanvas.Instance.EndOfMatchMenuView.HandleAxisInput(value);
    }

    public void HandleNavigateInput(CharacterArm side, float value)
    {
        SwordyCanvas.Instance.EndOfMatchMenuView.HandleNavigateInput(side, value);
    }

    public void EndOfMatchUiEnabled(bool value)
    {
        SwordyCanvas.Instance.EndOfMatchMenuView.SetEnabled(value);
    }
}
