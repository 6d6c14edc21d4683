/*
 * Sets the sun light intensity from a normalized weather value, tweened over three seconds through
 * SetSun, and publishes each applied value; the light's direction and colour come from a sun view.
 */
using UniRx;
using UnityEngine;

public class SunController : MonoBehaviour
{
	private const float ChangeSpeed = 3.0f;

	[SerializeField]
	private Light _light;
	[SerializeField]
	private float _sunMin;
	[SerializeField]
	private float _sunMax;
	[SerializeField]
	private float _probeMin;
	[SerializeField]
	private float _probeMax;

	private float _currentIntensity;

	private readonly ISubject<float> _whenSunLightValueSet = new Subject<float>();

	public Light Light { get { return _light; } }

	public Transform Transform { get { return _light.transform; } }

	public IObservable<float> WhenSunLightValueSet { get { return _whenSunLightValueSet; } }

	private ISunViewRef _info;

	public void SetIntensity(float newIntensity)
	{
		iTween.Stop(gameObject);
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from", _currentIntensity, 
				"to", newIntensity, 
				"time", ChangeSpeed, "easetype", "linear", 
				"onupdate", "SetSun"));
	}

	public void SetSun(float value)
	{
		// The mapping is inverted: value 0 gives _sunMax and 1 gives _sunMin, so with min 0.2, max
		// 1.2 and value 0.25 the light gets 0.95.
		_light.intensity = (1 - value) * (_sunMax - _sunMin) + _sunMin;
		_currentIntensity = value;
		// Subscribers receive the normalized value, not the light intensity.
		_whenSunLightValueSet.OnNext(_currentIntensity);
	}

	public void SetSunValues(ISunViewRef info)
	{
		_info = info;
		if (_light != null) {
			_light.transform.rotation = info.Direction;
			_light.color = info.Color;
		}
	}
}
