/*
 * Keeps this object's Light in step with the graphics setting for shadows. At Start it applies the
 * current value, then follows changes until destroyed. If the canvas or its system menu is missing
 * at Start, the light's shadows are left as they were.
 */
using System;
using UniRx;
using UnityEngine;

class LightController : MonoBehaviour {
    private Light _light;
    private IDisposable _sub;

    private void Awake()
    {
        _light = GetComponent<Light>();
    }

    private void Start()
    {
        if (SwordyCanvas.Instance != null && SwordyCanvas.Instance.SystemMenuView != null)
        {
            HandleShadowsEnabled(SwordyCanvas.Instance.SystemMenuView.GraphicsSettings.ShadowsEnabled);

            _sub = SwordyCanvas.Instance.SystemMenuView.GraphicsSettings.WhenShadowsEnabled.Subscribe(HandleShadowsEnabled);
        }
    }

    private void HandleShadowsEnabled(bool value)
    {
        if (_light != null)
        {
            // Enabled maps to hard shadows; soft shadows are never chosen here.
            _light.shadows = value ? LightShadows.Hard : LightShadows.None;
        }
    }

    private void OnDestroy()
    {
        if (_sub != null)
        {
            _sub.Dispose();
            _sub = null;
        }
    }
}
