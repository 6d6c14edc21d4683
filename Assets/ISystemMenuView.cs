/*
 * System menu that shows, hides and exposes its graphics settings.
 */
using UnityEngine;

public interface ISystemMenuView {
    void Show();
    void Hide();
    GraphicsSettings GraphicsSettings { get; }
}
