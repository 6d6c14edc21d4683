/*
 * Tracks every input device and which of them belong to players, using three lists. A newly found
 * device becomes a free controller whose any-button stream raises WhenNewPlayerRequest; outside
 * code answers with SetInputAssociation, which drops that subscription and moves the controller to
 * the player list polled by PollInput. When a device detaches, a free controller is dropped while
 * a player's is parked in the detached list, so the same controller returns to the player list if
 * the device reattaches. RemoveDevice returns a player's controller to the free list after a short
 * delay.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;
using InControl;

public class SwordyInputDeviceManager_InControl : IInputDeviceManager
{
    private const float ReaddDeviceDelay = 0.5f; //Workaround for the PS4 controller being detached for half a second when pairing occurs.

    /// <summary>
    /// Controllers not yet owned by a player; PollInputLate polls them so their any-button stream
    /// can fire.
    /// </summary>
    private readonly List<IInputDeviceController> _freeDevices = new List<IInputDeviceController>();
    private readonly List<IInputDeviceController> _playerAssociation = new List<IInputDeviceController>();
    /// <summary>
    /// Player controllers whose device went away, kept so CheckIfDeviceRejoined can restore them.
    /// </summary>
    private readonly List<IInputDeviceController> _detachedAssociation = new List<IInputDeviceController>();
    /// <summary>
    /// Any-button subscription of each free controller, keyed by controller so it can be disposed
    /// when the controller is claimed.
    /// </summary>
    private readonly Dictionary<IInputDeviceController, System.IDisposable> _subs = new Dictionary<IInputDeviceController, System.IDisposable>();
    private readonly ISubject<IInputDeviceController> _whenNewInputDevice = new Subject<IInputDeviceController>();
    private readonly ISubject<IInputDeviceController> _whenNewPlayerRequest = new Subject<IInputDeviceController>();
    private readonly ISubject<Unit> _whenNoPlayerAssociations = new Subject<Unit>();

    public IObservable<IInputDeviceController> WhenNewInputDevice { get { return _whenNewInputDevice; } }
    public IObservable<IInputDeviceController> WhenNewPlayerRequest { get { return _whenNewPlayerRequest; } }
    public IObservable<Unit> WhenNoPlayerAssociations { get { return _whenNoPlayerAssociations; } }

    private IInputDeviceController _rejoin;
    private InputDeviceController_InControl _newInputDevice;

    public SwordyInputDeviceManager_InControl()
    {
        // Hooking waits for the start event; devices already known are handled first, then attach
        // and detach events are followed.
        Locator.UnityEvents.WhenStart.Subscribe(x =>
        {
            InputManager.Devices.ForEach(HandleNewInputDevice);
            InputManager.OnDeviceAttached += HandleNewInputDevice;
            InputManager.OnDeviceDetached += HandleInputDeviceDetached;
        });
    }

    public void PollInput()
    {
        if (_playerAssociation.Any())
        {
            for (int i = 0; i < _playerAssociation.Count; i++)
            {
                _playerAssociation[i].Poll();
            }
        }
    }

    public void PollInputLate()
    {
        if (_freeDevices.Any())
        {
            for (int i = 0; i < _freeDevices.Count; i++)
            {
                _freeDevices[i].Poll();
            }
        }
    }

    public void SetInputAssociation(IInputDeviceController value)
    {
        // Disposing first stops a claimed controller from raising more player requests; the
        // Contains check keeps the player list free of duplicates, so a second call changes
        // nothing.
        if (_subs.ContainsKey(value))
        {
            _subs[value].Dispose();
            _subs.Remove(value);
        }

        if (_freeDevices.Contains(value))
        {
            _freeDevices.Remove(value);
        }

        if (!_playerAssociation.Contains(value))
        {
            _playerAssociation.Add(value);
        }
    }

    public void RemoveDevice(IInputDeviceController value)
    {
        // The controller leaves the player list at once but only becomes free again, with a fresh
        // subscription, when ReaddDeviceAfterTime runs after ReaddDeviceDelay.
        _playerAssociation.Remove(value);
        _subs.Remove(value);

        
        new Task(ReaddDeviceAfterTime(value, ReaddDeviceDelay));        //Workaround for the PS4 controller where it will detach and reattach while doing the bluetooth pairing.
    }

    public void CreateVirtualDevice()
    {
        // The AI controller is not put in any list here; it is only announced as a player request,
        // and is polled once SetInputAssociation adds it to the player list.
        HandleNewDeviceRequestPlayer(new AIInputDeviceControllerIC());
    }

    private IEnumerator ReaddDeviceAfterTime(IInputDeviceController value, float delay)
    {
        yield return new WaitForSeconds(delay);
        _freeDevices.Add(value);
        _subs.Add(value, value.WhenAnyButtonDown.Subscribe(HandleNewDeviceRequestPlayer));
    }

    // A new InputDevice is discovered. We don't know yet if it is Slayer or Human.
    // It can also be a detached device attempting to rejoin.
    private void HandleNewInputDevice(InputDevice inputDevice)
    {
        // A match means this device belonged to a player before it detached, so the old
        // controller, with its existing subscribers, goes back to the player list instead of a new
        // one being made.
        _rejoin = CheckIfDeviceRejoined(inputDevice);

        if (_rejoin == null)
        {
            _newInputDevice = new InputDeviceController_InControl(inputDevice);
            _freeDevices.Add(_newInputDevice);
            _whenNewInputDevice.OnNext(_newInputDevice);
            _subs.Add(_newInputDevice, _newInputDevice.WhenAnyButtonDown.Subscribe(HandleNewDeviceRequestPlayer));
        }
        else
        {
            _detachedAssociation.Remove(_rejoin);
            _playerAssociation.Add(_rejoin);
        }
    }

    private void HandleNewDeviceRequestPlayer(IInputDeviceController inputDevice)
    {
        _whenNewPlayerRequest.OnNext(inputDevice);
    }

    private IInputDeviceController CheckIfDeviceRejoined(InputDevice inputDevice)
    {
        // Starting at -1 lets the do-while increment before its first look. With two detached
        // controllers and the second matching: i becomes 0, no match, 0 < 1 so loop, i becomes 1,
        // match, stop, return index 1. Without a match the loop ends at the last index and null is
        // returned.
        int i = -1;
        bool foundDevice = false;
        // The count check keeps an empty list from being indexed at 0.
        if (_detachedAssociation.Count > 0)
        {
            do
            {
                i++;
                if (_detachedAssociation[i].Compare(inputDevice))
                {
                    foundDevice = true;
                }
            }
            while (!foundDevice && i < _detachedAssociation.Count - 1);
        }

        if (foundDevice)
        {
            return _detachedAssociation[i];
        }

        return null;
    }

    private void HandleInputDeviceDetached(InputDevice device)
    {
        // Both lists are searched because the device may be free or owned by a player.
        DetachFreeDevice(device);
        DetachAssociatedPlayer(device);
    }

    private void DetachAssociatedPlayer(InputDevice device)
    {
        // The index only advances when nothing was removed, since RemoveAt shifts the next
        // controller into slot i; every matching controller is moved, not only the first.
        for (int i = 0; i < _playerAssociation.Count;)
        {
            if (_playerAssociation[i].Compare(device))
            {
                _detachedAssociation.Add(_playerAssociation[i]);
                _playerAssociation.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
    }

    private void DetachFreeDevice(InputDevice device)
    {
        for (int i = 0; i < _freeDevices.Count; )
        {
            if (_freeDevices[i].Compare(device))
            {
                _freeDevices.RemoveAt(i);
            }
            else
            {
                i++;
            }
        }
    }
}
