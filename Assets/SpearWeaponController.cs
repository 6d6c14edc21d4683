/*
 * Steers a spear through the point-spring controller. Each fixed step re-feeds the stored axis
 * input. The spring gets the stick scaled by its own magnitude, plus a small pull toward the
 * owner's facing that fades as the stick is pushed.
 */
using UnityEngine;

public class SpearWeaponController : PointSpringWeaponController  {
	private readonly WeaponViewRefMB _myWeaponView;
	
	public SpearWeaponController(IPointSpringWeaponModel model, IWeaponView view, IWeaponAudio audio, IWeaponVisualDebug debugVisuals, ref IMaterialStateManager materialState) : base( model, view, audio, debugVisuals, ref materialState )
	{
		_myWeaponView = MyGameObject.GetComponent<WeaponViewRefMB>();
	}
	
	protected override void CustomFixedUpdate() {
        base.CustomFixedUpdate();
        if (Owners.Count > 0) {
            // Re-sending the stored input keeps the facing pull tracking the owner's turning
            // without new input.
            this.AxisInput(AxisInputValue);
        }
        this.SmoothActionInputs();
    }
	
	public override void ActionInput( CharacterArm inputSide, float inputValue ) {
		base.ActionInput(inputSide, inputValue);
	}
	
	public override void AxisInput(Vector2 value) {
        this.DoAxisInputValueAveraging(value);

        if (Owners.Count > 0) {
            var ownerTransform = Owners[0].MyTransform;
            var ownerDir = new Vector2(ownerTransform.forward.x, ownerTransform.forward.z);
			var magnitude = value.magnitude;
            // The stick is scaled by its own magnitude, and the facing by 0.2 × (1 − magnitude).
            // For example, magnitude 0.5 gives half of the stick's 0.5 plus 0.1 of the facing, and
            // magnitude 0 gives only 0.2 of the facing.
            this.PointWeaponSpring.AxisInput(value * magnitude + ownerDir * ( 1f - magnitude) * 0.2f);
        }

        // The raw value is stored so the next step re-sends it rather than the blend.
        this.AxisInputValue = value;
    }
}
