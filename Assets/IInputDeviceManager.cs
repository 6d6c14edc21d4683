using UnityEngine;
using UniRx;

public interface IInputDeviceManager 
{
    /// <summary>
    /// Raised for every device that is detected, even when no player is attached to it.
    /// </summary>
    IObservable<IInputDeviceController> WhenNewInputDevice { get; }

    /// <summary>
    /// Raised when an unassigned device asks to join as a new player.
    /// </summary>
    IObservable<IInputDeviceController> WhenNewPlayerRequest { get; }

    /// <summary>
    /// Raised when no device is tied to a player any more.
    /// </summary>
    IObservable<Unit> WhenNoPlayerAssociations { get; }

    /// <summary>
    /// PollInput runs during the frame, and PollInputLate runs after other updates.
    /// </summary>
    void PollInput();

    void PollInputLate();

    /// <summary>
    /// This device is now associated with a player or non player entity.
    /// </summary>
    void SetInputAssociation(IInputDeviceController value);

    /// <summary>
    /// The device is no longer belongs to a player.
    /// </summary>
    void RemoveDevice(IInputDeviceController value);

    /// <summary>
    /// Create a device that uses keyboard input for the focused window in Unity.
    /// </summary>
    void CreateVirtualDevice();
}
