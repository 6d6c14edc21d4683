using UniRx;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The graphics options of the menus; its shadow toggle switches the shadows of every
/// LightController.
/// </summary>
public class GraphicsSettings : MonoBehaviour
{
    [SerializeField] private Toggle _shadowsToggle;
    [SerializeField] private bool _shadowsEnabled = true;

    private readonly ISubject<bool> _whenShadowsEnabled = new Subject<bool>();

    public bool ShadowsEnabled { get { return _shadowsEnabled; } }

    public IObservable<bool> WhenShadowsEnabled { get { return _whenShadowsEnabled; } }

    public void Setup()
    {
        _shadowsToggle.isOn = _shadowsEnabled;
        _shadowsToggle.onValueChanged.AddListener(SetShadowsEnabled);
    }

    private void SetShadowsEnabled(bool value)
    {
        _shadowsEnabled = value;
        _whenShadowsEnabled.OnNext(value);
    }
}
