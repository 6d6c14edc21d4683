/*
 * Applies the sun's inverted mapping to every reflection probe: value 1 gives ProbeMin and 0 gives
 * ProbeMax.
 */
using UnityEngine;

public class SunProbeViewMB : MonoBehaviour, ISunChangeReceiver
{
	public float ProbeMin;
	public float ProbeMax;
	public ReflectionProbe[] Probes;
	public void SetValue(float value)
	{
		foreach (var probe in Probes) {
			probe.intensity = (1 - value) * (ProbeMax - ProbeMin) + ProbeMin;
		}
	}
}
