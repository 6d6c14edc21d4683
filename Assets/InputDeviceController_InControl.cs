/*
 * Polls one InControl device and turns its configured controls into the base class's streams and
 * bitmask. Poll saves the last mask, clears it, then calls CalcAxis for the two sticks and
 * CalcTrigger for each button, ORing the returned 0 or 1 times that control's flag into input.
 * Both helpers check the saved mask so a control that has just gone idle emits one last value,
 * letting subscribers see the release. The control mapping comes from a fresh InputControlsConfig
 * built in the constructor.
 */
using UnityEngine;
using InControl;

public class InputDeviceController_InControl : InputDeviceControllerBase
{
    private int previousInput;
    /// <summary>
    /// Static scratch values for CalcAxis and CalcTrigger; each helper assigns the ones it uses
    /// before reading them.
    /// </summary>
    private static bool _isAnyInput;
    private static Vector2 value;
    private static InputControl verticalValueUp;
    private static InputControl verticalValueDown;
    private static float inputControlValue;
    private static InputControl horizontalValueLeft;
    private static InputControl horizontalValueRight;

    public InputDeviceController_InControl(InputDevice myInputDevice)
    {
        this.MyInputDevice = myInputDevice;
        _config = new InputControlsConfig();
    }

    public override void Poll()
    {
        // previousInput must be taken before input is cleared, because the helpers read it to
        // decide whether a control that is now idle still owes its release value.
        previousInput = input;
        input = 0;

        input |= LOWER * CalcAxis(_config.LowerLeft, _config.LowerRight, _config.LowerUp, _config.LowerDown, _whenLowerAxis.OnNext, LOWER);      //1
        input |= LOWER_ACTION * CalcTrigger(_config.LowerAction, _whenLowerAction.OnNext, LOWER_ACTION);

        input |= UPPER * CalcAxis(_config.UpperLeft, _config.UpperRight, _config.UpperUp, _config.UpperDown, _whenUpperAxis.OnNext, UPPER);    //2
        input |= UPPER_ACTION * CalcTrigger(_config.UpperAction, _whenUpperAction.OnNext, UPPER_ACTION);

        input |= RIGHT_GRAB * CalcTrigger(_config.RightRelease, _whenRightGrab.OnNext, RIGHT_GRAB);
        input |= RIGHT_TRIGGER * CalcTrigger(_config.RightAction, _whenRightAction.OnNext, RIGHT_TRIGGER);

        input |= LEFT_GRAB * CalcTrigger(_config.LeftRelease, _whenLeftGrab.OnNext, LEFT_GRAB);
        input |= LEFT_TRIGGER * CalcTrigger(_config.LeftAction, _whenLeftAction.OnNext, LEFT_TRIGGER);

        input |= START * CalcTrigger(_config.Start, _whenStartPressed.OnNext, START, _config.StartAlt);
        input |= BACK * CalcTrigger(_config.Back, _whenBackPressed.OnNext, BACK, _config.BackAlt);

        input |= ACTION_ONE * CalcTrigger(_config.ActionOne, _whenActionOne.OnNext, ACTION_ONE);
        input |= ACTION_TWO * CalcTrigger(_config.ActionTwo, _whenActionTwo.OnNext, ACTION_TWO);
        input |= ACTION_THREE * CalcTrigger(_config.ActionThree, _whenActionThree.OnNext, ACTION_THREE);
        input |= ACTION_FOUR * CalcTrigger(_config.ActionFour, _whenActionFour.OnNext, ACTION_FOUR);

        input |= ARROW_LEFT * CalcTrigger(_config.ArrowLeft, _whenArrowLeft.OnNext, ARROW_LEFT);
        input |= ARROW_RIGHT * CalcTrigger(_config.ArrowRight, _whenArrowRight.OnNext, ARROW_RIGHT);
        input |= ARROW_UP * CalcTrigger(_config.ArrowUp, _whenArrowUp.OnNext, ARROW_UP);
        input |= ARROW_DOWN * CalcTrigger(_config.ArrowDown, _whenArrowDown.OnNext, ARROW_DOWN);

        // Menu and View feed the start and back streams, so subscribers of those receive values
        // from both pairs of buttons.
        input |= MENU * CalcTrigger(_config.Menu, _whenStartPressed.OnNext, MENU);
        input |= VIEW * CalcTrigger(_config.View, _whenBackPressed.OnNext, VIEW);

        // Any flag other than the two stick flags counts; since only the current mask is checked,
        // this fires on every poll while a button is held, not only on the first press.
        if ((input & ~(LOWER | UPPER)) != 0)
        {
            _whenAnyButtonDown.OnNext(this);
        }
    }

    // Axis handling. Left and right are Vector2 Xs. Up and Down are Vector2 Ys.
    private int CalcAxis(InControl.InputControlType horizontalLeft, InControl.InputControlType horizontalRight, InControl.InputControlType verticalUp, InControl.InputControlType verticalDown, System.Action<Vector2> action, int inputBit)
    {
        value = Vector2.zero;

        horizontalValueLeft = MyInputDevice.GetControl(horizontalLeft);
        horizontalValueRight = MyInputDevice.GetControl(horizontalRight);

        value.x = horizontalValueRight.Value - horizontalValueLeft.Value;

        verticalValueUp = MyInputDevice.GetControl(verticalUp);
        verticalValueDown = MyInputDevice.GetControl(verticalDown);

        value.y = verticalValueUp.Value - verticalValueDown;

        _isAnyInput = value.magnitude > _config.DeadZone;

        // Values are sent while the stick is active and once more on the poll after it was; on
        // that release poll the length is within the dead zone, the scale works out to 0 and
        // subscribers get a zero vector.
        if (_isAnyInput || (previousInput & inputBit) > 0)
        {
            // This re-maps the stick coordinates outside of the deadzone.
            value = (value.normalized * ((Mathf.Max(value.magnitude - _config.DeadZone, 0.0f)) / (1.0f - _config.DeadZone)));

            action(value);
        }

        if (_isAnyInput)
        {
            return 1;
        }

        return 0;
    }

    // Trigger (1-dimensional) handling.
    private int CalcTrigger(InControl.InputControlType input, System.Action<float> action, int inputBit, InControl.InputControlType input2 = InputControlType.None)
    {
        // An optional second control is added to the first, so either one, such as Start or its
        // alternate, counts as pressed; with both held the sum can exceed 1.
        inputControlValue = MyInputDevice.GetControl(input).Value;

        if (input2 != InputControlType.None)
        {
            inputControlValue += MyInputDevice.GetControl(input2).Value;
        }

        _isAnyInput = inputControlValue > 0f;

        // Values are sent while above zero and once more on the poll after release, carrying the
        // new reading so receivers can clear their state.
        if (_isAnyInput || (previousInput & inputBit) > 0)
        {
            action(inputControlValue);
        }

        if (_isAnyInput)
        {
            return 1;
        }

        return 0;
    }
}
