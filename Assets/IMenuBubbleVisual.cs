using UnityEngine;

/// <summary>
/// This visual will display a bubble indicator above the player on the current
/// menu location.
/// </summary>
public interface IMenuBubbleVisual 
{
    /// <summary>
    /// Sets the color of the bubble.
    /// </summary>
    void SetColor(Color color);

    /// <summary>
    /// time is the show or hide duration.
    /// </summary>
    void ShowInstruction(TutorialInputType button, float time);

    void HideInstruction(float time);

    void SetLightingAnchor(Transform value);
}
