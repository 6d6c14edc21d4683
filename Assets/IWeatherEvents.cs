/*
 * Streams wind, sun-light and rain changes, and takes wind and sun values from their views.
 */
using UniRx;

public interface IWeatherEvents {
    IObservable<IWindChangeInfo> WhenWindSet { get; }
    IObservable<float> WhenSunLightValueSet { get; }
    IObservable<float> WhenRainValueSet { get; }
    void SetWindValues(WindViewMB info);
    void SetSunValues(ISunViewRef info);
}
