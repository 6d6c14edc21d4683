/*
 * Wind state: strength, direction, turbulence, and pulse magnitude and frequency.
 */
using UnityEngine;

public interface IWindChangeInfo {
    float Strength {get;}
    Vector3 Direction {get;}
    float Turbulence {get;}
    float PulseMagnitude {get;}
    float PulseFrequency {get;}
}
