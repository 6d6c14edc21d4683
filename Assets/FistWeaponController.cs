/*
 * A bare-hand weapon that can deal damage only while an action input is pressed. ActionInput
 * switches the _punching flag and CanDamage together as the input crosses 0.01, then passes the
 * value on to the base class. The base fixed-update loop calls CustomFixedUpdate here to smooth
 * the raw inputs. Pickup snaps the fists to the hand pivot and clears the raw inputs.
 */
using UnityEngine;
using System;

public class FistWeaponController : WeaponController
{
    public FistWeaponController(IWeaponModel model, IWeaponView view, IWeaponAudio audio, IWeaponVisualDebug debugVisuals, ref IMaterialStateManager materialState)
        : base(model, view, audio, debugVisuals, ref materialState)
    {
        // Fists start harmless; only ActionInput turns damage on.
        SetCanDamage(false);
    }

    private bool _punching;

    public override void ActionInput(CharacterArm inputSide, float inputValue)
    {
        // Example: an input of 0.5 while not punching enables damage, and a later 0.0 disables it.
        // A value of exactly 0.01 matches neither branch, so the state stays as it is.
        if (!_punching && inputValue > 0.01f)
        {
            _punching = true;
            SetCanDamage(true);
        }
        else if (_punching && inputValue < 0.01f)
        {
            _punching = false;
            SetCanDamage(false);
        }

        base.ActionInput(inputSide, inputValue);
    }

    public override void AxisInput(Vector2 value)
    {
        base.AxisInput(value);
    }

    protected override void CustomFixedUpdate()
    {
        SmoothActionInputs();
    }

    public override void PickupComplete(ICharacterController newOwner, Transform heldPivot, Action<IUsableItemController, IPickupInfo> createJointToItem, CharacterArm handSide = CharacterArm.Null)
    {
        MyTransform.position = heldPivot.position;
        MyTransform.rotation = heldPivot.rotation;
        ActionInputLeftRaw = 0;
        ActionInputRightRaw = 0;
        base.PickupComplete(newOwner, heldPivot, createJointToItem, handSide);
    }

    public override void Drop(ICharacterController prevOwner)
    {
        Debug.Log("FistController.Drop");
        // The base Drop is not called, so the base class's input resets and its at-rest damage
        // check are not applied here.
        Mode = ItemMode.Idle;
    }

    public void HandleDeath()
    {
    }

    private void PositionHands(float leftInput, float rightInput)
    {
    }
}
