/*
 * Exposes the drum's hit audio source and the minimum and maximum bounds for pitch and hardness.
 */
using UnityEngine;

interface IDrumViewRef {
	AudioSource DrumHit { get; }
	float MinPitch { get; }
	float MaxPitch { get; }
	float MinHardness { get; }
	float MaxHardness { get; }
}
