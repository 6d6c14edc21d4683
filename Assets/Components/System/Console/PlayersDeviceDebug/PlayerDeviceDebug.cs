using System;
using UniRx;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Components.System.Console.PlayersDeviceDebug
{
    /// <summary>
    /// Adds a debug panel to the console for every input device that is found, named after the
    /// device. Devices are found from Unity start on, after the console has set the view.
    /// </summary>
    public class PlayerDeviceDebug
    {
        private IPlayerDeviceDebugView _view;

        public PlayerDeviceDebug(IInputDeviceManager inputDeviceManager)
        {
            inputDeviceManager.WhenNewInputDevice.Subscribe(HandleNewInputDevice);
        }

        public void SetView(IPlayerDeviceDebugView value)
        {
            _view = value;
        }

        private void HandleNewInputDevice(IInputDeviceController device)
        {
            if (_view == null)
                return;

            IPlayerDeviceDebugPanelView panel = Object.Instantiate(ResourceDumpMB.Instance.PlayerDeviceDebugPanelView, _view.PanelContainer);
            panel.SetTextDevice(device.Name);
            panel.SetVisiblePlayer(false);
            panel.SetVisibleCharacter(false);
        }
    }
}
