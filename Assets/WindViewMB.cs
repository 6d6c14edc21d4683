/*
 * Inspector wind settings: a min-max range per parameter, a sound event name, and a direction
 * taken from DirectionRef's forward axis. By default only strength varies, since the other ranges
 * have equal ends.
 */
using UnityEngine;

public class WindViewMB : MonoBehaviour, IWindViewRef
{
	public Transform DirectionRef;

	public float StrengthMinRef = 0.1f;

	public float StrengthMaxRef = 1.0f;

	public float TurbulenceMinRef = 1.0f;

	public float TurbulenceMaxRef = 1.0f;

	public float PulseMagnitudeMinRef = 1.0f;

	public float PulseMagnitudeMaxRef = 1.0f;

	public float PulseFrequencyMinRef = 1.0f;

	public float PulseFrequencyMaxRef = 1.0f;

	/// <summary>
	/// WeatherController.SetWindValues passes this event name to the air sound.
	/// </summary>
	public string WindSoundEventRef = "Weather/Wind";

	public float StrengthMin { get { return StrengthMinRef; } }

	public float StrengthMax { get { return StrengthMaxRef; } }

	public float TurbulenceMin { get { return TurbulenceMinRef; } }

	public float TurbulenceMax { get { return TurbulenceMaxRef; } }

	public float PulseMagnitudeMin { get { return PulseMagnitudeMinRef; } }

	public float PulseMagnitudeMax { get { return PulseMagnitudeMaxRef; } }

	public float PulseFrequencyMin { get { return PulseFrequencyMinRef; } }

	public float PulseFrequencyMax { get { return PulseFrequencyMaxRef; } }

	/// <summary>
	/// Rotating DirectionRef turns the wind zone to match on the next SetWind.
	/// </summary>
	public Vector3 Direction { get { return DirectionRef.forward; } }
}
