using Assets.Components.System.Console.PlayersDeviceDebug;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the dev console from its prefab under the given parent: binds the settings and the
/// terminal, and hands the device list to PlayerDeviceDebug. The console starts hidden.
/// </summary>
public class DevConsoleController
{
    private readonly IDevConsoleViewRefMB _view;
    private bool _visible;

    public DevConsoleController(IGameSettingsViewModel settingsVm, PlayerDeviceDebug playerDeviceDebug, Transform parent)
    {
        _view = Object.Instantiate(ResourceDumpMB.Instance.DevConsoleDevMenuCameraPrefab).GetComponent<IDevConsoleViewRefMB>();
        _view.SetParent(parent);
        _view.SettingsBinding.DataInstance = settingsVm;

        var terminalVm = new TerminalViewModel();
        var terminal = new TerminalController(terminalVm);
        _view.TerminalBinding.DataInstance = terminalVm;
        terminal.SetViewRef(_view.TerminalViewRef);

        playerDeviceDebug.SetView(_view.PlayersViewRef);
        SetVisible(false);
    }

    public void ToggleVisibility()
    {
        SetVisible(!_visible);
    }

    private void SetVisible(bool value)
    {
        _visible = value;
        foreach (var visibilityObject in _view.VisibilityObjects)
        {
            visibilityObject.SetActive(value);
        }
    }
}
