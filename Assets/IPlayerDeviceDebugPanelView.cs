/*
 * Debug panel that reports device, player and character button presses as observables, toggles
 * player and character visibility, and shows device text.
 */
using System;
using UnityEngine;

public interface IPlayerDeviceDebugPanelView {

    IObservable<UniRx.Unit> WhenButtonPressedDevice { get; }

    IObservable<UniRx.Unit> WhenButtonPressedPlayer { get; }

    IObservable<UniRx.Unit> WhenButtonPressedCharacter { get; }

    void SetVisiblePlayer(bool value);

    void SetVisibleCharacter(bool value);

    void SetTextDevice(string value);
}
