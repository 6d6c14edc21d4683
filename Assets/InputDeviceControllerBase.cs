/*
 * Holds the shared surface for one controller: a bit flag naming each control, a subject per
 * control whose read-only observable is what other code subscribes to, and vibration helpers that
 * drive the wrapped InControl device. Subclasses implement Poll, which reads the device, pushes
 * values into the protected subjects and records which controls were active in the protected input
 * bitmask. VibratePulse, Vibrate and Name all go through MyInputDevice, so it must be set before
 * any of them is used.
 */
using System.Collections;
using UnityEngine;
using UniRx;
using InControl;

public abstract class InputDeviceControllerBase : IInputDeviceController
{
    private const float MinimumVibrateValue = 0.01f;
    /// <summary>
    /// Each flag is a distinct power of two so a poll can OR them into one int; for example a held
    /// action one plus start gives 256 | 4096 = 4352, and the two stick flags 1 and 2 can be masked
    /// out to ask whether any button is down.
    /// </summary>
    protected const int LOWER = 1; //1
    protected const int UPPER = 2; //2
    protected const int LOWER_ACTION = 4;   //4
    protected const int UPPER_ACTION = 8;   //8
    protected const int RIGHT_GRAB = 16;    //16            
    protected const int RIGHT_TRIGGER = 32; //32        
    protected const int LEFT_GRAB = 64;  //64
    protected const int LEFT_TRIGGER = 128;//128          
    protected const int ACTION_ONE = 256;//256
    protected const int ACTION_TWO = 512;//512
    protected const int ACTION_THREE = 1024;//1024
    protected const int ACTION_FOUR = 2048;//2048
    protected const int START = 4096;//4096
    protected const int BACK = 8192;//8192
    protected const int ARROW_LEFT = 16384;
    protected const int ARROW_RIGHT = 32768;
    protected const int ARROW_UP = 65536;
    protected const int ARROW_DOWN = 131072;
    protected const int MENU = 262144;
    protected const int VIEW = 524288;

    /// <summary>
    /// Subclasses call OnNext on these during Poll; outside code only sees them through the
    /// IObservable properties below, so it can subscribe but not push values.
    /// </summary>
    protected readonly ISubject<IInputDeviceController> _whenAnyButtonDown = new Subject<IInputDeviceController>();
    protected readonly ISubject<float> _whenStartPressed = new Subject<float>();
    protected readonly ISubject<float> _whenBackPressed = new Subject<float>();
    protected readonly ISubject<float> _whenActionOne = new Subject<float>();
    protected readonly ISubject<float> _whenActionTwo = new Subject<float>();
    protected readonly ISubject<float> _whenActionThree = new Subject<float>();
    protected readonly ISubject<float> _whenActionFour = new Subject<float>();
    protected readonly ISubject<float> _whenLeftGrab = new Subject<float>();
    protected readonly ISubject<float> _whenLeftAction = new Subject<float>();
    protected readonly ISubject<float> _whenRightGrab = new Subject<float>();
    protected readonly ISubject<float> _whenRightAction = new Subject<float>();
    protected readonly ISubject<Vector2> _whenLowerAxis = new Subject<Vector2>();
    protected readonly ISubject<float> _whenLowerAction = new Subject<float>();
    protected readonly ISubject<Vector2> _whenUpperAxis = new Subject<Vector2>();
    protected readonly ISubject<float> _whenUpperAction = new Subject<float>();
    protected readonly ISubject<float> _whenArrowLeft = new Subject<float>();
    protected readonly ISubject<float> _whenArrowRight = new Subject<float>();
    protected readonly ISubject<float> _whenArrowUp = new Subject<float>();
    protected readonly ISubject<float> _whenArrowDown = new Subject<float>();

    public InputDevice MyInputDevice { get; protected set; }
    public IObservable<IInputDeviceController> WhenAnyButtonDown { get { return _whenAnyButtonDown; } }
    public IObservable<float> WhenStartPressed { get { return _whenStartPressed; } }
    public IObservable<float> WhenBackPressed { get { return _whenBackPressed; } }
    public IObservable<float> WhenActionOne { get { return _whenActionOne; } }
    public IObservable<float> WhenActionTwo { get { return _whenActionTwo; } }
    public IObservable<float> WhenActionThree { get { return _whenActionThree; } }
    public IObservable<float> WhenActionFour { get { return _whenActionFour; } }
    public IObservable<float> WhenLeftGrab { get { return _whenLeftGrab; } }
    public IObservable<float> WhenLeftAction { get { return _whenLeftAction; } }
    public IObservable<float> WhenRightGrab { get { return _whenRightGrab; } }
    public IObservable<float> WhenRightAction { get { return _whenRightAction; } }
    public IObservable<Vector2> WhenLowerAxis { get { return _whenLowerAxis; } }
    public IObservable<float> WhenLowerAction { get { return _whenLowerAction; } }
    public IObservable<Vector2> WhenUpperAxis { get { return _whenUpperAxis; } }
    public IObservable<float> WhenUpperAction { get { return _whenUpperAction; } }
    public IObservable<float> WhenArrowLeft { get { return _whenArrowLeft; } }
    public IObservable<float> WhenArrowRight { get { return _whenArrowRight; } }
    public IObservable<float> WhenArrowUp { get { return _whenArrowUp; } }
    public IObservable<float> WhenArrowDown { get { return _whenArrowDown; } }
    /// <summary>
    /// Reads through to the wrapped device, so it needs MyInputDevice set first.
    /// </summary>
    public string Name { get { return MyInputDevice.Name; } }
    public uint Id { get; private set; }

    /// <summary>
    /// Bitmask of the controls that were active on the latest Poll, built from the flags above.
    /// </summary>
    protected int input;
    protected InputControlsConfig _config;

    public abstract void Poll();
    /// <summary>
    /// Reference comparison against the wrapped device; the manager uses it to match attach and
    /// detach events to existing controllers.
    /// </summary>
    public bool Compare(InputDevice device)
    {
        return MyInputDevice == device;
    }

    private Task _vibratePulseTask;

    public void VibratePulse()
    {
        Debug.Log("Vibrate pulse standard");

        // Stopping the earlier pulse task first means its pending switch-off cannot cut a newer
        // pulse short, so each call gives a full pulse measured from that call.
        if (_vibratePulseTask != null)
        {
            _vibratePulseTask.Stop();
            _vibratePulseTask = null;
        }

        _vibratePulseTask = new Task(VibratePulseRoutine());
    }

    private IEnumerator VibratePulseRoutine()
    {
        // Both motors run at full strength for 0.1 seconds, then are set to zero.
        MyInputDevice.Vibrate(1, 1);
        yield return new WaitForSeconds(0.1f);
        MyInputDevice.Vibrate(0, 0);
    }

    public void Vibrate(float leftMotor, float rightMotor, float leftTrigger, float rightTrigger)
    {
        // Values under 0.01, negatives included, are forced to zero so a near-zero request
        // switches that motor off.
        if (leftMotor < MinimumVibrateValue) { leftMotor = 0f; }
        if (rightMotor < MinimumVibrateValue) { rightMotor = 0f; }
        if (leftTrigger < MinimumVibrateValue) { leftTrigger = 0f; }
        if (rightTrigger < MinimumVibrateValue) { rightTrigger = 0f; }

        // The device takes two motor values: the left motor passes through, and the right gets the
        // largest of the right motor and both triggers. For example (0.005, 0.3, 0.6, 0.2) becomes
        // left 0 and right 0.6.
        MyInputDevice.Vibrate(leftMotor, Mathf.Max(Mathf.Max(leftTrigger, rightTrigger), rightMotor));
    }

    public void HandleUpate()
    {

    }
}
