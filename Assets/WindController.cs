/*
 * Maps a 0..1 wind value onto the view's min-max ranges, applies the result to the WindZone and
 * publishes it; without a view, it only remembers the value.
 */
using System;
using UniRx;
using UnityEngine;

public class WindController : MonoBehaviour
{
	[SerializeField]
	private WindZone _wind1;

	private IWindViewRef _view;
	private float _curWindValue;

	private readonly WindChangeInfo _windInfo = new WindChangeInfo(
		0f, Vector3.zero, 1, 1, 1);

	private readonly ISubject<IWindChangeInfo> _whenWindSet = new Subject<IWindChangeInfo>();

	public IObservable<IWindChangeInfo> WhenWindSet { get { return _whenWindSet; } }

	public void SetWind(float value)
	{
		_curWindValue = value;

		if(_view != null) {
			_windInfo.Direction = _view.Direction;
			// Mathf.Lerp clamps the value: with a strength range of 0.1 to 1.0, a value of 0.5
			// gives 0.55 and 1.5 gives 1.0.
			_windInfo.Strength = Mathf.Lerp(_view.StrengthMin, _view.StrengthMax, value);
			_windInfo.Turbulence = Mathf.Lerp(_view.TurbulenceMin, _view.TurbulenceMax, value);
			_windInfo.PulseMagnitude = Mathf.Lerp(_view.PulseMagnitudeMin, _view.PulseMagnitudeMax, value);
			_windInfo.PulseFrequency = Mathf.Lerp(_view.PulseFrequencyMin, _view.PulseFrequencyMax, value);
			UpdateWindzone(_windInfo);
			_whenWindSet.OnNext(_windInfo);
		}
	}

	private void UpdateWindzone(
		IWindChangeInfo info)
	{
		// LookAt takes a world position, so the direction is offset from the zone's own position.
		_wind1.transform.LookAt(_wind1.transform.position + info.Direction);
		_wind1.windMain = info.Strength;
		_wind1.windTurbulence = info.Turbulence;
		_wind1.windPulseMagnitude = info.PulseMagnitude;
		_wind1.windPulseFrequency = info.PulseFrequency;
	}

	public void SetWindValues(IWindViewRef info)
	{
		_view = info;
		// Re-applies the remembered value so that a new view takes effect at once.
		SetWind(_curWindValue);
	}

	public void Reset()
	{
		// Later SetWind calls then only store the value until a new view is given.
		_view = null;
	}
}
