using UnityEngine;

/// <summary>
/// Input controller must respond to any button press and convert
/// the button press into control events.
/// Currently the only type of control events are the same used by
/// the DudeDevice class.
/// </summary>
public interface IInputDeviceController {

    /// <summary>
    /// An event that is triggered when ANY button is pressed
    /// on a controller. Mainly used to allow new players to join
    /// by pressing any button.
    /// </summary>
    IObservable<IInputDeviceController> WhenAnyButtonDown { get; }

    /// <summary>
    /// Button streams carry the analog value of the button, not just pressed or released.
    /// </summary>
    IObservable<float> WhenStartPressed { get; }

    IObservable<float> WhenBackPressed { get; }

    IObservable<float> WhenActionOne { get; }

    IObservable<float> WhenActionTwo { get; }

    IObservable<float> WhenActionThree { get; }

    IObservable<float> WhenActionFour { get; }

    IObservable<float> WhenLeftGrab { get; }

    /// <summary>
    /// Action for swinging or pulling
    /// </summary>
    IObservable<float> WhenLeftAction { get; }

    IObservable<float> WhenRightGrab { get; }

    IObservable<float> WhenRightAction { get; }

    /// <summary>
    /// Lower axis drives movement, and its action is the roll.
    /// </summary>
    IObservable<Vector2> WhenLowerAxis { get; }

    /// <summary>
    /// Use this to invoke a roll
    /// </summary>
    IObservable<float> WhenLowerAction { get; }

    IObservable<Vector2> WhenUpperAxis { get; }

    /// <summary>
    /// Use this to stop roll or neck cling
    /// </summary>
    IObservable<float> WhenUpperAction { get; }

    IObservable<float> WhenArrowLeft { get; }

    IObservable<float> WhenArrowRight { get; }

    IObservable<float> WhenArrowUp { get; }

    IObservable<float> WhenArrowDown { get; }

    /// <summary>
    /// Id is unsigned, so it can never be negative.
    /// </summary>
    string Name { get; }

    uint Id { get; }

    /// <summary>
    /// Matches this controller to an InControl device so an existing controller is reused rather
    /// than duplicated.
    /// </summary>
    bool Compare(InControl.InputDevice device);

    /// <summary>
    /// Poll reads the device state and pushes it into the streams, and it has to run each frame
    /// before consumers read.
    /// </summary>
    void Poll();

    void VibratePulse();

    /// <summary>
    /// Motor strengths for the two rumble motors and the two triggers.
    /// </summary>
    void Vibrate(float leftMotor, float rightMotor, float leftTrigger, float rightTrigger);

    /// <summary>
    /// Per-frame update, for example to end vibration once its time is up.
    /// </summary>
    void HandleUpate();
}
