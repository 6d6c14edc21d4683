/// <summary>
/// Thirteen values numbered from 0; None is 0, so it is the default.
/// </summary>
public enum CharacterBodyLocation
{
    None,
    Head,
    ShoulderRight,
    ShoulderLeft,
    ArmRightUpper,
    ArmRightLower,
    ArmLeftUpper,
    ArmLeftLower,
    Torso,
    LegRightUpper,
    LegRightLower,
    LegLeftUpper,
    LegLeftLower,
}
