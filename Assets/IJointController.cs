/*
 * Wraps a joint: reports breaks with itself as payload, toggles breakability, grants momentary
 * invulnerability, destroys it.
 */
using UnityEngine;

public interface IJointController
{
    IObservable<IJointController> WhenJointBroken { get; }

    void MomentaryInvulnerable();

    void SetBreakable(bool value);

    void DoDestroy();
}
