/*
 * Drives scene fog density from a normalized rate, either at once through SetFog or by a
 * five-second linear iTween that calls SetFog on each update.
 */
using UnityEngine;

public class FogController : MonoBehaviour
{
	private const float ChangeSpeed = 5.0f;

	[SerializeField]
	private float _minFog;
	[SerializeField]
	private float _maxFog;

	private float _currentRate;

	public void SetDenisty(float newrate)
	{
		iTween.Stop(gameObject);
		iTween.ValueTo(
			gameObject,
			iTween.Hash(
				"from", _currentRate,
				"to", newrate,
				"time", ChangeSpeed, "easetype", "linear",
				"onupdate", "SetFog"));
	}

	public void SetFog(float value)
	{
		// Maps 0..1 onto the min-max range: with min 0.01 and max 0.05, a value of 0.5 gives 0.03.
		RenderSettings.fogDensity = value * (_maxFog - _minFog) + _minFog;
		_currentRate = value;
	}
}
