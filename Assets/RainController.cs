/*
 * Holds the current rain rate and publishes every change; changing the maximum particle setting
 * republishes the same rate, so listeners rescale to the new maximum.
 */
using UniRx;
using UnityEngine;

public class RainController : MonoBehaviour
{
	private float _currentRate;

	private readonly ISubject<float> _whenRainValueSet = new Subject<float>();

	public IObservable<float> WhenRainValueSet { get { return _whenRainValueSet; } }

	public void SetRate(float newRate)
	{
		_currentRate = newRate;
		_whenRainValueSet.OnNext(_currentRate);
	}

	public void UpdateMaxRain(float value)
	{
		Locator.Settings.WeatherMaxRainParticles = value;
		SetRate(_currentRate);
	}
}
