/// <summary>
/// Inner, middle and outer sections of a set of lights.
/// </summary>
public enum LightsSection {
    Inner,
    Middle,
    Outer
}
