/*
 * Runs a lightning cycle: charge builds each frame at a rate scaled by the weather-driven
 * progress. When the charge reaches the maximum, a strike moves the light, flashes it and fades it
 * out, plays thunder, and restarts charging from a random fraction of the start charge.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class LightningController : MonoBehaviour
{
	private const float Rate = 0.1f;

	private const string THUNDER = "Weather/Thunder";

	[SerializeField]
	private Light _light;

	private float _progress;
	private float _charge;
	private float _intensity;

	[SerializeField]
	private float _maxCharge;
	[SerializeField]
	private float _randStartCharge;

	[SerializeField]
	private float _chargeRate;
	[SerializeField]
	private float _fadeSpeed;
	[SerializeField]
	private float _areaHalfLength;

	private IOneShotSoundController _thunderSound;

	public void Start()
	{
		_charge = Random.value * _randStartCharge;
		StartCoroutine(BuildCharge());
	}

	public void SetLighting(float value)
	{
		_progress = value;
	}

	private IEnumerator FadeIntensity()
	{
		while(_intensity > 0) {
			_intensity -= _fadeSpeed * Time.timeScale;
			_light.intensity = _intensity * 16.0f;
			yield return null;
		}
		_intensity = 0;
	}

	private IEnumerator BuildCharge()
	{
		while(_charge < _maxCharge) {
			// Example: chargeRate 2, progress 0.5, timeScale 1 and random 0.5 add 0.05 per frame;
			// a progress of 0 stalls charging without ending the coroutine.
			_charge += _chargeRate * _progress * Time.timeScale * Random.value * Rate;
			yield return null;
		}
		Discharge();
	}

	private void Discharge()
	{
		_charge = Random.value * _randStartCharge;
		SetPosition();
		_intensity = 1.0f;
		StartCoroutine(FadeIntensity());
		StartCoroutine(BuildCharge());
		Locator.Audio.PlaySoundPositional(THUNDER, _light.gameObject);
	}

	private void SetPosition()
	{
		float x = Random.Range(-_areaHalfLength, _areaHalfLength);
		float z = Random.Range(-_areaHalfLength, _areaHalfLength);
		// Strikes land at a random point in the square at height 10, aimed at the world origin.
		_light.transform.position = new Vector3(x, 10.0f, z);
		_light.transform.LookAt(Vector3.zero);
	}
}
