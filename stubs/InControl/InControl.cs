// Stands in for InControl (gamepad input library): the devices the host or a test attaches, the values
// of their controls, and the last vibration asked of them. No hardware is read.
using System;
using System.Collections.Generic;

namespace InControl
{
    public enum InputControlType
    {
        None,
        LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight, LeftStickButton,
        RightStickUp, RightStickDown, RightStickLeft, RightStickRight, RightStickButton,
        DPadUp, DPadDown, DPadLeft, DPadRight,
        LeftTrigger, RightTrigger, LeftBumper, RightBumper,
        Action1, Action2, Action3, Action4,
        Back, Start, Select, Menu, View, Options
    }

    /// <summary>
    /// One button or axis half of a device; its value (0..1) is set by whoever plays the hardware.
    /// </summary>
    public class InputControl
    {
        public float Value { get; private set; }

        public void SetValue(float value)
        {
            Value = value;
        }

        public static implicit operator float(InputControl control)
        {
            return control.Value;
        }
    }

    public class InputDevice
    {
        /// <summary>
        /// The device of no hardware: its controls stay at zero unless set.
        /// </summary>
        public static readonly InputDevice Null = new InputDevice("None");

        readonly Dictionary<InputControlType, InputControl> _controls = new Dictionary<InputControlType, InputControl>();

        public InputDevice(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public float LeftMotor { get; private set; }
        public float RightMotor { get; private set; }

        public InputControl GetControl(InputControlType type)
        {
            InputControl control;
            if (!_controls.TryGetValue(type, out control))
            {
                control = new InputControl();
                _controls.Add(type, control);
            }
            return control;
        }

        /// <summary>
        /// Presses (value &gt; 0) or releases (0) a control, as the hardware would.
        /// </summary>
        public void SetControl(InputControlType type, float value)
        {
            GetControl(type).SetValue(value);
        }

        public void Vibrate(float leftMotor, float rightMotor)
        {
            LeftMotor = leftMotor;
            RightMotor = rightMotor;
        }
    }

    /// <summary>
    /// The list of attached devices; the host attaches and detaches them, which raises the events.
    /// </summary>
    public static class InputManager
    {
        static readonly List<InputDevice> _devices = new List<InputDevice>();

        public static event Action<InputDevice> OnDeviceAttached;
        public static event Action<InputDevice> OnDeviceDetached;

        public static List<InputDevice> Devices { get { return _devices; } }

        public static void AttachDevice(InputDevice device)
        {
            _devices.Add(device);
            if (OnDeviceAttached != null) OnDeviceAttached(device);
        }

        public static void DetachDevice(InputDevice device)
        {
            if (_devices.Remove(device) && OnDeviceDetached != null) OnDeviceDetached(device);
        }

        /// <summary>
        /// Forgets the devices and the listeners, as a fresh start of the program would.
        /// </summary>
        public static void Reset()
        {
            _devices.Clear();
            OnDeviceAttached = null;
            OnDeviceDetached = null;
        }
    }
}
