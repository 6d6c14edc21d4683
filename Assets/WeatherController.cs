/*
 * Turns one weather value into wind, sun, rain, fog and lightning by sampling one curve per
 * effect. The value is either the calculated one or an override, chosen by the shared
 * WeatherOverride setting. The wind, sun and rain controllers' events are re-published through
 * this object's own subjects, so listeners need only this object. The static Instance points at
 * the first controller to wake.
 */
using UnityEngine;
using UniRx;

public class WeatherController : MonoBehaviour, IWeatherEvents, IWeatherController
{
	[SerializeField]
	private WindController _windRef;
	[SerializeField]
	private SunController _sunRef;
	[SerializeField]
	private RainController _rainRef;
	[SerializeField]
	private FogController _fogRef;
	[SerializeField]
	private LightningController _lightningRef;

	[SerializeField]
	private AnimationCurve _windCurve;
	[SerializeField]
	private AnimationCurve _sunCurve;
	[SerializeField]
	private AnimationCurve _rainCurve;
	[SerializeField]
	private AnimationCurve _fogCurve;
	[SerializeField]
	private AnimationCurve _lightningCurve;

	private float _calculatedValue;
	private float _overrideValue;
	private float _lastSetValue;

	public WindController Wind { get { return _windRef; } }

	public SunController Sun { get { return _sunRef; } }

	public RainController Rain { get { return _rainRef; } }

	public FogController Fog { get { return _fogRef; } }

	public LightningController Lightning { get { return _lightningRef; } }

	public static WeatherController Instance { get; private set; }

	private readonly ISubject<IWindChangeInfo> _whenWindSet = new Subject<IWindChangeInfo>();

	private readonly ISubject<float> _whenSunLightValueSet = new Subject<float>();

	private readonly ISubject<float> _whenRainValueSet = new Subject<float>();

	public IObservable<IWindChangeInfo> WhenWindSet { get { return _whenWindSet; } }

	public IObservable<float> WhenSunLightValueSet { get { return _whenSunLightValueSet; } }

	public IObservable<float> WhenRainValueSet { get { return _whenRainValueSet; } }

	private IAirSoundController _airSound;

	void Awake()
	{
		// A later duplicate destroys its own GameObject, leaving Instance on the first one.
		if(Instance != null && Instance != this) {
			Destroy(gameObject);
		}
		else {
			Instance = this;
		}
		// Each subject is passed as an observer, so it forwards every child event.
		_windRef.WhenWindSet.Subscribe(_whenWindSet);
		_sunRef.WhenSunLightValueSet.Subscribe(_whenSunLightValueSet);
		_rainRef.WhenRainValueSet.Subscribe(_whenRainValueSet);
	}

	public void SetWeatherCalcValue(float value)
	{
		// The value is stored even while the override is on, so switching the override off
		// restores it.
		_calculatedValue = value;
		UpdateWeatherView();
	}

	public void SetParent(Transform value)
	{
		transform.parent = value;
	}

	public void SetWindValues(WindViewMB info)
	{
		_windRef.SetWindValues(info);
		_windRef.SetWind(0.1f);
		// SetAirSound must be called beforehand, as _airSound is used here and in Reset without a
		// null check.
		_airSound.SetWindEvent(info.WindSoundEventRef);
	}

	public void SetSunValues(ISunViewRef info)
	{
		_sunRef.SetSunValues(info);
	}

	public void SetOverrideEnabled(bool value)
	{
		Locator.Settings.WeatherOverride = value;
		UpdateWeatherView();
	}

	public void SetOverrideValue(float value)
	{
		_overrideValue = value;
		if (Locator.Settings.WeatherOverride) {
			UpdateWeatherView();
		}
	}

	public void SetAirSound(IAirSoundController airSound)
	{
		_airSound = airSound;
	}

	public void Reset()
	{
		// This reaches the effects only if the last applied value was not already 0.
		SetWeatherCalcValue(0.0f);
		_airSound.Stop();
		_windRef.Reset();
	}

	private void UpdateWeatherView()
	{
		float referenceValue = Locator.Settings.WeatherOverride ? 
			_overrideValue : _calculatedValue;
		// Effects are pushed only when the chosen value changes: with a calculated 0.4 and an
		// override of 0.9 stored, the effects stay at 0.4 until the override is enabled, which
		// then applies 0.9.
		if(!Equals(_lastSetValue, referenceValue)) {
			_windRef.SetWind(_windCurve.Evaluate(referenceValue));
			// The sun tweens over three seconds, while fog is set at once through SetFog rather
			// than tweened.
			_sunRef.SetIntensity(_sunCurve.Evaluate(referenceValue));
			_rainRef.SetRate(_rainCurve.Evaluate(referenceValue));
			_fogRef.SetFog(_fogCurve.Evaluate(referenceValue));
			_lightningRef.SetLighting(_lightningCurve.Evaluate(referenceValue));
			_lastSetValue = referenceValue;
		}
	}
}
