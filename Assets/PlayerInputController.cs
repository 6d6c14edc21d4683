/*
 * Connects one input device controller to any number of receivers. The constructor subscribes once
 * to each forwarded device stream, and every emitted value is passed to the matching control of
 * each receiver in list order. Since the handlers read the receiver list when a value arrives,
 * receivers added or removed later take effect from the next value on.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;

class PlayerInputController : IPlayerInputController, IPlayerInputControllerImp
{
    /// <summary>
    /// Set once in the constructor; the subscriptions made there stay tied to this device.
    /// </summary>
    public IInputDeviceController Device { get; private set; }
    private readonly List<IControlsInputReceiver> _receivers;

    public PlayerInputController(IInputDeviceController device)
    {
        _receivers = new List<IControlsInputReceiver>();

        Device = device;
        // Stick streams go to SetAxis as a Vector2, trigger and button streams to SetAction or
        // SetGrab as a float.
        Device.WhenLowerAxis.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].Lower.SetAxis(args); } });
        Device.WhenLowerAction.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].Lower.SetAction(args); } });
        Device.WhenUpperAxis.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].Upper.SetAxis(args); } });
        Device.WhenUpperAction.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].Upper.SetAction(args); } });
        Device.WhenLeftAction.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].Left.SetAction(args); } });
        Device.WhenLeftGrab.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].Left.SetGrab(args); } });
        Device.WhenRightAction.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].Right.SetAction(args); } });
        Device.WhenRightGrab.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].Right.SetGrab(args); } });
        // For the InControl controller this stream also carries Menu values and the back stream
        // carries View, so receivers' Start and Back controls react to both.
        Device.WhenStartPressed.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].Start.SetAction(args); } });
        Device.WhenBackPressed.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].Back.SetAction(args); } });
        Device.WhenActionOne.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].ActionOne.SetAction(args); } });
        Device.WhenActionThree.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].ActionThree.SetAction(args); } });
        Device.WhenArrowLeft.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].ArrowLeft.SetAction(args); } });
        Device.WhenArrowRight.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].ArrowRight.SetAction(args); } });
        Device.WhenArrowUp.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].ArrowUp.SetAction(args); } });
        Device.WhenArrowDown.Subscribe(args => { for (int i = 0; i < _receivers.Count; i++)
        { _receivers[i].ArrowDown.SetAction(args); } });
    }

    /// <summary>
    /// No duplicate check: a receiver added twice gets each value twice, and RemoveReceiver drops
    /// only the first match.
    /// </summary>
    public void AddReceiver(IControlsInputReceiver value)
    {
        _receivers.Add(value);
    }

    public void RemoveReceiver(IControlsInputReceiver value)
    {
        _receivers.Remove(value);
    }
}
