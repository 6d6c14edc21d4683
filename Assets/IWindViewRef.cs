/*
 * Wind view ranges: minimum and maximum strength, turbulence, pulse magnitude and pulse frequency,
 * plus a direction.
 */
using UnityEngine;

public interface IWindViewRef {
    float StrengthMin { get; }
    float StrengthMax { get; }

    float TurbulenceMin { get; }
    float TurbulenceMax { get; }

    float PulseMagnitudeMin { get; }
    float PulseMagnitudeMax { get; }

    float PulseFrequencyMin { get; }
    float PulseFrequencyMax { get; }

    Vector3 Direction { get; }
}
