/*
 * Steers a sword through the point-spring controller. Each fixed step re-feeds the stored axis
 * input. A two-handed grip with the left action pressed pulls the aim toward the owner's facing
 * and sets an upward preferred vector on the weapon view. Otherwise the raw stick goes straight to
 * the spring and the preferred vector is cleared.
 */
using UnityEngine;

public class SwordWeaponController : PointSpringWeaponController  {
	private readonly WeaponViewRefMB _myWeaponView;
	
	public SwordWeaponController(IPointSpringWeaponModel model, IWeaponView view, IWeaponAudio audio, IWeaponVisualDebug debugVisuals, ref IMaterialStateManager materialState) : base( model, view, audio, debugVisuals, ref materialState )
	{
		// Read once at construction; both branches of AxisInput call into this component.
		_myWeaponView = MyGameObject.GetComponent<WeaponViewRefMB>();
	}
	
	protected override void CustomFixedUpdate() {
        base.CustomFixedUpdate();
        // Re-sending the stored input keeps the facing blend tracking the owner's turning.
        if (Owners.Count > 0) {
            this.AxisInput(AxisInputValue);
        }
        this.SmoothActionInputs();
    }
	
	public override void ActionInput( CharacterArm inputSide, float inputValue ) {
		base.ActionInput(inputSide, inputValue);
	}

    public override void AxisInput(Vector2 value) {
        this.DoAxisInputValueAveraging(value);
        // The facing blend applies only with both hands and a pressed left action. If there are no
        // owners, this branch sends nothing to the spring and leaves the preferred vector as it
        // was.
        if (CurrentHandSide == CharacterArm.Both && SmoothedActionInputLeft > 0f)
		{
			if (Owners.Count > 0) {
				var ownerTransform = Owners[0].MyTransform;
				var ownerDir = new Vector2(ownerTransform.forward.x,ownerTransform.forward.z);
				var axisMagScaler = 1f-value.magnitude;
				// The left action sets the base weight and the right action can double it. For
				// example, L=1 and R=0 give 0.5, L=1 and R=1 give 1, and L=0.5 and R=1 give 0.5.
				var magnitude = SmoothedActionInputLeft * 0.5f + SmoothedActionInputRight * SmoothedActionInputLeft * 0.5f;
				var magScaler = axisMagScaler * magnitude;
				this.PointWeaponSpring.AxisInput(value * (1f-magScaler) + ownerDir * magScaler);
				// The upward pull is L × R, so it needs both actions held; for example, 0.5 and 1
				// give 0.5 up.
				_myWeaponView.SetPreferredVector(Vector3.up * SmoothedActionInputLeft * SmoothedActionInputRight);
			}
		}
		else
		{
			this.PointWeaponSpring.AxisInput(value);
			_myWeaponView.SetPreferredVector(Vector3.zero);
		}
		// The raw value is stored, so the next step re-blends from the stick itself.
		this.AxisInputValue = value;
    }
}
