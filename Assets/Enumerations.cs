/*
 * Five independent enums share this file. Each numbers its members from 0 in declared order, so
 * the first member (Instant, Low, Editor, Areas, UnityThread) is what an unset field holds.
 */
using UnityEngine;

public enum EaseType
{
    Instant,
    Step,
    Linear,
    Sine,
    Quadratic,
    Cubic,
    Quartic,
    Quintic
};

public enum GraphicsQuality
{
    Low,
    Medium,
    High
};

public enum GlobalSettingsProfiles
{
    Editor,
    Debug,
    ExpoRelease,
    FullRelease
};

public enum GraphDebugMode
{
    Areas,
    G,
    H,
    F,
    Penalty,
    Connections,
    Tags
};

public enum GraphUpdateThreading
{
    UnityThread,
    SeparateThread,
    SeparateAndUnityInit
};
