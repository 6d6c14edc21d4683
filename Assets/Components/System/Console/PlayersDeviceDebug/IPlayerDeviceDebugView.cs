using UnityEngine;

namespace Assets.Components.System.Console.PlayersDeviceDebug
{
    /// <summary>
    /// The console's list of input devices, one panel each.
    /// </summary>
    public interface IPlayerDeviceDebugView
    {
        Transform PanelContainer { get; }
    }
}
