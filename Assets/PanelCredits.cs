using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls the credits with the stick while the credits tab is open.
/// </summary>
public class PanelCredits : MonoBehaviour
{
    [SerializeField] private ScrollRect _scroll;
    /// <summary>
    /// Share of the whole list scrolled per second at full deflection.
    /// </summary>
    [SerializeField] private float _scrollSpeed = 0.5f;

    /// <summary>
    /// Real time is used because the game is frozen while the system menu is open.
    /// </summary>
    public void HandleNavigateInput(Vector2 value)
    {
        _scroll.verticalNormalizedPosition = Mathf.Clamp01(_scroll.verticalNormalizedPosition + value.y * _scrollSpeed * Time.unscaledDeltaTime);
    }
}
