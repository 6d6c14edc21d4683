/*
 * Hands the console code its prefab references through three interfaces at once; TerminalViewRef
 * and PlayersViewRef both return this same component, so a single serialized instance serves the
 * console, its terminal and its player-device panel.
 */
using UnityEngine;
using Foundation.Databinding.View;
using Assets.Components.System.Console.PlayersDeviceDebug;

/// <summary>
/// The dev console prefab's references: the settings and terminal bindings, the terminal's
/// containers, the device panel container and the objects hidden with the console.
/// </summary>
public class DevConsoleViewRefMB : MonoBehaviour, IDevConsoleViewRefMB, ITerminalViewRef, IPlayerDeviceDebugView
{
    [SerializeField] private BindingContext _settingsBinding;
    [SerializeField] private BindingContext _terminalBinding;
    [SerializeField] private Transform _debugTextContainer;
    [SerializeField] private Transform _typeContainer;
    [SerializeField] private Transform _panelContainer;
    [SerializeField] private GameObject[] _visibilityObjects;

    public BindingContext SettingsBinding { get { return _settingsBinding; } }
    public BindingContext TerminalBinding { get { return _terminalBinding; } }
    /// <summary>
    /// Returning this rather than a separate component means the terminal's containers are the
    /// fields set on this same object.
    /// </summary>
    public ITerminalViewRef TerminalViewRef { get { return this; } }
    public IPlayerDeviceDebugView PlayersViewRef { get { return this; } }
    public GameObject[] VisibilityObjects { get { return _visibilityObjects; } }
    public Transform DebugTextContainer { get { return _debugTextContainer; } }
    public Transform TypeContainer { get { return _typeContainer; } }
    public Transform PanelContainer { get { return _panelContainer; } }

    public void SetParent(Transform parent)
    {
        // Assigning parent keeps the console's world position, rotation and scale, not its local
        // ones.
        transform.parent = parent;
    }
}
