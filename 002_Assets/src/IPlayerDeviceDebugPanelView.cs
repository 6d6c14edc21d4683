using System;
using UnityEngine;

/// <summary>
/// Debug panel showing device, player and character buttons.
/// </summary>
public interface IPlayerDeviceDebugPanelView {

    UniRx.IObservable<UniRx.Unit> WhenButtonPressedDevice { get; }

    UniRx.IObservable<UniRx.Unit> WhenButtonPressedPlayer { get; }

    UniRx.IObservable<UniRx.Unit> WhenButtonPressedCharacter { get; }

    void SetVisiblePlayer(bool value);

    void SetVisibleCharacter(bool value);

    void SetTextDevice(string value);
}
