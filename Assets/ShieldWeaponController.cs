/*
 * Adds shield-specific steering to the point-spring controller. Each fixed step runs the base
 * logic and then re-feeds the stored axis input through this AxisInput. With a grip, the stick
 * direction is blended toward the owner's facing. With CurrentHandSide Null, input aimed behind
 * the owner is mirrored to the front.
 */
using UnityEngine;

public class ShieldWeaponController : PointSpringWeaponController  {

	public ShieldWeaponController(IPointSpringWeaponModel model, IWeaponView view, IWeaponAudio audio, IWeaponVisualDebug debugVisuals, ref IMaterialStateManager materialState) : base( model, view, audio, debugVisuals, ref materialState )
	{
	}
	protected override void CustomFixedUpdate() {
        base.CustomFixedUpdate();
        if (Owners.Count > 0) {
            // Re-sends the last stored input, so the blend toward the owner's facing follows the
            // owner's turning even without new input.
            this.AxisInput(AxisInputValue);
        }
        this.SmoothActionInputs();
    }
	
	public override void ActionInput( CharacterArm inputSide, float inputValue ) {
		base.ActionInput(inputSide, inputValue);
	}

    /// <summary>
    /// Holds the most recent mirrored input for the backward-facing case.
    /// </summary>
    private Vector2 newInput;

    public override void AxisInput(Vector2 value) {
        // Calls the averaging itself instead of base.AxisInput, so the plain forwarding in
        // PointSpringWeaponController is not used.
        this.DoAxisInputValueAveraging(value);

        if (this.CurrentHandSide != CharacterArm.Null && this.Owners.Count > 0) {
            var ownerTransform = this.Owners[0].MyTransform;
            var ownerDir = new Vector2(ownerTransform.forward.x, ownerTransform.forward.z);
            var axisMagScaler = 1f - value.magnitude;
            var actionMagScaler = 1f - Mathf.Max(this.SmoothedActionInputLeft, this.SmoothedActionInputRight);
            // magScaler weights the owner's facing against the stick. For example, stick magnitude
            // 0.4 and larger action 0.5 give 0.6 × 0.5 = 0.3, so the spring gets 70% stick and 30%
            // facing. With no input at all it gets pure facing.
            var magScaler = axisMagScaler * actionMagScaler;
            this.PointWeaponSpring.AxisInput(value * (1f - magScaler) + ownerDir * magScaler);
        }

        // This branch is the Null hand side, so it never runs in the same call as the one above.
        if (this.CurrentHandSide == CharacterArm.Null && Owners.Count > 0) {
            var ownerTransform = Owners[0].MyTransform;
            var ownerDir = new Vector2(ownerTransform.forward.x, ownerTransform.forward.z);
			var newInputVec3 = Vector3.right * value.x + Vector3.forward * value.y;
			// A non-negative dot means the stick points within 90 degrees of the owner's facing.
			var dotProduct = Vector3.Dot(newInputVec3.normalized, ownerTransform.forward.normalized);
			
			Debug.DrawRay(ownerTransform.position,newInputVec3, Color.red);
			Debug.DrawRay(ownerTransform.position,ownerTransform.forward, Color.green);
			
			var axisMagScaler = 1f - value.magnitude;
            var actionMagScaler = 1f - Mathf.Max(this.SmoothedActionInputLeft, this.SmoothedActionInputRight);
			
			if (dotProduct >= 0f) {
				// Forward-facing input is added to the facing scaled by how far the stick is from
				// full. For example, magnitude 0.3 adds 0.7 of the facing.
				this.PointWeaponSpring.AxisInput(value + ownerDir * axisMagScaler);
			} else {
				// Mirrors across the plane whose normal is the owner's forward, flipping the part
				// that points backward. With forward (0,0,1), input (0.3,0,-0.8) becomes
				// (0.3,0,0.8).
				var reflectInputVector = Vector3.Reflect(newInputVec3, ownerTransform.forward);
				
				Debug.DrawRay(ownerTransform.position,reflectInputVector, Color.cyan);
				
				newInput.x = reflectInputVector.x;
				newInput.y = reflectInputVector.z;
				
				// The mirrored input shrinks as action input grows and reaches zero at full
				// action.
				this.PointWeaponSpring.AxisInput(newInput * actionMagScaler);
			}
        }

        // Stored last, so the next fixed step re-sends the raw stick, not the blended value.
        this.AxisInputValue = value;
    }
}
