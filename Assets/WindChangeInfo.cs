/*
 * Mutable wind parameters; WindController reuses one instance for every event, so a received
 * object later reflects newer values.
 */
using UnityEngine;

internal class WindChangeInfo : IWindChangeInfo
{
	public WindChangeInfo(
		float strength, 
		Vector3 direction, 
		float turbulence, 
		float pulseMagnitude, 
		float pulseFrequency)
	{
		Strength = strength;
		Direction = direction;
		Turbulence = turbulence;
		PulseMagnitude = pulseMagnitude;
		PulseFrequency = pulseFrequency;
	}

	public float Strength { get; set; }

	public Vector3 Direction { get; set; }

	public float Turbulence { get; set; }

	public float PulseMagnitude { get; set; }

	public float PulseFrequency { get; set; }
}
