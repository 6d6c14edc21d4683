/*
 * A spring-driven weapon that points itself while in use. Each fixed step, CustomFixedUpdate
 * decides whether the weapon should be pointed. It points when the model's dead zone for the
 * current grip is off, when either smoothed trigger is above 0.05, or when a hand other than the
 * left pushes the stick past 0.1. While pointed, it feeds the stronger trigger and the first
 * owner's transform to PointWeaponSpring. Once none of those conditions hold, it cancels pointing
 * a single time. AxisInput averages the stick and forwards it to the spring only for grips other
 * than the left.
 */
using UnityEngine;

public class HammerWeaponController : PointSpringWeaponController
{
    public HammerWeaponController(IPointSpringWeaponModel model, IWeaponView view, IWeaponAudio audio, IWeaponVisualDebug debug, ref IMaterialStateManager materialState)
        : base(model, view, audio, debug, ref materialState)
    {

    }

    protected override void CustomFixedUpdate()
    {
        if (Mode == ItemMode.InUse)
        {
            // Example: a single-hand grip with DeadZoneSingle set, both triggers at 0 and no stick
            // input fails every test. If the weapon was pointed, it is cancelled.
            if ((CurrentHandSide != CharacterArm.Both && !WeaponModel.DeadZoneSingle)
                || (CurrentHandSide == CharacterArm.Both && !WeaponModel.DeadZoneDual)
                || (SmoothedActionInputRight > 0.05f || SmoothedActionInputLeft > 0.05f || (CurrentHandSide != CharacterArm.Left && AxisInputValue.magnitude > 0.1f)))
            {
                if (!Pointed)
                {
                    Pointed = true;
                }
                PointWeaponSpring.ActionInput(Mathf.Max(SmoothedActionInputLeft, SmoothedActionInputRight));
                // Pointing needs a live transform on both the weapon and its first owner.
                // Otherwise the spring gets the trigger value but no pointing calculation.
                if (MyTransform != null && Owners.Count > 0 && Owners[0].MyTransform != null)
                {
                    if (CurrentHandSide == CharacterArm.Both)
                    {
                        PointWeaponSpring.PointWeaponCalc(MyTransform, Owners[0].MyTransform, true);
                    }
                    else
                    {
                        PointWeaponSpring.PointWeaponCalc(MyTransform, Owners[0].MyTransform, false);
                    }
                }
            }
            else if (Pointed)
            {
                Pointed = false;
                PointWeaponSpring.PointWeaponCancel();
            }
        }

        // Smoothing runs after the spring has read the smoothed triggers, so the spring sees the
        // values from the previous step.
        SmoothActionInputs();
    }

    public override void ActionInput(CharacterArm inputSide, float inputValue)
    {
        base.ActionInput(inputSide, inputValue);
    }

    private Vector2 newInput;

    public override void AxisInput(Vector2 value)
    {
        DoAxisInputValueAveraging(value);
        if (CurrentHandSide != CharacterArm.Left)
        {
            PointWeaponSpring.AxisInput(AxisInputValue);
        }
    }
}
