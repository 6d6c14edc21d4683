/*
 * Controls menus: allowing them, setting their location, toggling the expo mode controls menu and
 * the system menu, resetting, and taking submit, context change and navigation input.
 */
using UnityEngine;
using UniRx;

public interface IMenuManager 
{
    void SetMenusAllowed(bool value);

    void SetMenuLocation(Vector3 value);

    IObservable<Unit> WhenExpoModeControlsMenuComplete { get; }

    void ToggleExpoModeControlsMenu();

    void Reset();

    void HandleSubmitInput(float value);

    void HandleContextChangeInput(CharacterArm side, float value);

    void ToggleSystemMenuInput();

    void HandleNavigateInput(Vector2 value);    
}
