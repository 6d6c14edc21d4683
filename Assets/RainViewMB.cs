using UnityEngine;

/// <summary>
/// Blends rain over ChangeSpeed seconds, driving both the sound parameter and the particle
/// emission.
/// </summary>
public class RainViewMB : MonoBehaviour, IRainChangeReceiver
{
	private const float ChangeSpeed = 2.0f;
	public ParticleSystem RainParticles;
	private float _currentRate;

	void Start()
	{
		// A level scene opened directly starts before Base has made the audio, and goes when Base loads.
		if (Locator.Audio != null)
		{
			Locator.Audio.UpdateParameter("Weather/Rain", "RainIntensity", 0);
			Locator.Audio.PlaySound("Weather/Rain");
		}
	}

	public void SetValue(float value)
	{
		iTween.Stop(gameObject);
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from", _currentRate, 
				"to", value,
				"time", ChangeSpeed, "easetype", "linear",
				"onupdate", "SetRainViewValue"));
	}

	public void SetRainViewValue(float value)
	{
		_currentRate = value;
		Locator.Audio.UpdateParameter("Weather/Rain", "RainIntensity", value);
		// Example: value 0.5 with a maximum of 1000 particles gives an emission rate of 500.
		RainParticles.emissionRate = value * Locator.Settings.WeatherMaxRainParticles;
	}
}
