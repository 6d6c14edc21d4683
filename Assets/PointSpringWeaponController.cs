/*
 * Drives a held weapon through a point spring created from its view and model. Input arrives
 * through ActionInput and AxisInput. Each fixed step, CustomFixedUpdate smooths the action input
 * and decides whether the spring should point the weapon or be cancelled. Pickup and hand changes
 * reload the spring's offset, strength and damper from the model's single or dual values. A drop
 * with no owners left and destruction are passed on to the spring.
 */
using UnityEngine;
using System;

public class PointSpringWeaponController : WeaponController  {

	/// <summary>
	/// Built once in the constructor and used for every pointing, cancel and lifecycle call that
	/// follows.
	/// </summary>
	protected readonly IPointWeaponSpring PointWeaponSpring;
	/// <summary>
	/// True while the spring is steering the weapon, so PointWeaponCancel runs only on the step
	/// where pointing stops.
	/// </summary>
	protected bool Pointed;
	/// <summary>
	/// The same model passed to the base, kept under its point-spring interface so the single and
	/// dual spring values can be read.
	/// </summary>
	private readonly IPointSpringWeaponModel _pointSpringWeaponModel;
	
	public PointSpringWeaponController(IPointSpringWeaponModel model, IWeaponView view, IWeaponAudio audio, IWeaponVisualDebug debugVisuals, ref IMaterialStateManager materialState ) : base (model, view, audio, debugVisuals, ref materialState)
	{
		_pointSpringWeaponModel = model;
		PointWeaponSpring = new PointWeaponSpring(view, model);
	}

	public override void ActionInput( CharacterArm inputSide, float inputValue ) {
		base.ActionInput(inputSide, inputValue);
	}
	
	public override void AxisInput(Vector2 value) {
		base.AxisInput(value);
		// The stored AxisInputValue is passed on after the base call, not the raw value.
		PointWeaponSpring.AxisInput(AxisInputValue);
	}

	protected override void CustomFixedUpdate() {

		// Smoothing runs first, so the checks below use this step's smoothed action values.
		SmoothActionInputs();
		
        if (Mode == ItemMode.InUse) {
            // Pointing happens when the current grip has its dead zone off, or when there is
            // input. Input counts when the axis magnitude is above 0.1 or either smoothed action
            // is above 0.05. Example: with both dead zones on, axis 0.08 and actions 0.03 fall to
            // the else branch and cancel.
            if ((CurrentHandSide != CharacterArm.Both && WeaponModel.DeadZoneSingle==false) || 
				(CurrentHandSide == CharacterArm.Both && WeaponModel.DeadZoneDual==false) ||
				(AxisInputValue.magnitude > 0.1f || SmoothedActionInputRight > 0.05f || SmoothedActionInputLeft > 0.05f)) {
                // Owners[0] is the reference transform for pointing, so nothing happens without a
                // first owner with a transform.
                if (MyTransform != null && Owners.Count > 0 && Owners[0].MyTransform != null) {
                    if (Pointed == false) {
                        Pointed = true;
                    }
                    // Two hands pass both smoothed actions separately; one hand passes the larger
                    // of the two, so either trigger works.
                    if (CurrentHandSide == CharacterArm.Both) {
                        PointWeaponSpring.ActionInput(SmoothedActionInputRight, SmoothedActionInputLeft);
                        PointWeaponSpring.PointWeaponCalc(MyTransform, Owners[0].MyTransform, true);
                    }
                    else {
                        PointWeaponSpring.ActionInput(Mathf.Max(SmoothedActionInputLeft,SmoothedActionInputRight));
                        PointWeaponSpring.PointWeaponCalc(MyTransform, Owners[0].MyTransform, false);
                    }
                }
            }
            else {
                // Cancelling only when Pointed is true keeps PointWeaponCancel from running every
                // idle step.
                if (Pointed == true) {
                    Pointed = false;
                    PointWeaponSpring.PointWeaponCancel();
                }
            }
        }
	}

	public override void PickupComplete(ICharacterController newOwner, Transform heldPivot, Action<IUsableItemController, IPickupInfo> createJointToItem, CharacterArm handSide = CharacterArm.Null) {
		base.PickupComplete(newOwner, heldPivot, createJointToItem, handSide);
		// The base call sets the hand side first, which decides whether the single or dual spring
		// settings are loaded.
		UpdatePointSpringSettings();
        PointWeaponSpring.HandleWeaponPickedup();
	}

	public override void HeldHandChange(CharacterArm side, bool added) {
		base.HeldHandChange(side, added);
		 // Raw and axis input are cleared so input from the previous grip does not carry into the
		 // new one. The spring is then cancelled and reloaded for the new hand count.
		 ActionInputLeftRaw = 0f;
        ActionInputRightRaw = 0f;
        AxisInputValue = Vector2.zero;
        PointWeaponSpring.PointWeaponCancel();
        UpdatePointSpringSettings();
	}

	public override void Drop(ICharacterController prevOwner) {
		base.Drop(prevOwner);        
        // The spring is released only when the last owner lets go; with two owners, one dropping
        // keeps it active.
        if (Owners.Count == 0) {
            PointWeaponSpring.HandleWeaponReleased();
        }
	}

	public override void MyDestroy() {  
		base.MyDestroy();
        PointWeaponSpring.Destroy();
	}

	public override void DebugEnabledDamage(bool value) {
		base.DebugEnabledDamage(value);
		PointWeaponSpring.DebugVisualsEnabled(value);
	}
	
    /// <summary>
    /// Any side other than Both, including Null, uses the single-hand settings.
    /// </summary>
    private void UpdatePointSpringSettings() {
        if (CurrentHandSide != CharacterArm.Both) {
            PointWeaponSpring.UpdateSpringSettings(_pointSpringWeaponModel.PointSpringOffsetSingle, _pointSpringWeaponModel.PointSpringStrengthSingle, _pointSpringWeaponModel.PointSpringDamperSingle);
        }
        else {
            PointWeaponSpring.UpdateSpringSettings(_pointSpringWeaponModel.PointSpringOffsetDual, _pointSpringWeaponModel.PointSpringStrengthDual, _pointSpringWeaponModel.PointSpringDamperDual);
		}
    }

}
