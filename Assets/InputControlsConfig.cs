using InControl;

/// <summary>
/// The default pad map. Left stick moves (the Lower axis) and its click rolls; the right stick aims
/// (the Upper axis) and its click jumps. Bumpers grab and release, triggers swing. Options and
/// Select are alternates for Start and Back.
/// </summary>
public class InputControlsConfig
{
    public InputControlType LowerLeft = InputControlType.LeftStickLeft;
    public InputControlType LowerRight = InputControlType.LeftStickRight;
    public InputControlType LowerUp = InputControlType.LeftStickUp;
    public InputControlType LowerDown = InputControlType.LeftStickDown;
    public InputControlType LowerAction = InputControlType.LeftStickButton;

    public InputControlType UpperLeft = InputControlType.RightStickLeft;
    public InputControlType UpperRight = InputControlType.RightStickRight;
    public InputControlType UpperUp = InputControlType.RightStickUp;
    public InputControlType UpperDown = InputControlType.RightStickDown;
    public InputControlType UpperAction = InputControlType.RightStickButton;

    public InputControlType RightRelease = InputControlType.RightBumper;
    public InputControlType RightAction = InputControlType.RightTrigger;
    public InputControlType LeftRelease = InputControlType.LeftBumper;
    public InputControlType LeftAction = InputControlType.LeftTrigger;

    public InputControlType Start = InputControlType.Start;
    public InputControlType StartAlt = InputControlType.Options;
    public InputControlType Back = InputControlType.Back;
    public InputControlType BackAlt = InputControlType.Select;

    public InputControlType ActionOne = InputControlType.Action1;
    public InputControlType ActionTwo = InputControlType.Action2;
    public InputControlType ActionThree = InputControlType.Action3;
    public InputControlType ActionFour = InputControlType.Action4;

    public InputControlType ArrowLeft = InputControlType.DPadLeft;
    public InputControlType ArrowRight = InputControlType.DPadRight;
    public InputControlType ArrowUp = InputControlType.DPadUp;
    public InputControlType ArrowDown = InputControlType.DPadDown;

    public InputControlType Menu = InputControlType.Menu;
    public InputControlType View = InputControlType.View;

    /// <summary>
    /// Stick lengths up to this count as no input; must stay below 1.
    /// </summary>
    public float DeadZone = 0.2f;
}
