/*
 * Streams the slow-motion value when it is set and the flag when toggled.
 */
using System;
using UniRx;

public interface ITimeEvents {
    IObservable<float> WhenSlowmoValueSet { get; }
    IObservable<bool> WhenSlowmoEnabled { get; }
}
