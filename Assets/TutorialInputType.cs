/// <summary>
/// Controller inputs the tutorial can refer to, or none.
/// </summary>
public enum TutorialInputType {
    None,
    LeftStick,
    RightStick,
    Bumper,
    Trigger,
}
