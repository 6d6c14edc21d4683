using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The resolution list of the system menu. Picking one applies it at once and asks the player to
/// keep it; cancelling goes back to the resolution that was in use.
/// </summary>
public class ResolutionSettings : MonoBehaviour
{
    [SerializeField] private Transform _optionContainer;

    private readonly List<ResolutionOption> _options = new List<ResolutionOption>();

    /// <summary>
    /// Enabling rebuilds the list from Screen.resolutions; disabling empties it.
    /// </summary>
    public void SetEnabled(bool value)
    {
        _options.ForEach(x => Destroy(x.gameObject));
        _options.Clear();

        if (!value)
            return;

        foreach (var resolution in Screen.resolutions)
        {
            var option = Instantiate(ResourceDumpMB.Instance.ResolutionOptionPrefab);
            option.transform.SetParent(_optionContainer, false);
            option.Setup(resolution, HandleResolutionSelected);
            _options.Add(option);
        }

        if (_options.Count > 0)
        {
            var first = _options[0].GetComponent<GS_Selectable>();
            if (first != null)
                first.Select();
        }
    }

    private void HandleResolutionSelected(Resolution value)
    {
        var width = Screen.width;
        var height = Screen.height;
        var fullScreen = Screen.fullScreen;
        var refreshRate = Screen.currentResolution.refreshRate;

        Locator.ScreenResolution.SetResolution(value.width, value.height, fullScreen, value.refreshRate);
        SwordyCanvas.Instance.SystemMenuView.ShowKeepSettings(() =>
        {
            Locator.ScreenResolution.SetResolution(width, height, fullScreen, refreshRate);
        });
    }
}
