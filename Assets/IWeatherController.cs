/*
 * Weather controller that owns wind, sun, rain, fog and lightning. It is driven by a calculated
 * weather value, has an override switch with its own value, and takes an air sound, a parent
 * transform and a reset.
 */
using UniRx;
using UnityEngine;

public interface IWeatherController : IWeatherEvents {
    WindController Wind { get; }
    SunController Sun { get; }
    RainController Rain { get; }
    FogController Fog { get; }
    LightningController Lightning { get; }
    
    void SetWeatherCalcValue(float weather);
    void SetOverrideEnabled(bool value);
    void SetOverrideValue(float value);
    void SetAirSound(IAirSoundController airSound);
    void SetParent(Transform value);
    void Reset();
}
